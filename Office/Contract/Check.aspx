<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Contract_Check" Title="合同审核" %>
<%@ Register Src="~/Controls/KindEditor.ascx" TagPrefix="uc" TagName="KindEditor" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
    <asp:Label ID="lblOrderName" runat="server" />
    <table>
        <tr><td>类型</td><td><asp:DropDownList ID="ddlType" runat="server" /></td></tr>
        <tr><td>状态</td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td></tr>
        <tr><td>编号</td><td><asp:TextBox ID="txtNumber" runat="server" /></td></tr>
        <tr><td>标题</td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
        <tr><td>金额</td><td><asp:TextBox ID="txtAmount" runat="server" /></td></tr>
        <tr><td>签订日期</td><td><asp:TextBox ID="txtSignDate" runat="server" /></td></tr>
        <tr><td>开始日期</td><td><asp:TextBox ID="txtStartDate" runat="server" /></td></tr>
        <tr><td>结束日期</td><td><asp:TextBox ID="txtEndDate" runat="server" /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="txtNote" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td>客户</td><td><asp:HyperLink ID="hlCustomer" runat="server" Text="查看" Visible="false" />
            <asp:TextBox ID="txtReceiver" runat="server" /><asp:TextBox ID="txtReceiverID" runat="server" style="display:none" /></td></tr>
        <tr><td>内容</td><td><uc:KindEditor ID="txtContent" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="审核通过" OnClick="btnSave_Click" />
    <asp:Button ID="btnReject" runat="server" Text="驳回" OnClick="btnReject_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</asp:Content>
