<%@ Page Language="C#" Inherits="Chat_Download" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>下载</title>
    <%= MainCss %>
</head>
<body>
</body>
</html>
