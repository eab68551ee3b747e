<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Order_List" Title="订单列表" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <p>
        <asp:HyperLink ID="hlAdd" runat="server" Text="新建订单" />
        <asp:LinkButton ID="lnbExcel" runat="server" Text="导出Excel" OnClick="lnbExcel_Click" />
        <asp:TextBox ID="txtKeyword" runat="server" />
        <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    </p>
    <p><asp:Label ID="lblStatus" runat="server" /></p>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="订单编号" SortExpression="OrderNumber">
                <ItemTemplate>
                    <asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Order") %>' Visible="false" />
                    <%# Eval("OrderNumber") %>
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="类型" SortExpression="TypeID">
                <ItemTemplate><asp:Label ID="lblType" runat="server" Text='<%# Eval("TypeID") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="标题" SortExpression="Title">
                <ItemTemplate><%# Eval("Title") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="会员" SortExpression="CustomerName">
                <ItemTemplate><%# Eval("CustomerName") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="联系电话" SortExpression="CustomerPhone1">
                <ItemTemplate><%# Eval("CustomerPhone1") %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="金额" SortExpression="Amount">
                <ItemTemplate><asp:Label ID="lblAmount" runat="server" Text='<%# Eval("Amount") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="商品">
                <ItemTemplate><asp:Label ID="lblItem" runat="server" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="付款方式" SortExpression="fk_Account">
                <ItemTemplate><asp:Label ID="lblPayType" runat="server" Text='<%# Eval("fk_Account") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="已付款" SortExpression="IsPay">
                <ItemTemplate>
                    <asp:Label ID="lblPay" runat="server" Text='<%# Eval("IsPay") %>' />
                    <asp:Label ID="lblPayDate" runat="server" Text='<%# Eval("PayDate") %>' Visible="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="状态" SortExpression="StatusID">
                <ItemTemplate><asp:Label ID="lblStatus" runat="server" Text='<%# Eval("StatusID") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="创建时间" SortExpression="CreateDate">
                <ItemTemplate><asp:Label ID="lblCreateDate" runat="server" Text='<%# Eval("CreateDate") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:HyperLink ID="gvView" runat="server" Text="查看" />
                    <asp:HyperLink ID="gvEdit" runat="server" Text="编辑" />
                    <asp:LinkButton ID="gvDelete" runat="server" Text="删除" CommandName="_delete" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</asp:Content>
