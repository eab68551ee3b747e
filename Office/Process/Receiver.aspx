<%@ Page Language="C#" Inherits="Process_Receiver" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>接收人</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>
            <asp:TextBox ID="txtKeyword" runat="server" />
            <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
            <asp:LinkButton ID="lnbAdd" runat="server" Text="确定" OnClick="lnbAdd_Click" />
            <asp:LinkButton ID="lnbAddTo" runat="server" Text="追加" OnClick="lnbAddTo_Click" />
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true"
            OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="cbSelect" runat="server" />
                        <asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_User") %>' Visible="false" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="头像">
                    <ItemTemplate><asp:Label ID="lblThumbnail" runat="server" Text='<%# Eval("ImagePath1") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="用户名" SortExpression="UserName">
                    <ItemTemplate><%# Eval("UserName") %></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="姓名" SortExpression="FullName">
                    <ItemTemplate><asp:Label ID="lblFullName" runat="server" Text='<%# Eval("FullName") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="部门" SortExpression="DepartmentName">
                    <ItemTemplate><%# Eval("DepartmentName") %></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
    </form>
</body>
</html>
