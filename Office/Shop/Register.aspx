<%@ Page Language="C#" Inherits="Default_Register" %>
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
                <p>姓名 <asp:TextBox ID="txtName" runat="server" /></p>
                <p>手机号 <asp:TextBox ID="txtPhone" runat="server" /></p>
                <p>性别 <asp:DropDownList ID="ddlSex" runat="server">
                    <asp:ListItem Value="0" Text="男" />
                    <asp:ListItem Value="1" Text="女" />
                </asp:DropDownList></p>
                <p>密码 <asp:TextBox ID="txtPassword1" runat="server" TextMode="Password" /></p>
                <p>确认密码 <asp:TextBox ID="txtPassword2" runat="server" TextMode="Password" /></p>
                <p>验证码 <asp:TextBox ID="txtCode" runat="server" />
                    <asp:HyperLink ID="hlChange" runat="server" NavigateUrl="javascript:;" onclick="this.firstChild.src='../CheckCode.aspx?'+Math.random();"><img src="../CheckCode.aspx" alt="换一张" /></asp:HyperLink></p>
                <p><asp:Button ID="btnSubmit" runat="server" Text="注册" OnClick="btnSubmit_Click" /></p>
            </ContentTemplate>
        </asp:UpdatePanel>
        <p><a href="Login.aspx">登录</a></p>
    </form>
</body>
</html>
