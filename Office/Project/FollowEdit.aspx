<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Project_FollowEdit" Title="跟进编辑" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
    <h3><asp:Label ID="lblTitle" runat="server" /></h3>
    <table>
        <tr><td>标题</td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
        <tr><td>内容</td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="6" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</asp:Content>
