<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Order_Item" Title="订单商品" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <h3><asp:Label ID="lblTitle" runat="server" /></h3>
    <p>
        <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
        <asp:HyperLink ID="hlAdd" runat="server" Text="添加商品" />
        <asp:HyperLink ID="hlSelectItem" runat="server" Text="选择商品" />
        <asp:TextBox ID="txtKeyword" runat="server" />
        <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    </p>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="图片">
                <ItemTemplate>
                    <asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Item") %>' Visible="false" />
                    <asp:Label ID="lblThumbnail" runat="server" Text='<%# Eval("ImagePath") %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="商品名称" SortExpression="ProductName">
                <ItemTemplate><asp:Label ID="lblProductName" runat="server" Text='<%# Eval("ProductName") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="编号" SortExpression="Number">
                <ItemTemplate><%# Eval("Number") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="型号" SortExpression="Model">
                <ItemTemplate><%# Eval("Model") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="单价" SortExpression="Price">
                <ItemTemplate><%# Eval("Price", "{0:N2}") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="数量" SortExpression="Qty">
                <ItemTemplate><%# Eval("Qty") %> <%# Eval("Unit") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="金额" SortExpression="Amount">
                <ItemTemplate><%# Eval("Amount", "{0:N2}") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="备注">
                <ItemTemplate><%# Eval("Remark") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="创建时间" SortExpression="CreateDate">
                <ItemTemplate><asp:Label ID="lblCreateDate" runat="server" Text='<%# Eval("CreateDate") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:HyperLink ID="gvEdit" runat="server" Text="编辑" />
                    <asp:LinkButton ID="gvDelete" runat="server" Text="删除" CommandName="_delete" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</asp:Content>
