<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Supplier_Follow" Title="供应商跟进" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:HyperLink ID="hlAdd" runat="server" Text="新增跟进" />
    <asp:TextBox ID="txtKeyword" runat="server" />
    <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="GridView1_Sorting"
        OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="Title" HeaderText="标题" SortExpression="Title" />
            <asp:BoundField DataField="SupplierName" HeaderText="供应商" SortExpression="SupplierName" />
            <asp:TemplateField HeaderText="类型" SortExpression="TypeID"><ItemTemplate><asp:Label ID="lblType" runat="server" Text='<%# Eval("TypeID") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="状态" SortExpression="StatusID"><ItemTemplate><asp:Label ID="lblStatus" runat="server" Text='<%# Eval("StatusID") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="跟进日期" SortExpression="FollowDate"><ItemTemplate><asp:Label ID="lblFollowDate" runat="server" Text='<%# Eval("FollowDate") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="下次跟进" SortExpression="NextFollow"><ItemTemplate><asp:Label ID="lblNextFollow" runat="server" Text='<%# Eval("NextFollow") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Follow") %>' Visible="false" /><asp:HyperLink ID="gvEdit" runat="server" Text="编辑" /> <asp:LinkButton ID="gvDelete" runat="server" CommandName="_delete" Text="删除" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</asp:Content>
