<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Trade_Product" Title="商品消费" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <script type="text/javascript">
        function openOrder(info) { document.getElementById('orderPanel').style.display = 'block'; }
    </script>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <table>
        <tr><td>会员</td><td><asp:TextBox ID="txtKeyword" runat="server" />
            <asp:HyperLink ID="hlSearch" runat="server" Text="选择会员" NavigateUrl="SelectMember.aspx" onclick="openWin(this.href,800,600);return false;" />
            <asp:Button ID="btnSK" runat="server" Text="散客" OnClick="btnSK_Click" />
            <asp:TextBox ID="txtCustomerID" runat="server" Text="0" style="display:none" /></td></tr>
        <tr><td>姓名</td><td><asp:TextBox ID="lblFullName" runat="server" Text="XXX" /> 等级 <asp:TextBox ID="lblLevelName" runat="server" Text="XXX" />
            余额 <asp:TextBox ID="lblBalance" runat="server" Text="XXX" /> 积分 <asp:TextBox ID="lblPoints" runat="server" Text="XXX" /></td></tr>
        <tr><td>订单号</td><td><asp:TextBox ID="txtOrderNumber" runat="server" /> 日期 <asp:TextBox ID="txtOrderDate" runat="server" /></td></tr>
    </table>
    <h4>已选商品（<asp:Label ID="lblCounter" runat="server" />）</h4>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="图片"><ItemTemplate><asp:Label ID="lblThumbnail" runat="server" Text='<%# Eval("ImagePath") %>' /><asp:Label ID="lblImagePath" runat="server" Text='<%# Eval("ImagePath") %>' Visible="false" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="商品"><ItemTemplate><asp:Label ID="lblProductName" runat="server" Text='<%# Eval("ProductName") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="单价"><ItemTemplate><asp:TextBox ID="txtPrice" runat="server" Text='<%# Eval("Price") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="数量"><ItemTemplate><asp:TextBox ID="txtQty" runat="server" Text='<%# Eval("Qty") %>' AutoPostBack="true" OnTextChanged="txtQty_TextChanged" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="积分"><ItemTemplate><asp:Label ID="lblScore" runat="server" Text='<%# Eval("Score") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="库存"><ItemTemplate><asp:Label ID="lblInventory" runat="server" Text='<%# Eval("Inventory") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="小计"><ItemTemplate><asp:Label ID="lblAmount" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Cart") %>' Visible="false" /><asp:Label ID="lblProductID" runat="server" Text='<%# Eval("fk_Product") %>' Visible="false" /><asp:LinkButton ID="gvDelete" runat="server" CommandName="_delete" Text="删除" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Label ID="lblSelectInfo" runat="server" />
    <p>附加费用 <asp:TextBox ID="txtSpecialPrice" runat="server" AutoPostBack="true" OnTextChanged="txtSpecialPrice_TextChanged" /> 备注 <asp:TextBox ID="txtRemark" runat="server" /></p>
    <p>金额 <asp:Label ID="lblTotal" runat="server" /> 合计 <asp:Label ID="lblTotalAmount" runat="server" /> 积分 <asp:Label ID="lblTotalPoints" runat="server" />
        <asp:LinkButton ID="lnbOrder" runat="server" Text="结算" OnClick="lnbOrder_Click" />
        <asp:Button ID="btnPending" runat="server" Text="挂单" OnClick="btnPending_Click" />
        <asp:Button ID="btnClear" runat="server" Text="清空" OnClick="btnClear_Click" /></p>
    <div id="orderPanel" style="display:none">
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p><asp:Label ID="lblMemberInfo" runat="server" /></p>
                <table>
                    <tr><td>应付</td><td><asp:TextBox ID="txtYingFu" runat="server" AutoPostBack="true" OnTextChanged="ChangePrice_TextChanged" /></td></tr>
                    <tr><td>实收</td><td><asp:TextBox ID="txtShiFu" runat="server" AutoPostBack="true" OnTextChanged="ChangePrice_TextChanged" /></td></tr>
                    <tr><td>找零</td><td><asp:TextBox ID="txtZhaoLing" runat="server" /></td></tr>
                    <tr><td>支付方式</td><td><asp:DropDownList ID="ddlPayType" runat="server" /></td></tr>
                    <tr><td>备注</td><td><asp:TextBox ID="txtOrderRemark" runat="server" /></td></tr>
                </table>
                <asp:Button ID="btnOrder" runat="server" Text="确认结算" OnClick="btnOrder_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </div>
    <h4>商品列表</h4>
    <asp:TextBox ID="txtSearch" runat="server" />
    <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView2_RowDataBound" OnRowCreated="GridView2_RowCreated" OnRowCommand="GridView2_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="图片"><ItemTemplate><asp:Label ID="lblThumbnail" runat="server" Text='<%# Eval("ImagePath") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="商品"><ItemTemplate><asp:Label ID="lblProductName" runat="server" Text='<%# Eval("ProductName") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="类型"><ItemTemplate><asp:Label ID="lblType" runat="server" Text='<%# Eval("TypeID") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="价格"><ItemTemplate><asp:Label ID="lblCustomerPrice" runat="server" Text='<%# Eval("CustomerPrice") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="特价"><ItemTemplate><asp:Label ID="lblSpecialPrice" runat="server" Text='<%# Eval("SpecialPrice") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="积分"><ItemTemplate><asp:Label ID="lblScore" runat="server" Text='<%# Eval("Score") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Product") %>' Visible="false" /><asp:LinkButton ID="gvAdd" runat="server" CommandName="_add" Text="添加" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</asp:Content>
