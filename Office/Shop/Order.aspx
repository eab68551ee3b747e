<%@ Page Language="C#" Inherits="Default_Order" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <title></title>
    <%= MainCss %>
    <script type="text/javascript">
        function ShowAttention(text) { alert(text); }
        function openUrl(url) { location.href = url; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><a href="Cart.aspx">&lt;</a> <asp:Label ID="lblTitle" runat="server" /></h3>
        <div id="AddressDiv" runat="server"></div>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Image ID="imgProduct" runat="server" />
                        <asp:Label ID="lblImagePath" runat="server" Text='<%# Eval("ImagePath") %>' Visible="false" />
                        <asp:Label ID="lblfkID" runat="server" Text='<%# Eval("fk_ID") %>' Visible="false" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:Label ID="lblProductName" runat="server" Text='<%# Eval("ProductName") %>' /><br />
                        ￥<asp:Label ID="lblPrice" runat="server" Text='<%# Eval("Price") %>' /> ×<asp:Label ID="lblQty" runat="server" Text='<%# Eval("Qty") %>' />
                        <asp:Label ID="lblQty1" runat="server" Text='<%# Eval("Qty") %>' Visible="false" />
                        小计 ￥<asp:Label ID="lblTotal1" runat="server" /><br />
                        备注 <asp:TextBox ID="txtRemark" runat="server" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p>共 <asp:Label ID="lblQty" runat="server" /> 件 合计 ￥<asp:Label ID="lblTotal" runat="server" /></p>
                <asp:RadioButtonList ID="rblPay" runat="server" RepeatDirection="Horizontal" />
                <asp:Button ID="btnSubmit" runat="server" Text="提交订单" OnClick="btnSubmit_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
