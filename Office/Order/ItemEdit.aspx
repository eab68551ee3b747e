<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Order_ItemEdit" Title="订单商品编辑" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <p><asp:HyperLink ID="hlBack" runat="server" Text="返回" /></p>
    <p>商品名称 <asp:TextBox ID="txtProductName" runat="server" /> 编号 <asp:TextBox ID="txtNumber" runat="server" /> 型号 <asp:TextBox ID="txtModel" runat="server" /></p>
    <p>单价 <asp:TextBox ID="txtPrice" runat="server" /> 数量 <asp:TextBox ID="txtQty" runat="server" /> 单位 <asp:TextBox ID="txtUnit" runat="server" /></p>
    <p>备注 <asp:TextBox ID="txtRemark" runat="server" /></p>
    <p><asp:Image ID="imgPortrait" runat="server" /> <asp:FileUpload ID="fuPortrait" runat="server" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" /></p>
</asp:Content>
