<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Campaign_Edit" Title="活动编辑" %>
<%@ Register Src="~/Controls/KindEditor.ascx" TagPrefix="uc" TagName="KindEditor" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
    <table>
        <tr><td>类型</td><td><asp:DropDownList ID="ddlType" runat="server" /></td></tr>
        <tr><td>状态</td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td></tr>
        <tr><td>名称</td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
        <tr><td>目标</td><td><asp:TextBox ID="txtTarget" runat="server" /></td></tr>
        <tr><td>预算</td><td><asp:TextBox ID="txtBudget" runat="server" /></td></tr>
        <tr><td>效果</td><td><asp:TextBox ID="txtResult" runat="server" /></td></tr>
        <tr><td>开始日期</td><td><asp:TextBox ID="txtStartDate" runat="server" /></td></tr>
        <tr><td>结束日期</td><td><asp:TextBox ID="txtEndDate" runat="server" /></td></tr>
        <tr><td>内容</td><td><uc:KindEditor ID="txtContent" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</asp:Content>
