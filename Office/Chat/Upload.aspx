<%@ Page Language="C#" Inherits="Chat_Upload" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>上传</title>
    <%= MainCss %>
    <script type="text/javascript">
        // hands the uploaded file's link to the conversation of the page around this one
        function sendMsg(url) {
            var chat = window.parent;
            chat.document.getElementById('txtFile').value = url;
            chat.__doPostBack('lnbSend', '');
            location.href = 'Upload.aspx';
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="Panel1" runat="server">
            <asp:FileUpload ID="fuAttachment" runat="server" />
            <input type="submit" id="btnUploadFile" runat="server" value="上传" />
        </asp:Panel>
        <asp:Panel ID="Panel2" runat="server" Visible="false">
            <asp:Image ID="Image1" runat="server" /> <asp:Label ID="lblTitle" runat="server" />
            <asp:Button ID="btnSend" runat="server" Text="发送" OnClick="btnSend_Click" />
        </asp:Panel>
    </form>
</body>
</html>
