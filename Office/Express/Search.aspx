<%@ Page Language="C#" Inherits="Express_Search" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="lblTitle" runat="server" /></h3>
        <div id="ContentDiv" runat="server"></div>
    </form>
</body>
</html>
