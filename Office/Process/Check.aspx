<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Process_Check" Title="流程审核" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <p><asp:HyperLink ID="hlBack" runat="server" Text="返回" /></p>
    <p><asp:Label ID="Label1" runat="server" Text="类型" /> <asp:DropDownList ID="ddlType" runat="server" /></p>
    <p><asp:Label ID="Label2" runat="server" Text="标题" /> <asp:TextBox ID="txtTitle" runat="server" /></p>
    <p><asp:Label ID="Label3" runat="server" Text="内容" /> <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="8" Columns="60" /></p>
    <p><asp:Label ID="Label4" runat="server" Text="审核结果" /> <asp:DropDownList ID="ddlStatus" runat="server" /></p>
    <p><asp:Label ID="Label6" runat="server" Text="审核意见" /> <asp:TextBox ID="txtNote" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" /></p>
</asp:Content>
