<%@ Page Language="C#" Inherits="Default_MemberEdit" %>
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
        <h3><a href="MemberDetail.aspx">&lt;</a> <asp:Label ID="lblTitle" runat="server" /></h3>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <table>
                    <tr id="item1" runat="server" visible="false"><td>姓名</td><td><asp:TextBox ID="txtTrueName" runat="server" /></td></tr>
                    <tr id="item2" runat="server" visible="false"><td>昵称</td><td><asp:TextBox ID="txtNickName" runat="server" /></td></tr>
                    <tr id="item3" runat="server" visible="false"><td>性别</td><td><asp:DropDownList ID="ddlSex" runat="server">
                        <asp:ListItem Value="0" Text="男" />
                        <asp:ListItem Value="1" Text="女" />
                    </asp:DropDownList></td></tr>
                    <tr id="item4" runat="server" visible="false"><td>生日</td><td><asp:TextBox ID="txtBirthday" runat="server" /></td></tr>
                    <tr id="item5" runat="server" visible="false"><td>邮箱</td><td><asp:TextBox ID="txtEmail" runat="server" /></td></tr>
                    <tr id="item6" runat="server" visible="false"><td>地址</td><td><asp:TextBox ID="txtAddress" runat="server" /></td></tr>
                </table>
                <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
