<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Trade_Room" Title="房台" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <script type="text/javascript">
        function openUrl(url) { location.href = url; }
    </script>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <ul id="NavDiv" runat="server"></ul>
    <asp:TextBox ID="txtKeyword" runat="server" />
    <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:Timer ID="Timer1" runat="server" OnTick="Timer1_Tick" />
            <div id="ListDiv" runat="server"></div>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
