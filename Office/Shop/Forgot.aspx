<%@ Page Language="C#" Inherits="Default_Forgot" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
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
        <h3><asp:Label ID="lblTitle" runat="server" /></h3>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p>手机号 <asp:TextBox ID="txtPhone" runat="server" /></p>
                <p><asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <p><a href="Login.aspx">登录</a></p>
    </form>
</body>
</html>
