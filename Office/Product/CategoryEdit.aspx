<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Product_CategoryEdit" Title="商品分类编辑" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <p><asp:HyperLink ID="hlBack" runat="server" Text="返回" /></p>
    <p><asp:Label ID="Label1" runat="server" Text="名称" /> <asp:TextBox ID="txtCategoryName" runat="server" /></p>
    <p><asp:Label ID="Label3" runat="server" Text="备注" /> <asp:TextBox ID="txtRemark" runat="server" /></p>
    <p><asp:Label ID="Label4" runat="server" Text="排序" /> <asp:TextBox ID="txtSortID" runat="server" /></p>
    <p><asp:Label ID="Label6" runat="server" Text="显示" /> <asp:CheckBox ID="cbVisible" runat="server" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" /></p>
</asp:Content>
