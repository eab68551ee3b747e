<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Project_Member" Title="项目成员" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <h3><asp:Label ID="lblTitle" runat="server" /></h3>
    <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
    <asp:HyperLink ID="hlAdd" runat="server" Text="添加成员" />
    <asp:TextBox ID="txtKeyword" runat="server" />
    <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField Visible="false"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Member") %>' /><asp:Label ID="lblUser" runat="server" Text='<%# Eval("fk_User") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="头像"><ItemTemplate><asp:Label ID="lblThumbnail" runat="server" Text='<%# Eval("ImagePath1") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="姓名" SortExpression="FullName"><ItemTemplate><asp:Label ID="lblFullName" runat="server" Text='<%# Eval("FullName") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="性别" SortExpression="Sex"><ItemTemplate><asp:Label ID="lblSex" runat="server" Text='<%# Eval("Sex") %>' /></ItemTemplate></asp:TemplateField>
            <asp:BoundField HeaderText="部门" DataField="DepartmentName" SortExpression="DepartmentName" />
            <asp:BoundField HeaderText="电话" DataField="Phone1" SortExpression="Phone1" />
            <asp:CheckBoxField HeaderText="负责人" DataField="IsLeader" SortExpression="IsLeader" />
            <asp:TemplateField HeaderText="加入时间" SortExpression="CreateDate"><ItemTemplate><asp:Label ID="lblCreateDate" runat="server" Text='<%# Eval("CreateDate") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="操作"><ItemTemplate>
                <asp:HyperLink ID="gvEdit" runat="server" Text="编辑" NavigateUrl="javascript:;" />
                <asp:LinkButton ID="gvDelete" runat="server" Text="删除" CommandName="_delete" />
            </ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
    <div>
        <asp:TextBox ID="txtInfoID" runat="server" style="display:none" />
        <asp:CheckBox ID="cbLeader" runat="server" Text="负责人" />
        <asp:LinkButton ID="lnbSaveInfo" runat="server" Text="保存" OnClick="lnbSaveInfo_Click" />
    </div>
    <script type="text/javascript">
        function editInfo(id) { document.getElementById('ctl00_cphMain_txtInfoID').value = id; }
    </script>
</asp:Content>
