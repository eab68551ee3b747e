<%@ Page Language="C#" Inherits="Default_Message" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <title></title>
    <%= MainCss %>
    <script type="text/javascript">
        function getMore() { __doPostBack('lnbMore', ''); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><a href="Member.aspx">&lt;</a> <asp:Label ID="lblTitle" runat="server" /></h3>
        <p><a href="Message.aspx">消息列表</a> <a href="Message.aspx?type=0">系统公告</a></p>
        <div id="ListDiv" runat="server"></div>
        <asp:LinkButton ID="lnbMore" runat="server" OnClick="lnbMore_Click" style="display:none" />
    </form>
</body>
</html>
