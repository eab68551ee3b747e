<%@ Page Language="C#" Inherits="Chat_History" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>历史记录</title>
    <%= MainCss %>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:TextBox ID="txtKeyword" runat="server" /> <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" /></p>
        <div id="ChatHistory" runat="server"></div>
        <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
    </form>
</body>
</html>
