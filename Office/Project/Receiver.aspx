<%@ Page Language="C#" Inherits="Project_Receiver" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title></title>
    <script type="text/javascript">
        // fill the opening form's txtReceiver / txtReceiverID: setReceiver1 replaces, setReceiver2 appends
        function setReceiver(names, ids, append) {
            var d = (window.opener || window.parent).document;
            var n = d.getElementById('ctl00_cphMain_txtReceiver'), i = d.getElementById('ctl00_cphMain_txtReceiverID');
            if (append && i.value != '') {
                names = ids == '' ? n.value : n.value + '; ' + names;
                ids = ids == '' ? i.value : i.value + '|' + ids;
            }
            n.value = names;
            i.value = ids;
            if (window.opener) window.close();
        }
        function setReceiver1(names, ids) { setReceiver(names, ids, false); }
        function setReceiver2(names, ids) { setReceiver(names, ids, true); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="txtKeyword" runat="server" />
        <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
        <asp:LinkButton ID="lnbAdd" runat="server" Text="选择" OnClick="lnbAdd_Click" />
        <asp:LinkButton ID="lnbAddTo" runat="server" Text="追加" OnClick="lnbAddTo_Click" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true"
            OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:TemplateField><ItemTemplate><asp:CheckBox ID="cbSelect" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField Visible="false"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_User") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="头像"><ItemTemplate><asp:Label ID="lblThumbnail" runat="server" Text='<%# Eval("ImagePath1") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="姓名" SortExpression="FullName"><ItemTemplate><asp:Label ID="lblFullName" runat="server" Text='<%# Eval("FullName") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField HeaderText="用户名" DataField="UserName" SortExpression="UserName" />
                <asp:BoundField HeaderText="部门" DataField="DepartmentName" SortExpression="DepartmentName" />
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
    </form>
</body>
</html>
