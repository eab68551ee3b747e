<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Service_FAQ" Title="问题列表" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <p>
        <asp:HyperLink ID="hlAdd" runat="server" Text="新建问题" />
        <asp:TextBox ID="txtKeyword" runat="server" />
        <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    </p>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="标题" SortExpression="Title">
                <ItemTemplate>
                    <asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_FAQ") %>' Visible="false" />
                    <%# Eval("Title") %>
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="标签" SortExpression="Tags">
                <ItemTemplate><%# Eval("Tags") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="类型" SortExpression="TypeID">
                <ItemTemplate><asp:Label ID="lblType" runat="server" Text='<%# Eval("TypeID") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="状态" SortExpression="StatusID">
                <ItemTemplate><asp:Label ID="lblStatus" runat="server" Text='<%# Eval("StatusID") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="创建时间" SortExpression="CreateDate">
                <ItemTemplate><asp:Label ID="lblCreateDate" runat="server" Text='<%# Eval("CreateDate") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:HyperLink ID="gvEdit" runat="server" Text="编辑" />
                    <asp:LinkButton ID="gvDelete" runat="server" Text="删除" CommandName="_delete" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</asp:Content>
