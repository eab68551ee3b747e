<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Service_Edit" Title="客服编辑" %>
<%@ Register Src="~/Controls/KindEditor.ascx" TagPrefix="uc" TagName="KindEditor" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <p><asp:HyperLink ID="hlBack" runat="server" Text="返回" /></p>
    <p>类型 <asp:DropDownList ID="ddlType" runat="server" /></p>
    <p>状态 <asp:DropDownList ID="ddlStatus" runat="server" /></p>
    <p>编号 <asp:TextBox ID="txtNumber" runat="server" /></p>
    <p>标题 <asp:TextBox ID="txtTitle" runat="server" /></p>
    <p>
        客户 <asp:TextBox ID="txtReceiver" runat="server" />
        <asp:TextBox ID="txtReceiverID" runat="server" style="display:none" />
        <asp:HyperLink ID="hlSearch" runat="server" Text="选择" Target="pickFrame" />
        <asp:HyperLink ID="hlCustomer" runat="server" Text="查看" Visible="false" />
    </p>
    <iframe name="pickFrame" id="pickFrame" style="width:100%; height:300px; border:0"></iframe>
    <p>服务方式
        <asp:DropDownList ID="ddlServiceType" runat="server">
            <asp:ListItem>电话</asp:ListItem>
            <asp:ListItem>邮件</asp:ListItem>
            <asp:ListItem>上门</asp:ListItem>
            <asp:ListItem>其它</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>来源 <asp:TextBox ID="txtSource" runat="server" /></p>
    <p>开始日期 <asp:TextBox ID="txtStartDate" runat="server" /></p>
    <uc:KindEditor ID="txtContent" runat="server" />
    <p>反馈 <asp:TextBox ID="txtFeedback" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></p>
    <p>备注 <asp:TextBox ID="txtNote" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></p>
    <p>附件 <asp:TextBox ID="txtFilePath" runat="server" /> <asp:FileUpload ID="fuAttachment" runat="server" /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" /></p>
</asp:Content>
