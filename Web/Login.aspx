<%@ Page Language="C#" Inherits="Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <div>用户名：<asp:TextBox ID="txtUserName" runat="server" /></div>
        <div>密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></div>
        <div>验证码：<asp:TextBox ID="txtCode" runat="server" /> <img src="CheckCode.aspx" alt="验证码" /></div>
        <asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" />
        <asp:Button ID="btnRegister" runat="server" Text="注册" OnClick="btnRegister_Click" />
    </form>
</body>
</html>
