<%@ Page Language="C#" Inherits="Default_Cart" %>
<%@ Register Src="Footer.ascx" TagPrefix="uc" TagName="Footer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <title></title>
    <%= MainCss %>
    <script type="text/javascript">
        function openUrl(url) { location.href = url; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="lblTitle" runat="server" /></h3>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:CheckBox ID="cbSelect" runat="server" AutoPostBack="true" OnCheckedChanged="cbSelect_CheckedChanged" />
                        <asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Cart") %>' Visible="false" />
                        <asp:Label ID="lblfkID" runat="server" Text='<%# Eval("fk_ID") %>' Visible="false" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Label ID="lblImage" runat="server" Text='<%# Eval("ImagePath") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Label ID="lblProductName" runat="server" Text='<%# Eval("ProductName") %>' /><br />
                        ￥<asp:Label ID="lblPrice" runat="server" Text='<%# Eval("Price") %>' />
                        <asp:LinkButton ID="lnbReduce" runat="server" CommandName="_reduce" Text="-" />
                        <asp:TextBox ID="txtQty" runat="server" Text='<%# Eval("Qty") %>' AutoPostBack="true" OnTextChanged="txtQty_TextChanged" Width="40" />
                        <asp:LinkButton ID="lnbAdd" runat="server" CommandName="_add" Text="+" />
                        <asp:LinkButton ID="lnbDelete" runat="server" CommandName="_delete" Text="删除" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:Panel ID="panEmpty" runat="server">
            <p>购物车是空的 <asp:LinkButton ID="lnbBuy" runat="server" Text="去逛逛" OnClick="lnbBuy_Click" /></p>
        </asp:Panel>
        <asp:Panel ID="panOrder" runat="server">
            <p><asp:CheckBox ID="cbSelectAll" runat="server" Text="全选" AutoPostBack="true" OnCheckedChanged="cbSelectAll_CheckedChanged" />
                合计 ￥<asp:Label ID="lblTotal" runat="server" />
                <asp:Button ID="btnSubmit" runat="server" Text="结算" OnClick="lnbOrder_Click" />
                <asp:LinkButton ID="lnbOrder" runat="server" Text="立即下单" OnClick="lnbOrder_Click" /></p>
        </asp:Panel>
        <uc:Footer runat="server" />
    </form>
</body>
</html>
