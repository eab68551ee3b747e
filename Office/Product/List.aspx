<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Product_List" Title="商品列表" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <p>
        <asp:HyperLink ID="hlAdd" runat="server" Text="添加商品" />
        <asp:TextBox ID="txtKeyword" runat="server" />
        <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    </p>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="商品名称" SortExpression="ProductName">
                <ItemTemplate>
                    <asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Product") %>' Visible="false" />
                    <%# Eval("ProductName") %>
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="分类" SortExpression="CategoryName">
                <ItemTemplate><%# Eval("CategoryName") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="编号" SortExpression="Number">
                <ItemTemplate><%# Eval("Number") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="型号" SortExpression="Model">
                <ItemTemplate><%# Eval("Model") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="售价" SortExpression="CustomerPrice">
                <ItemTemplate><%# Eval("CustomerPrice", "{0:N2}") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="库存" SortExpression="Qty">
                <ItemTemplate><%# Eval("Qty") %> <%# Eval("Unit") %></ItemTemplate>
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
