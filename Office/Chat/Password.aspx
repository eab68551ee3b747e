<%@ Page Language="C#" Inherits="Chat_Password" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>修改密码</title>
    <%= MainCss %>
</head>
<body>
    <form id="form1" runat="server">
        <p>原始密码 <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <p>新密码 <asp:TextBox ID="txtPassword1" runat="server" TextMode="Password" /></p>
        <p>确认密码 <asp:TextBox ID="txtPassword2" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <asp:Label ID="lblInfo" runat="server" /></p>
    </form>
</body>
</html>
