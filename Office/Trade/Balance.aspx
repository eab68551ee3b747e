<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Trade_Balance" Title="会员充值" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <table>
                <tr><td>会员</td><td><asp:TextBox ID="txtKeyword" runat="server" />
                    <asp:HyperLink ID="hlSearch" runat="server" Text="选择会员" NavigateUrl="SelectMember.aspx" onclick="openWin(this.href,800,600);return false;" />
                    <asp:TextBox ID="txtCustomerID" runat="server" Text="0" style="display:none" /></td></tr>
                <tr><td>姓名</td><td><asp:TextBox ID="lblFullName" runat="server" Text="XXX" /></td></tr>
                <tr><td>充值金额</td><td><asp:TextBox ID="txtAmount1" runat="server" AutoPostBack="true" OnTextChanged="txtSpecialPrice_TextChanged" /></td></tr>
                <tr><td>赠送金额</td><td><asp:TextBox ID="txtAmount2" runat="server" AutoPostBack="true" OnTextChanged="txtSpecialPrice_TextChanged" /></td></tr>
                <tr><td>备注</td><td><asp:TextBox ID="txtRemark" runat="server" /></td></tr>
            </table>
            <p>充值 <asp:Label ID="lblAmount1" runat="server" /> 赠送 <asp:Label ID="lblAmount2" runat="server" /> 合计 <asp:Label ID="lblAmountTotal" runat="server" /></p>
            <asp:Button ID="btnOrder" runat="server" Text="确认充值" OnClick="btnOrder_Click" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
