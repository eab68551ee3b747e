<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Product_Edit" Title="商品编辑" %>
<%@ Register Src="~/Controls/KindEditor.ascx" TagPrefix="uc" TagName="KindEditor" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <p><asp:HyperLink ID="hlBack" runat="server" Text="返回" /></p>
    <p><asp:Label ID="Label9" runat="server" Text="类型" /> <asp:DropDownList ID="ddlType" runat="server" /></p>
    <p><asp:Label ID="Label30" runat="server" Text="状态" /> <asp:DropDownList ID="ddlStatus" runat="server" /></p>
    <p><asp:Label ID="Label1" runat="server" Text="商品名称" /> <asp:TextBox ID="txtProductName" runat="server" /></p>
    <p><asp:Label ID="Label29" runat="server" Text="分类" /> <asp:DropDownList ID="ddlCategory" runat="server" /></p>
    <p><asp:Label ID="Label3" runat="server" Text="编号" /> <asp:TextBox ID="txtNumber" runat="server" /></p>
    <p><asp:Label ID="Label5" runat="server" Text="条码" /> <asp:TextBox ID="txtBarcode" runat="server" /></p>
    <p><asp:Label ID="Label7" runat="server" Text="型号" /> <asp:TextBox ID="txtModel" runat="server" /></p>
    <p><asp:Label ID="Label2" runat="server" Text="单位" /> <asp:TextBox ID="txtUnit" runat="server" /></p>
    <p><asp:Label ID="Label4" runat="server" Text="库存" /> <asp:TextBox ID="txtQty" runat="server" /> <asp:HyperLink ID="hlInventory" runat="server" Text="出入库" Target="pickFrame" /></p>
    <p><asp:Label ID="Label6" runat="server" Text="标签" /> <asp:TextBox ID="txtTags" runat="server" /></p>
    <p>
        <asp:Label ID="Label8" runat="server" Text="供应商" /> <asp:HyperLink ID="hlSupplier" runat="server" Text="查看" Visible="false" />
        <asp:TextBox ID="txtReceiver" runat="server" />
        <asp:TextBox ID="txtReceiverID" runat="server" style="display:none" />
        <asp:HyperLink ID="hlSearch" runat="server" Text="选择" Target="pickFrame" />
    </p>
    <iframe name="pickFrame" id="pickFrame" style="width:100%; height:300px; border:0"></iframe>
    <p><asp:Label ID="Label19" runat="server" Text="上架" /> <asp:CheckBox ID="cbSale" runat="server" /></p>
    <p><asp:Label ID="Label31" runat="server" Text="售价" /> <asp:TextBox ID="txtCustomerPrice" runat="server" /></p>
    <p><asp:Label ID="Label32" runat="server" Text="成本价" /> <asp:TextBox ID="txtCostPrice" runat="server" /></p>
    <p><asp:Label ID="Label33" runat="server" Text="特价" /> <asp:TextBox ID="txtSpecialPrice" runat="server" /></p>
    <p><asp:Label ID="Label10" runat="server" Text="积分" /> <asp:TextBox ID="txtScore" runat="server" /></p>
    <uc:KindEditor ID="txtContent" runat="server" />
    <p><asp:Label ID="Label11" runat="server" Text="图片" /> <asp:Image ID="imgPortrait" runat="server" /> <asp:FileUpload ID="fuPortrait" runat="server" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" /></p>
</asp:Content>
