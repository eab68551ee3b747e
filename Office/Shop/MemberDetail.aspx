<%@ Page Language="C#" Inherits="Default_MemberDetail" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <title></title>
    <%= MainCss %>
</head>
<body>
    <form id="form1" runat="server">
        <h3><a href="Member.aspx">&lt;</a> <asp:Label ID="lblTitle" runat="server" /></h3>
        <table>
            <tr><td>头像</td><td><a href="MemberPhoto.aspx"><asp:Image ID="ImgPhoto" runat="server" Width="60" /></a></td></tr>
            <tr><td>姓名</td><td><a href="MemberEdit.aspx?item=1"><asp:Label ID="lblTrueName" runat="server" /></a></td></tr>
            <tr><td>昵称</td><td><a href="MemberEdit.aspx?item=2"><asp:Label ID="lblNickName" runat="server" /></a></td></tr>
            <tr><td>性别</td><td><a href="MemberEdit.aspx?item=3"><asp:Label ID="lblSex" runat="server" /></a></td></tr>
            <tr><td>生日</td><td><a href="MemberEdit.aspx?item=4"><asp:Label ID="lblBirthday" runat="server" /></a></td></tr>
            <tr><td>邮箱</td><td><a href="MemberEdit.aspx?item=5"><asp:Label ID="lblEmail" runat="server" /></a></td></tr>
            <tr><td>地址</td><td><a href="MemberEdit.aspx?item=6"><asp:Label ID="lblAddress" runat="server" /></a></td></tr>
            <tr><td>手机号</td><td><asp:Label ID="lblPhone" runat="server" /></td></tr>
            <tr><td>密码</td><td><a href="MemberPwd.aspx">修改密码</a></td></tr>
        </table>
        <asp:Button ID="btnLogout" runat="server" Text="退出登录" OnClick="btnLogout_Click" />
    </form>
</body>
</html>
