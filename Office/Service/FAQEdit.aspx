<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Service_FAQEdit" Title="问题编辑" %>
<%@ Register Src="~/Controls/KindEditor.ascx" TagPrefix="uc" TagName="KindEditor" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <p><asp:HyperLink ID="hlBack" runat="server" Text="返回" /></p>
    <p>类型 <asp:DropDownList ID="ddlType" runat="server" /></p>
    <p>状态 <asp:DropDownList ID="ddlStatus" runat="server" /></p>
    <p>标题 <asp:TextBox ID="txtTitle" runat="server" /></p>
    <p>标签 <asp:TextBox ID="txtTags" runat="server" /></p>
    <uc:KindEditor ID="txtContent" runat="server" />
    <p>备注 <asp:TextBox ID="txtNote" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" /></p>
</asp:Content>
