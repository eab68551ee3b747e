<%@ Page Language="C#" Inherits="Project_View" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="lblTitle" runat="server" /></h3>
        <div>编号：<asp:Label ID="lblNumber" runat="server" /></div>
        <div><asp:Label ID="lblFrom" runat="server" /></div>
        <div><asp:Label ID="lblDate" runat="server" /></div>
        <div><asp:Label ID="lblDescription" runat="server" /></div>
        <asp:Button ID="btnEdit" runat="server" Text="编辑" Visible="false" />
        <asp:Button ID="btnDelete" runat="server" Text="删除" Visible="false" OnClick="btnDelete_Click" OnClientClick="return confirm('确定要删除吗？');" />
        <h4>项目成员 <asp:HyperLink ID="hlAddMember" runat="server" Text="管理成员" /></h4>
        <div id="MemberDiv" runat="server"></div>
        <h4>项目阶段 <asp:HyperLink ID="hlAddItem" runat="server" Text="添加阶段" /></h4>
        <div id="ItemDiv" runat="server"></div>
        <h4>项目跟进 <asp:HyperLink ID="hlAddFollow" runat="server" Text="添加跟进" /></h4>
        <div id="FollowDiv" runat="server"></div>
    </form>
</body>
</html>
