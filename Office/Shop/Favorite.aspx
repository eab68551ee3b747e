<%@ Page Language="C#" Inherits="Default_Favorite" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <title></title>
    <%= MainCss %>
    <script type="text/javascript">
        function delFav(id, title) {
            document.getElementById('txtFavID').value = id;
            document.getElementById('DelTitle').innerHTML = title;
            document.getElementById('DelPanel').style.display = 'block';
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><a href="Member.aspx">&lt;</a> <asp:Label ID="lblTitle" runat="server" /></h3>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p><asp:TextBox ID="txtKeyword" runat="server" /> <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" /></p>
                <div id="ListDiv" runat="server"></div>
                <asp:TextBox ID="txtFavID" runat="server" style="display:none" />
                <div id="DelPanel" style="display:none">
                    删除 <span id="DelTitle"></span>？
                    <asp:LinkButton ID="lnbDelete" runat="server" Text="确定" OnClick="lnbDelete_Click" />
                    <a href="javascript:;" onclick="document.getElementById('DelPanel').style.display='none';">取消</a>
                </div>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
