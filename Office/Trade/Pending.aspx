<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Trade_Pending" Title="挂单列表" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
    <asp:TextBox ID="txtKeyword" runat="server" />
    <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="GridView1_Sorting"
        OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="Title" HeaderText="商品" SortExpression="Title" />
            <asp:BoundField DataField="OrderNumber" HeaderText="订单号" SortExpression="OrderNumber" />
            <asp:BoundField DataField="OrderDate" HeaderText="日期" SortExpression="OrderDate" />
            <asp:BoundField DataField="SpecialPrice" HeaderText="附加费用" SortExpression="SpecialPrice" />
            <asp:BoundField DataField="Remark" HeaderText="备注" SortExpression="Remark" />
            <asp:BoundField DataField="CreateDate" HeaderText="挂单时间" SortExpression="CreateDate" />
            <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Pending") %>' Visible="false" /><asp:LinkButton ID="gvRestore" runat="server" CommandName="_restore" Text="取单" /> <asp:LinkButton ID="gvDelete" runat="server" CommandName="_delete" Text="删除" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</asp:Content>
