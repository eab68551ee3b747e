<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Trade_RoomSet" Title="房台管理" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:HyperLink ID="hlAdd" runat="server" Text="新增房台" />
    <asp:TextBox ID="txtKeyword" runat="server" />
    <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="GridView1_Sorting"
        OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="Title" HeaderText="名称" SortExpression="Title" />
            <asp:TemplateField HeaderText="类型" SortExpression="TypeID"><ItemTemplate><asp:Label ID="lblType" runat="server" Text='<%# Eval("TypeID") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="状态" SortExpression="StatusID"><ItemTemplate><asp:Label ID="lblStatus" runat="server" Text='<%# Eval("StatusID") %>' /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Description" HeaderText="描述" SortExpression="Description" />
            <asp:BoundField DataField="LastUse" HeaderText="最后使用" SortExpression="LastUse" />
            <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Set") %>' Visible="false" /><asp:HyperLink ID="gvEdit" runat="server" Text="编辑" /> <asp:LinkButton ID="gvDelete" runat="server" CommandName="_delete" Text="删除" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</asp:Content>
