<%@ Page Language="C#" Inherits="Default_Product" %>
<%@ Register Src="Footer.ascx" TagPrefix="uc" TagName="Footer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <title></title>
    <%= MainCss %>
    <script type="text/javascript">
        function openUrl(url) { location.href = url; }
        function getMore() { __doPostBack('lnbMore', ''); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="lblTitle" runat="server" /></h3>
        <p><asp:TextBox ID="txtKeyword" runat="server" /> <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" /></p>
        <p>
            <asp:LinkButton ID="lnbSort1" runat="server" Text="最新" OnClick="lnbSort1_Click" />
            <asp:LinkButton ID="lnbSort2" runat="server" Text="价格" OnClick="lnbSort2_Click" />
            <asp:LinkButton ID="lnbSort3" runat="server" Text="库存" OnClick="lnbSort3_Click" />
            <asp:LinkButton ID="lnbSort4" runat="server" Text="积分" OnClick="lnbSort4_Click" />
        </p>
        <div id="ProductDiv" runat="server"></div>
        <asp:LinkButton ID="lnbMore" runat="server" OnClick="lnbMore_Click" style="display:none" />
        <uc:Footer runat="server" />
    </form>
</body>
</html>
