<%@ Page Language="C#" Inherits="Member" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Image ID="imgPic" runat="server" Width="100" />
        <div>头像：<asp:FileUpload ID="upLoad" runat="server" /></div>
        <div>邮箱：<asp:TextBox ID="txtEmail" runat="server" /></div>
        <div>新密码：<asp:TextBox ID="txtPassword1" runat="server" TextMode="Password" /></div>
        <div>确认密码：<asp:TextBox ID="txtPassword2" runat="server" TextMode="Password" /></div>
        <div>验证码：<asp:TextBox ID="txtCode" runat="server" /> <img src="CheckCode.aspx" alt="验证码" /></div>
        <asp:Button ID="btnUpdate" runat="server" Text="保存" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnLogout" runat="server" Text="退出" OnClick="btnLogout_Click" />
    </form>
</body>
</html>
