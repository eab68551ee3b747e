<%@ Page Language="C#" Inherits="Default_Card" %>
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
        <div id="ContentDiv" runat="server" style="position:relative; height:180px; background:#333;"></div>
    </form>
</body>
</html>
