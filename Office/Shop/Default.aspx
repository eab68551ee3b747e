<%@ Page Language="C#" Title="首页" %>
<%@ Register Src="Footer.ascx" TagPrefix="uc" TagName="Footer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <title></title>
    <script type="text/javascript">
        function openUrl(url) { location.href = url; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h3>首页</h3>
        <p><a href="Product.aspx">商品中心</a></p>
        <uc:Footer runat="server" />
    </form>
</body>
</html>
