<%@ Page Language="C#" Inherits="Default_MemberPwd" %>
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
        <h3><a href="MemberDetail.aspx">&lt;</a> <asp:Label ID="lblTitle" runat="server" /></h3>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p>原密码 <asp:TextBox ID="txtOldPsd" runat="server" TextMode="Password" /></p>
                <p>新密码 <asp:TextBox ID="txtNewPsd" runat="server" TextMode="Password" /></p>
                <p>确认密码 <asp:TextBox ID="txtPsd" runat="server" TextMode="Password" /></p>
                <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
