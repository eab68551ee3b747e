<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Product_Category" Title="商品分类" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <p>
        <asp:HyperLink ID="hlAdd" runat="server" Text="添加分类" />
        <asp:TextBox ID="txtKeyword" runat="server" />
        <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    </p>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false"
        OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="上级">
                <ItemTemplate>
                    <asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Category") %>' Visible="false" />
                    <asp:Label ID="lblParentID" runat="server" Text='<%# Eval("ParentID") %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="分类名称">
                <ItemTemplate><%# Eval("CategoryName") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="排序">
                <ItemTemplate><%# Eval("SortID") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="显示">
                <ItemTemplate><%# Eval("Visible") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:HyperLink ID="gvEdit" runat="server" Text="编辑" />
                    <asp:HyperLink ID="gvAdd" runat="server" Text="添加子类" Visible="false" />
                    <asp:LinkButton ID="gvUp" runat="server" Text="上移" CommandName="_up" />
                    <asp:LinkButton ID="gvDown" runat="server" Text="下移" CommandName="_down" />
                    <asp:LinkButton ID="gvDelete" runat="server" Text="删除" CommandName="_delete" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
