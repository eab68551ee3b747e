<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Project_ItemEdit" Title="阶段编辑" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <asp:HyperLink ID="hlBack" runat="server" Text="返回" />
    <h3><asp:Label ID="lblTitle" runat="server" /></h3>
    <table>
        <tr><td><asp:Label ID="Label2" runat="server" Text="阶段名称" /></td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label7" runat="server" Text="参与人员" /></td><td><asp:TextBox ID="txtReceiver" runat="server" /><asp:TextBox ID="txtReceiverID" runat="server" style="display:none" /> <asp:HyperLink ID="hlAdd" runat="server" Text="选择" onclick="openWin(this.href,800,600);return false;" /></td></tr>
        <tr><td><asp:Label ID="Label1" runat="server" Text="颜色" /></td><td><asp:TextBox ID="txtVisual" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label15" runat="server" Text="完成进度" /></td><td><asp:DropDownList ID="ddlComplete" runat="server">
            <asp:ListItem Value="0">0%</asp:ListItem>
            <asp:ListItem Value="10">10%</asp:ListItem>
            <asp:ListItem Value="20">20%</asp:ListItem>
            <asp:ListItem Value="30">30%</asp:ListItem>
            <asp:ListItem Value="40">40%</asp:ListItem>
            <asp:ListItem Value="50">50%</asp:ListItem>
            <asp:ListItem Value="60">60%</asp:ListItem>
            <asp:ListItem Value="70">70%</asp:ListItem>
            <asp:ListItem Value="80">80%</asp:ListItem>
            <asp:ListItem Value="90">90%</asp:ListItem>
            <asp:ListItem Value="100">100%</asp:ListItem>
        </asp:DropDownList></td></tr>
        <tr><td><asp:Label ID="Label5" runat="server" Text="开始日期" /></td><td><asp:TextBox ID="txtStartDate" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label6" runat="server" Text="结束日期" /></td><td><asp:TextBox ID="txtEndDate" runat="server" /></td></tr>
        <tr><td><asp:Label ID="Label3" runat="server" Text="阶段描述" /></td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="6" /></td></tr>
    </table>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</asp:Content>
