<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Project_List" Title="项目列表" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:HyperLink ID="hlAdd" runat="server" Text="新建项目" />
    <asp:TextBox ID="txtKeyword" runat="server" />
    <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    <div>
        <asp:LinkButton ID="lnbPrev" runat="server" Text="上月" OnClick="lnbPrev_Click" />
        <asp:Label ID="lblDate" runat="server" />
        <asp:LinkButton ID="lnbNext" runat="server" Text="下月" OnClick="lnbNext_Click" />
    </div>
    <div id="TableDiv" runat="server"></div>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
    <iframe id="fancyFrame" style="display:none; width:100%; height:600px; border:0"></iframe>
    <script type="text/javascript">
        // the table's "fancybox fancybox.iframe" links open in the frame below it
        document.getElementById('ctl00_cphMain_TableDiv').onclick = function (e) {
            var a = e.target.closest('a.fancybox');
            if (!a) return;
            e.preventDefault();
            var f = document.getElementById('fancyFrame');
            f.src = a.href;
            f.style.display = 'block';
        };
    </script>
</asp:Content>
