<%@ Page Language="C#" Inherits="Shop_Balance" %>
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
        <p><asp:TextBox ID="txtKeyword" runat="server" /> <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" /></p>
        <div id="ListDiv" runat="server"></div>
    </form>
</body>
</html>
