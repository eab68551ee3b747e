<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Order_Edit" Title="订单编辑" %>
<%@ Register Src="~/Controls/KindEditor.ascx" TagPrefix="uc" TagName="KindEditor" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <p>
        <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
        <asp:HyperLink ID="hlAddProduct" runat="server" Visible="false">商品 (<asp:Label ID="lblCount" runat="server" Text="0" />)</asp:HyperLink>
        <asp:HyperLink ID="hlAddContract" runat="server" Text="添加合同" />
        <asp:HyperLink ID="hlAddInvoice" runat="server" Text="添加发票" />
    </p>
    <p>类型 <asp:DropDownList ID="ddlType" runat="server" /> 状态 <asp:DropDownList ID="ddlStatus" runat="server" /></p>
    <p>订单编号 <asp:TextBox ID="txtOrderNumber" runat="server" /> 标题 <asp:TextBox ID="txtTitle" runat="server" /></p>
    <p>
        客户 <asp:TextBox ID="txtReceiver" runat="server" />
        <asp:TextBox ID="txtReceiverID" runat="server" style="display:none" />
        <asp:HyperLink ID="hlSearch" runat="server" Text="选择" Target="pickFrame" />
        <asp:HyperLink ID="hlCustomer" runat="server" Text="查看客户" Visible="false" />
    </p>
    <iframe name="pickFrame" id="pickFrame" style="width:100%; height:300px; border:0"></iframe>
    <script type="text/javascript">
        if (!window.$) { window.$ = { fancybox: { close: function () { document.getElementById('pickFrame').src = 'about:blank'; } } }; }
    </script>
    <p>
        联系人 <asp:TextBox ID="txtContact" runat="server" />
        <asp:DropDownList ID="ddlSex" runat="server"><asp:ListItem Value="0" Text="男" /><asp:ListItem Value="1" Text="女" /></asp:DropDownList>
        手机 <asp:TextBox ID="txtMobile" runat="server" /> 电话 <asp:TextBox ID="txtTEL" runat="server" /> 邮箱 <asp:TextBox ID="txtEmail" runat="server" />
    </p>
    <p>QQ <asp:TextBox ID="txtQQ" runat="server" /> 微信 <asp:TextBox ID="txtWechat" runat="server" /> 旺旺 <asp:TextBox ID="txtWangwang" runat="server" /></p>
    <p>
        国家 <asp:TextBox ID="txtCountry" runat="server" /> 省份 <asp:TextBox ID="txtProvince" runat="server" /> 城市 <asp:TextBox ID="txtCity" runat="server" />
        区县 <asp:TextBox ID="txtCounty" runat="server" /> 地址 <asp:TextBox ID="txtAddress" runat="server" /> 邮编 <asp:TextBox ID="txtZipCode" runat="server" />
    </p>
    <p>
        快递 <asp:DropDownList ID="ddlExpress" runat="server" /> 运单号 <asp:TextBox ID="txtLogisticCode" runat="server" />
        <asp:HyperLink ID="hlExpress" runat="server" Text="物流跟踪" />
    </p>
    <p>运费 <asp:TextBox ID="txtFreight" runat="server" /> 保价 <asp:TextBox ID="txtPremium" runat="server" /></p>
    <p><asp:CheckBox ID="cbPay" runat="server" Text="已付款" /> 付款日期 <asp:TextBox ID="txtPayDate" runat="server" /></p>
    <p>备注 <asp:TextBox ID="txtRemark" runat="server" /></p>
    <uc:KindEditor ID="txtContent" runat="server" />
    <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" /></p>
</asp:Content>
