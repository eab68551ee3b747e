<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Supplier_Edit" Title="供应商编辑" %>
<%@ Register Src="~/Controls/KindEditor.ascx" TagPrefix="uc" TagName="KindEditor" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
    <table>
        <tr><td>类型</td><td><asp:DropDownList ID="ddlType" runat="server" /></td></tr>
        <tr><td>状态</td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td></tr>
        <tr><td>级别</td><td><asp:DropDownList ID="ddlSupplierLevel" runat="server">
            <asp:ListItem Value="A" Text="A级" /><asp:ListItem Value="B" Text="B级" /><asp:ListItem Value="C" Text="C级" />
        </asp:DropDownList></td></tr>
        <tr><td>名称</td><td><asp:TextBox ID="txtFullName" runat="server" /></td></tr>
        <tr><td>简称</td><td><asp:TextBox ID="txtShortName" runat="server" /></td></tr>
        <tr><td>供应商类型</td><td><asp:TextBox ID="txtSupplierType" runat="server" /></td></tr>
        <tr><td>性质</td><td><asp:TextBox ID="txtSupplierProperty" runat="server" /></td></tr>
        <tr><td>状况</td><td><asp:TextBox ID="txtSupplierState" runat="server" /></td></tr>
        <tr><td>来源</td><td><asp:TextBox ID="txtSupplierSource" runat="server" /></td></tr>
        <tr><td>行业</td><td><asp:TextBox ID="txtIndustry" runat="server" /></td></tr>
        <tr><td>企业性质</td><td><asp:TextBox ID="txtNature" runat="server" /></td></tr>
        <tr><td>人数</td><td><asp:TextBox ID="txtEmployeNum" runat="server" /></td></tr>
        <tr><td>执照号</td><td><asp:TextBox ID="txtLicense" runat="server" /></td></tr>
        <tr><td>标签</td><td><asp:TextBox ID="txtTags" runat="server" /></td></tr>
        <tr><td>联系人</td><td><asp:TextBox ID="txtContact" runat="server" /></td></tr>
        <tr><td>网址</td><td><asp:TextBox ID="txtWebsite" runat="server" /></td></tr>
        <tr><td>邮箱</td><td><asp:TextBox ID="txtEmail" runat="server" /></td></tr>
        <tr><td>电话</td><td><asp:TextBox ID="txtTEL" runat="server" /></td></tr>
        <tr><td>手机</td><td><asp:TextBox ID="txtMobile" runat="server" /></td></tr>
        <tr><td>传真</td><td><asp:TextBox ID="txtFax" runat="server" /></td></tr>
        <tr><td>微信</td><td><asp:TextBox ID="txtWechat" runat="server" /></td></tr>
        <tr><td>QQ</td><td><asp:TextBox ID="txtQQ" runat="server" /></td></tr>
        <tr><td>旺旺</td><td><asp:TextBox ID="txtWangwang" runat="server" /></td></tr>
        <tr><td>邮编</td><td><asp:TextBox ID="txtZipCode" runat="server" /></td></tr>
        <tr><td>国家</td><td><asp:TextBox ID="txtCountry" runat="server" /></td></tr>
        <tr><td>省份</td><td><asp:TextBox ID="txtProvince" runat="server" /></td></tr>
        <tr><td>城市</td><td><asp:TextBox ID="txtCity" runat="server" /></td></tr>
        <tr><td>区县</td><td><asp:TextBox ID="txtCounty" runat="server" /></td></tr>
        <tr><td>地址</td><td><asp:TextBox ID="txtAddress" runat="server" /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="txtRemark" runat="server" /></td></tr>
        <tr><td>内容</td><td><uc:KindEditor ID="txtContent" runat="server" /></td></tr>
        <tr><td>到期日期</td><td><asp:TextBox ID="txtEndDate" runat="server" /></td></tr>
        <tr><td>提醒</td><td><asp:CheckBox ID="cbAlert" runat="server" /> <asp:TextBox ID="txtAlertDate" runat="server" /> <asp:TextBox ID="txtAlertInfo" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</asp:Content>
