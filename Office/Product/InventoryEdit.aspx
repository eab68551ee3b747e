<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Product_InventoryEdit" Title="出入库" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <p><asp:Label ID="lblTitle" runat="server" /></p>
    <p><asp:Label ID="Label2" runat="server" Text="数量" /> <asp:TextBox ID="txtQty" runat="server" /></p>
    <p><asp:Label ID="Label1" runat="server" Text="备注" /> <asp:TextBox ID="txtRemark" runat="server" /></p>
    <p><asp:Button ID="btnGet" runat="server" Text="入库" OnClick="btnGet_Click" /> <asp:Button ID="btnPost" runat="server" Text="出库" OnClick="btnPost_Click" /></p>
    <script type="text/javascript">
        function setQty(qty) {
            var box = window.parent.document.getElementById('ctl00_cphMain_txtQty');
            if (window.parent != window && box) { box.value = qty; }
        }
    </script>
</asp:Content>
