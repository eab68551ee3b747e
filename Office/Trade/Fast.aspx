<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Trade_Fast" Title="快速消费" %>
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
            余额 <asp:TextBox ID="lblBalance" runat="server" Text="XXX" /> 积分 <asp:TextBox ID="lblPoints" runat="server" Text="XXX" />
            <asp:TextBox ID="txtVIPID" runat="server" Visible="false" /><asp:TextBox ID="txtStoreID" runat="server" Visible="false" /></td></tr>
        <tr><td><asp:Label ID="Label31" runat="server" Text="订单号" /></td><td><asp:TextBox ID="txtOrderNumber" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label32" runat="server" Text="日期" /></td><td><asp:TextBox ID="txtOrderDate" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label1" runat="server" Text="消费金额" /></td><td><asp:TextBox ID="txtAmount" runat="server" AutoPostBack="true" OnTextChanged="txtSpecialPrice_TextChanged" /></td></tr>
        <tr><td><asp:Label ID="Label33" runat="server" Text="附加费用" /></td><td><asp:TextBox ID="txtSpecialPrice" runat="server" AutoPostBack="true" OnTextChanged="txtSpecialPrice_TextChanged" /></td></tr>
        <tr><td><asp:Label ID="Label2" runat="server" Text="赠送积分" /></td><td><asp:TextBox ID="txtPoint" runat="server" AutoPostBack="true" OnTextChanged="txtSpecialPrice_TextChanged" /></td></tr>
        <tr><td><asp:Label ID="Label10" runat="server" Text="备注" /></td><td><asp:TextBox ID="txtRemark" runat="server" /></td></tr>
    </table>
    <p>金额 <asp:Label ID="lblTotal" runat="server" /> 合计 <asp:Label ID="lblTotalAmount" runat="server" /> 积分 <asp:Label ID="lblTotalPoints" runat="server" />
        <asp:LinkButton ID="lnbOrder" runat="server" Text="结算" OnClick="lnbOrder_Click" /></p>
    <div id="orderPanel" style="display:none">
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p><asp:Label ID="lblMemberInfo" runat="server" /></p>
                <table>
                    <tr><td><asp:Label ID="Label3" runat="server" Text="应付" /></td><td><asp:TextBox ID="txtYingFu" runat="server" AutoPostBack="true" OnTextChanged="ChangePrice_TextChanged" /></td></tr>
                    <tr><td><asp:Label ID="Label4" runat="server" Text="实收" /></td><td><asp:TextBox ID="txtShiFu" runat="server" AutoPostBack="true" OnTextChanged="ChangePrice_TextChanged" /></td></tr>
                    <tr><td><asp:Label ID="Label5" runat="server" Text="找零" /></td><td><asp:TextBox ID="txtZhaoLing" runat="server" /></td></tr>
                    <tr><td><asp:Label ID="Label6" runat="server" Text="支付方式" /></td><td><asp:DropDownList ID="ddlPayType" runat="server" /></td></tr>
                    <tr><td><asp:Label ID="Label7" runat="server" Text="备注" /></td><td><asp:TextBox ID="txtOrderRemark" runat="server" /></td></tr>
                </table>
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <asp:Button ID="btnOrder" runat="server" Text="确认结算" OnClick="btnOrder_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </div>
</asp:Content>
