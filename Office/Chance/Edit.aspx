<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Chance_Edit" Title="商机编辑" %>
<%@ Register Src="~/Controls/KindEditor.ascx" TagPrefix="uc" TagName="KindEditor" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
    <table>
        <tr><td>类型</td><td><asp:DropDownList ID="ddlType" runat="server" /></td></tr>
        <tr><td>状态</td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td></tr>
        <tr><td>级别</td><td><asp:DropDownList ID="ddlLevel" runat="server">
            <asp:ListItem Value="0" Text="一般" /><asp:ListItem Value="1" Text="重要" /><asp:ListItem Value="2" Text="紧急" />
        </asp:DropDownList></td></tr>
        <tr><td>名称</td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
        <tr><td>客户</td><td><asp:HyperLink ID="hlCustomer" runat="server" Text="查看" Visible="false" />
            <asp:TextBox ID="txtReceiver" runat="server" /><asp:TextBox ID="txtReceiverID" runat="server" style="display:none" />
            <asp:HyperLink ID="hlSearch" runat="server" Text="选择" onclick="openWin(this.href,800,600);return false;" /></td></tr>
        <tr><td>金额</td><td><asp:TextBox ID="txtAmount" runat="server" /></td></tr>
        <tr><td>来源</td><td><asp:TextBox ID="txtSource" runat="server" /></td></tr>
        <tr><td>提醒日期</td><td><asp:TextBox ID="txtAlertDate" runat="server" /></td></tr>
        <tr><td>内容</td><td><uc:KindEditor ID="txtContent" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</asp:Content>
