<%@ Page Language="C#" Inherits="Default_ProductDetail" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <title></title>
    <%= MainCss %>
    <script type="text/javascript">
        function ShowAttention(text) { alert(text); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><a href="Product.aspx">&lt;</a> <asp:Label ID="lblTitle" runat="server" /></h3>
        <div id="ImgDiv" runat="server"></div>
        <p><asp:Label ID="lblPrice" runat="server" /> <asp:Label ID="lblQty" runat="server" /></p>
        <h4><asp:Label ID="lblProductName" runat="server" /></h4>
        <p><asp:Label ID="lblSubtitle" runat="server" /></p>
        <div><asp:Label ID="lblDesc" runat="server" /></div>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <asp:LinkButton ID="lnbFav" runat="server" OnClick="lnbFav_Click" />
                <asp:LinkButton ID="lnbMsg" runat="server" Text="客服" OnClick="lnbMsg_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel3" runat="server">
            <ContentTemplate>
                <p><asp:Image ID="imgSmall" runat="server" Width="60" /> <asp:Label ID="lblProductName1" runat="server" />
                    ￥<asp:Label ID="lblPrice1" runat="server" /> 库存 <asp:Label ID="lblProductQty" runat="server" /></p>
                <p>数量 <asp:TextBox ID="txtQty" runat="server" Text="1" /></p>
                <asp:LinkButton ID="lnbAddToCart" runat="server" Text="加入购物车" OnClick="lnbAddToCart_Click" />
                <asp:LinkButton ID="lnbBuy" runat="server" Text="立即购买" OnClick="lnbBuy_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
