<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Order_SelectItem" Title="选择商品" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <p>
        <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
        <asp:TextBox ID="txtKeyword" runat="server" />
        <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    </p>
    <div id="panel" style="display:none">
        <asp:TextBox ID="txtID" runat="server" style="display:none" />
        <asp:TextBox ID="txtImagePath" runat="server" style="display:none" />
        <p>商品名称 <asp:TextBox ID="txtProductName" runat="server" /> 编号 <asp:TextBox ID="txtNumber" runat="server" /> 型号 <asp:TextBox ID="txtModel" runat="server" /></p>
        <p>单价 <asp:TextBox ID="txtPrice" runat="server" /> 数量 <asp:TextBox ID="txtQty" runat="server" /> 单位 <asp:TextBox ID="txtUnit" runat="server" /></p>
        <p>备注 <asp:TextBox ID="txtRemark" runat="server" /> <asp:LinkButton ID="lnbSave" runat="server" Text="保存" OnClick="lnbSave_Click" /></p>
    </div>
    <script type="text/javascript">
        function openPanel(id, img, name, number, model, price, unit, qty, remark) {
            var v = { txtID: id, txtImagePath: img, txtProductName: name, txtNumber: number, txtModel: model, txtPrice: price, txtUnit: unit, txtQty: qty, txtRemark: remark };
            for (var k in v) { document.getElementById('ctl00_cphMain_' + k).value = v[k]; }
            document.getElementById('panel').style.display = 'block';
        }
    </script>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated">
        <Columns>
            <asp:TemplateField HeaderText="图片">
                <ItemTemplate>
                    <asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Product") %>' Visible="false" />
                    <asp:Label ID="lblImagePath" runat="server" Text='<%# Eval("ImagePath") %>' Visible="false" />
                    <asp:Label ID="lblThumbnail" runat="server" Text='<%# Eval("ImagePath") %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="商品名称" SortExpression="ProductName">
                <ItemTemplate><asp:Label ID="lblProductName" runat="server" Text='<%# Eval("ProductName") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="分类" SortExpression="CategoryName">
                <ItemTemplate><%# Eval("CategoryName") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="编号" SortExpression="Number">
                <ItemTemplate><asp:Label ID="lblNumber" runat="server" Text='<%# Eval("Number") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="型号" SortExpression="Model">
                <ItemTemplate><asp:Label ID="lblModel" runat="server" Text='<%# Eval("Model") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="价格" SortExpression="CustomerPrice">
                <ItemTemplate><asp:Label ID="lblCustomerPrice" runat="server" Text='<%# Eval("CustomerPrice") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="库存" SortExpression="Qty">
                <ItemTemplate><%# Eval("Qty") %> <asp:Label ID="lblUnit" runat="server" Text='<%# Eval("Unit") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="状态" SortExpression="StatusID">
                <ItemTemplate><asp:Label ID="lblStatus" runat="server" Text='<%# Eval("StatusID") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="创建时间" SortExpression="CreateDate">
                <ItemTemplate><asp:Label ID="lblCreateDate" runat="server" Text='<%# Eval("CreateDate") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate><asp:HyperLink ID="gvAdd" runat="server" Text="选择" NavigateUrl="javascript:void(0)" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</asp:Content>
