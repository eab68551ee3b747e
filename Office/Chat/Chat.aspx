<%@ Page Language="C#" Inherits="Chat_Chat" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>会员通</title>
    <%= MainCss %>
    <script type="text/javascript">
        function scrollWindow() { window.scrollTo(0, document.body.scrollHeight); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><asp:Label ID="lblTitle" runat="server" /> <asp:HyperLink ID="hlHistory" runat="server" Text="历史记录" /></h3>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:Timer ID="Timer1" runat="server" Interval="5000" OnTick="Timer1_Tick" />
                <div id="ChatContent" runat="server"></div>
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" />
                <asp:Button ID="btnSend" runat="server" Text="发送" OnClick="btnSend_Click" />
                <asp:TextBox ID="txtFile" runat="server" style="display:none" />
                <asp:LinkButton ID="lnbSend" runat="server" OnClick="lnbSend_Click" style="display:none" />
            </ContentTemplate>
        </asp:UpdatePanel>
        <iframe src="Upload.aspx"></iframe>
    </form>
</body>
</html>
