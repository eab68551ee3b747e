<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Project_SelectMember" Title="选择成员" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <h3><asp:Label ID="lblTitle" runat="server" Text="选择成员" /></h3>
    <div id="AlertDiv" runat="server"></div>
    <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
    <asp:LinkButton ID="lnbAdd" runat="server" Text="添加所选" OnClick="lnbAdd_Click" />
    <asp:TextBox ID="txtKeyword" runat="server" />
    <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:CheckBox ID="cbSelect" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField Visible="false"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_User") %>' /><asp:Label ID="lblDepartmentID" runat="server" Text='<%# Eval("fk_Department") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="头像"><ItemTemplate><asp:Label ID="lblThumbnail" runat="server" Text='<%# Eval("ImagePath1") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="姓名" SortExpression="FullName"><ItemTemplate><asp:Label ID="lblFullName" runat="server" Text='<%# Eval("FullName") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="性别" SortExpression="Sex"><ItemTemplate><asp:Label ID="lblSex" runat="server" Text='<%# Eval("Sex") %>' /></ItemTemplate></asp:TemplateField>
            <asp:BoundField HeaderText="部门" DataField="DepartmentName" SortExpression="DepartmentName" />
            <asp:BoundField HeaderText="电话" DataField="Phone1" SortExpression="Phone1" />
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</asp:Content>
