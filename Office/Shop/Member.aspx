<%@ Page Language="C#" Inherits="Default_Member" %>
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
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <a href="MemberDetail.aspx"><asp:Image ID="ImgPhoto" runat="server" Width="60" /></a>
        <asp:Label ID="lblName" runat="server" /> <asp:Label ID="lblLevel" runat="server" />
        <div id="NumDiv" runat="server"></div>
        <div id="OrderDiv" runat="server"></div>
        <div id="ToolsDiv" runat="server"></div>
        <uc:Footer runat="server" />
    </form>
</body>
</html>
