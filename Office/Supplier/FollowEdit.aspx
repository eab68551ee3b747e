<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Supplier_FollowEdit" Title="跟进编辑" %>
<%@ Register Src="~/Controls/KindEditor.ascx" TagPrefix="uc" TagName="KindEditor" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
    <table>
        <tr><td>供应商</td><td><asp:HyperLink ID="hlSupplier" runat="server" Text="查看" Visible="false" />
            <asp:TextBox ID="txtReceiver" runat="server" /><asp:TextBox ID="txtReceiverID" runat="server" style="display:none" />
            <asp:HyperLink ID="hlSearch" runat="server" Text="选择" onclick="openWin(this.href,800,600);return false;" /></td></tr>
        <tr><td>类型</td><td><asp:DropDownList ID="ddlType" runat="server" /></td></tr>
        <tr><td>状态</td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td></tr>
        <tr><td>标题</td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
        <tr><td>跟进日期</td><td><asp:TextBox ID="txtFollowDate" runat="server" /></td></tr>
        <tr><td>下次跟进</td><td><asp:TextBox ID="txtNextFollow" runat="server" /></td></tr>
        <tr><td>内容</td><td><uc:KindEditor ID="txtContent" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</asp:Content>
