<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Process_Edit" Title="流程编辑" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <div id="AlertDiv" runat="server"></div>
    <p><asp:HyperLink ID="hlBack" runat="server" Text="返回" /></p>
    <p><asp:Label ID="Label1" runat="server" Text="类型" /> <asp:DropDownList ID="ddlType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlType_SelectedIndexChanged" /></p>
    <p><asp:Label ID="Label2" runat="server" Text="标题" /> <asp:TextBox ID="txtTitle" runat="server" /></p>
    <p><asp:Label ID="Label3" runat="server" Text="内容" /> <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="8" Columns="60" /></p>
    <p>
        <asp:Label ID="Label7" runat="server" Text="审核人" /> <asp:TextBox ID="txtReceiver" runat="server" />
        <asp:TextBox ID="txtReceiverID" runat="server" style="display:none" />
        <asp:HyperLink ID="hlAdd" runat="server" Text="选择" Target="pickFrame" />
    </p>
    <iframe name="pickFrame" id="pickFrame" style="width:100%; height:300px; border:0"></iframe>
    <script type="text/javascript">
        if (!window.$) { window.$ = { fancybox: { close: function () { document.getElementById('pickFrame').src = 'about:blank'; } } }; }
    </script>
    <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" /></p>
</asp:Content>
