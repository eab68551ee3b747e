<%@ Page Language="C#" Inherits="Trade_SelectMember" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title></title>
    <script type="text/javascript">
        function setMember(keyword, id, name, level, balance, points) {
            var w = window.opener || window.parent;
            var v = { txtKeyword: keyword, txtCustomerID: id, lblFullName: name, lblLevelName: level, lblBalance: balance, lblPoints: points };
            for (var k in v) {
                var e = w.document.getElementById('ctl00_cphMain_' + k);
                if (e) e.value = v[k];
            }
            if (window.opener) window.close();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="txtKeyword" runat="server" />
        <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="会员号"><ItemTemplate><asp:Label ID="lblUserName" runat="server" Text='<%# Eval("UserName") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="姓名"><ItemTemplate><asp:Label ID="lblFullName" runat="server" Text='<%# Eval("FullName") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="Phone1" HeaderText="电话" />
                <asp:TemplateField HeaderText="等级"><ItemTemplate><asp:Label ID="lblLevel" runat="server" Text='<%# Eval("LevelID") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="余额"><ItemTemplate><asp:Label ID="lblBalance" runat="server" Text='<%# Eval("Powers") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="积分"><ItemTemplate><asp:Label ID="lblPoints" runat="server" Text='<%# Eval("Point", "{0:N0}") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Member") %>' Visible="false" /><asp:HyperLink ID="gvAdd" runat="server" Text="选择" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
    </form>
</body>
</html>
