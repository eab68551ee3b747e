<%@ Page Language="C#" Inherits="_Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title></title>
</head>
<body>
    <div class="nav"><a href="Default.aspx">首页</a> <a href="Search.aspx">搜索</a> <a href="Member.aspx">会员中心</a> <a href="Login.aspx">登录</a> <a href="Register.aspx">注册</a></div>
    <div class="swiper-container"><div class="swiper-wrapper" id="SliderDiv" runat="server"></div></div>
    <ul class="news" id="NewsUL" runat="server"></ul>
    <asp:HyperLink ID="hlMore" runat="server" Text="更多文章" />
</body>
</html>
