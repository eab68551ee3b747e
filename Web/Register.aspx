<%@ Page Language="C#" Inherits="Register" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <div>用户名：<asp:TextBox ID="txtUserName" runat="server" /></div>
        <div>邮箱：<asp:TextBox ID="txtEmail" runat="server" /></div>
        <div>密码：<asp:TextBox ID="txtPassword1" runat="server" TextMode="Password" /></div>
        <div>确认密码：<asp:TextBox ID="txtPassword2" runat="server" TextMode="Password" /></div>
        <div>验证码：<asp:TextBox ID="txtCode" runat="server" /> <img src="CheckCode.aspx" alt="验证码" /></div>
        <asp:Button ID="btnRegister" runat="server" Text="注册" OnClick="btnRegister_Click" />
        <asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" />
    </form>
</body>
</html>
