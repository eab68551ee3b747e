<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>提示</title>
</head>
<body>
    <% if (Request.QueryString["type"] == "2") { %>
    <p>登录已失效，请<a href="../Login.aspx">重新登录</a>。</p>
    <% } else { %>
    <p>您没有权限操作他人的记录。</p>
    <% } %>
</body>
</html>
