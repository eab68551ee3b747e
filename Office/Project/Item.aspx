<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Project_Item" Title="项目阶段" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:HyperLink ID="hlPrint" runat="server" Visible="false" />
    <asp:TextBox ID="txtKeyword" runat="server" />
    <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField Visible="false"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Item") %>' /></ItemTemplate></asp:TemplateField>
            <asp:BoundField HeaderText="阶段名称" DataField="Title" SortExpression="Title" />
            <asp:BoundField HeaderText="项目编号" DataField="Number" SortExpression="Number" />
            <asp:TemplateField HeaderText="颜色" SortExpression="Visual"><ItemTemplate><asp:Label ID="lblVisual" runat="server" Text='<%# Eval("Visual") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="参与人员"><ItemTemplate><asp:Label ID="lblUserList" runat="server" Text='<%# Eval("UserList") %>' /></ItemTemplate></asp:TemplateField>
            <asp:BoundField HeaderText="完成(%)" DataField="Complete" SortExpression="Complete" />
            <asp:TemplateField HeaderText="开始日期" SortExpression="StartDate"><ItemTemplate><asp:Label ID="lblStartDate" runat="server" Text='<%# Eval("StartDate") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="结束日期" SortExpression="EndDate"><ItemTemplate><asp:Label ID="lblEndDate" runat="server" Text='<%# Eval("EndDate") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="操作"><ItemTemplate>
                <asp:HyperLink ID="gvEdit" runat="server" Text="编辑" />
                <asp:LinkButton ID="gvDelete" runat="server" Text="删除" CommandName="_delete" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</asp:Content>
