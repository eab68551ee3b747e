<%@ Page Language="C#" Inherits="Customer_Search" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title></title>
    <script type="text/javascript">
        function setReceiver1(name, id) {
            var w = window.opener || window.parent;
            w.document.getElementById('ctl00_cphMain_txtReceiver').value = name;
            w.document.getElementById('ctl00_cphMain_txtReceiverID').value = id;
            if (window.opener) window.close();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="lblTitle" runat="server" /></h3>
        <asp:TextBox ID="txtKeyword" runat="server" />
        <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="名称" SortExpression="FullName"><ItemTemplate><asp:Label ID="lblFullName" runat="server" Text='<%# Eval("FullName") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="Contact" HeaderText="联系人" SortExpression="Contact" />
                <asp:BoundField DataField="Mobile" HeaderText="手机" SortExpression="Mobile" />
                <asp:TemplateField HeaderText="类型" SortExpression="TypeID"><ItemTemplate><asp:Label ID="lblType" runat="server" Text='<%# Eval("TypeID") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="状态" SortExpression="StatusID"><ItemTemplate><asp:Label ID="lblStatus" runat="server" Text='<%# Eval("StatusID") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Customer") %>' Visible="false" /><asp:HyperLink ID="gvAdd" runat="server" Text="选择" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
    </form>
</body>
</html>
