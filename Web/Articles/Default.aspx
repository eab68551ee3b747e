<%@ Page Language="C#" Inherits="Articles_Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title></title>
</head>
<body>
    <ul class="list" id="ArticleUL" runat="server"></ul>
    <asp:HyperLink ID="hlPrev" runat="server" Text="上一页" />
    <asp:HyperLink ID="hlNext" runat="server" Text="下一页" />
</body>
</html>
