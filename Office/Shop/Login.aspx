<%@ Page Language="C#" Inherits="Default_Login" Title="会员登录" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>会员登录</h3>
        <div id="AlertDiv" runat="server"></div>
        <p>手机号 <asp:TextBox ID="txtUserName" runat="server" /></p>
        <p>密码 <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /></p>
        <p><a href="Register.aspx">注册账号</a> <a href="Forgot.aspx">忘记密码</a></p>
    </form>
</body>
</html>
