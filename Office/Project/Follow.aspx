<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Project_Follow" Title="项目跟进" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:TextBox ID="txtKeyword" runat="server" />
    <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField Visible="false"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Follow") %>' /></ItemTemplate></asp:TemplateField>
            <asp:BoundField HeaderText="标题" DataField="Title" SortExpression="Title" />
            <asp:BoundField HeaderText="项目编号" DataField="Number" SortExpression="Number" />
            <asp:BoundField HeaderText="项目" DataField="ProjectTitle" SortExpression="ProjectTitle" />
            <asp:BoundField HeaderText="跟进人" DataField="FullName" SortExpression="FullName" />
            <asp:TemplateField HeaderText="时间" SortExpression="CreateDate"><ItemTemplate><asp:Label ID="lblCreateDate" runat="server" Text='<%# Eval("CreateDate") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="操作"><ItemTemplate>
                <asp:HyperLink ID="gvEdit" runat="server" Text="编辑" />
                <asp:LinkButton ID="gvDelete" runat="server" Text="删除" CommandName="_delete" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</asp:Content>
