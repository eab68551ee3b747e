<%@ Page Language="C#" Inherits="Chat_Photo" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>头像</title>
    <%= MainCss %>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:Image ID="imgPic" runat="server" /></p>
        <p><asp:FileUpload ID="upLoad" runat="server" /></p>
        <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <asp:Label ID="lblInfo" runat="server" /></p>
    </form>
</body>
</html>
