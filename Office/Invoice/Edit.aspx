<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Invoice_Edit" Title="发票编辑" %>
<%@ Register Src="~/Controls/KindEditor.ascx" TagPrefix="uc" TagName="KindEditor" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
    <asp:Label ID="lblOrderName" runat="server" />
    <table>
        <tr><td><asp:Label ID="Label1" runat="server" Text="类型" /></td><td><asp:DropDownList ID="ddlType" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label30" runat="server" Text="状态" /></td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label8" runat="server" Text="编号" /></td><td><asp:TextBox ID="txtNumber" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label9" runat="server" Text="发票号" /></td><td><asp:TextBox ID="txtInvoiceNumber" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label2" runat="server" Text="标题" /></td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label6" runat="server" Text="金额" /></td><td><asp:TextBox ID="txtAmount" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label4" runat="server" Text="经办人" /></td><td><asp:TextBox ID="txtHandler" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label5" runat="server" Text="开票日期" /></td><td><asp:TextBox ID="txtStartDate" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label7" runat="server" Text="客户" /></td><td><asp:HyperLink ID="hlCustomer" runat="server" Text="查看" Visible="false" />
            <asp:TextBox ID="txtReceiver" runat="server" /><asp:TextBox ID="txtReceiverID" runat="server" style="display:none" />
            <asp:HyperLink ID="hlSearch" runat="server" Text="选择" onclick="openWin(this.href,800,600);return false;" /></td></tr>
        <tr><td>内容</td><td><uc:KindEditor ID="txtContent" runat="server" /></td></tr>
        <tr><td>附件</td><td><asp:TextBox ID="txtFilePath" runat="server" /><asp:FileUpload ID="fuAttachment" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</asp:Content>
