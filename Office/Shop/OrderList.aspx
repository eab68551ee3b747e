<%@ Page Language="C#" Inherits="Default_OrderList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <meta name="viewport" content="width=device-width, initial-scale=1" />
    <title></title>
    <%= MainCss %>
    <script type="text/javascript">
        function ShowAttention(text) { alert(text); }
        function openUrl(url) { location.href = url; }
        function getMore() { __doPostBack('lnbMore', ''); }
        function setOrder(id, number, typeId) {
            document.getElementById('txtOrderID').value = id;
            document.getElementById('txtOrderNum').value = number;
            document.getElementById('txtTypeID').value = typeId;
        }
        function submitOrder(id, number, typeId, text) { if (confirm(text + number + '？')) { setOrder(id, number, typeId); __doPostBack('lnbSubmit', ''); } }
        function cancelOrder(id, number) { submitOrder(id, number, 0, '取消订单'); }
        function completeOrder(id, number) { submitOrder(id, number, 1, '确认收货'); }
        function returnOrder(id, number) { submitOrder(id, number, 2, '退货'); }
        function completeReturn(id, number) { submitOrder(id, number, 3, '确认退货'); }
        function sendPush(id, number) { setOrder(id, number, ''); __doPostBack('lnbSendPush', ''); }
        function resetOrder() { setOrder('', '', ''); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><a href="Member.aspx">&lt;</a> <asp:Label ID="lblTitle" runat="server" /></h3>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <p>
                    <asp:LinkButton ID="lnbSearch1" runat="server" Text="全部" OnClick="lnbSearch1_Click" />
                    <asp:LinkButton ID="lnbSearch2" runat="server" Text="新订单" OnClick="lnbSearch2_Click" />
                    <asp:LinkButton ID="lnbSearch3" runat="server" Text="进行中" OnClick="lnbSearch3_Click" />
                    <asp:LinkButton ID="lnbSearch4" runat="server" Text="已完成" OnClick="lnbSearch4_Click" />
                </p>
                <p><asp:TextBox ID="txtKeyword" runat="server" /> <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" /></p>
                <div id="ListDiv" runat="server"></div>
                <asp:TextBox ID="txtOrderID" runat="server" style="display:none" />
                <asp:TextBox ID="txtOrderNum" runat="server" style="display:none" />
                <asp:TextBox ID="txtTypeID" runat="server" style="display:none" />
                <asp:LinkButton ID="lnbMore" runat="server" OnClick="lnbMore_Click" style="display:none" />
                <asp:LinkButton ID="lnbSubmit" runat="server" OnClick="lnbSubmit_Click" style="display:none" />
                <asp:LinkButton ID="lnbSendPush" runat="server" OnClick="lnbSendPush_Click" style="display:none" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
