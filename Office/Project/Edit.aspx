<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Project_Edit" Title="项目编辑" %>
<%@ Register Src="~/Controls/KindEditor.ascx" TagPrefix="uc" TagName="KindEditor" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
    <table>
        <tr><td>项目名称</td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
        <tr><td>项目编号</td><td><asp:TextBox ID="txtNumber" runat="server" /></td></tr>
        <tr><td>客户</td><td><asp:TextBox ID="txtReceiver" runat="server" /><asp:TextBox ID="txtReceiverID" runat="server" style="display:none" /> <asp:HyperLink ID="hlSearch" runat="server" Text="选择客户" onclick="openWin(this.href,800,600);return false;" /></td></tr>
        <tr><td>类型</td><td><asp:DropDownList ID="ddlType" runat="server" /></td></tr>
        <tr><td>状态</td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td></tr>
        <tr><td>行业</td><td><asp:TextBox ID="txtIndustry" runat="server" /></td></tr>
        <tr><td>开始日期</td><td><asp:TextBox ID="txtStartDate" runat="server" /></td></tr>
        <tr><td>结束日期</td><td><asp:TextBox ID="txtEndDate" runat="server" /></td></tr>
        <tr><td>项目描述</td><td><uc:KindEditor ID="txtContent" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</asp:Content>
