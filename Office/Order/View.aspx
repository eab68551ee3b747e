<%@ Page Language="C#" Inherits="Order_View" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="ContentDiv" runat="server"></div>
    </form>
</body>
</html>
