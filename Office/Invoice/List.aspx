<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Invoice_List" Title="发票列表" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:HyperLink ID="hlAdd" runat="server" Text="新增发票" />
    <asp:TextBox ID="txtKeyword" runat="server" />
    <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="GridView1_Sorting"
        OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="Number" HeaderText="编号" SortExpression="Number" />
            <asp:BoundField DataField="InvoiceNumber" HeaderText="发票号" SortExpression="InvoiceNumber" />
            <asp:BoundField DataField="Title" HeaderText="标题" SortExpression="Title" />
            <asp:BoundField DataField="CustomerName" HeaderText="客户" SortExpression="CustomerName" />
            <asp:TemplateField HeaderText="类型" SortExpression="TypeID"><ItemTemplate><asp:Label ID="lblType" runat="server" Text='<%# Eval("TypeID") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="状态" SortExpression="StatusID"><ItemTemplate><asp:Label ID="lblStatus" runat="server" Text='<%# Eval("StatusID") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="金额" SortExpression="Amount"><ItemTemplate><asp:Label ID="lblAmount" runat="server" Text='<%# Eval("Amount") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="开票日期" SortExpression="StartDate"><ItemTemplate><asp:Label ID="lblStartDate" runat="server" Text='<%# Eval("StartDate") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="创建日期" SortExpression="CreateDate"><ItemTemplate><asp:Label ID="lblCreateDate" runat="server" Text='<%# Eval("CreateDate") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="附件"><ItemTemplate><asp:Label ID="lblAttachment" runat="server" Text='<%# Eval("FilePath") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Invoice") %>' Visible="false" /><asp:HyperLink ID="gvEdit" runat="server" Text="编辑" /> <asp:LinkButton ID="gvDelete" runat="server" CommandName="_delete" Text="删除" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</asp:Content>
