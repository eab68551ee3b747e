<%@ Page Language="C#" Inherits="ArticleDetail" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
        <h1><asp:Label ID="lblTitle" runat="server" /></h1>
        <div class="info" id="InfoDiv" runat="server"></div>
        <div id="SubtitleDiv" runat="server"></div>
        <div class="content" id="ContentDiv" runat="server"></div>
        <div class="pn" id="PNDiv" runat="server"></div>
        <asp:Image ID="imgQR" runat="server" AlternateText="QR" />
        <ul class="list" id="ArticleUL" runat="server"></ul>
        <a id="comment"></a>
        <div class="comment" id="CommentDiv" runat="server"></div>
        <div>名称：<asp:TextBox ID="txtName" runat="server" /></div>
        <div>内容：<asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" /></div>
        <div>验证码：<asp:TextBox ID="txtCode" runat="server" /> <img src="/CheckCode.aspx" alt="验证码" /></div>
        <asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>
