<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Order_Report" Title="订单报表" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <p><asp:Label ID="lblNav" runat="server" /></p>
    <p>
        本年订单 <asp:Label ID="Label1" runat="server" />
        订单金额 <asp:Label ID="Label2" runat="server" />
        已完成金额 <asp:Label ID="Label3" runat="server" />
        退货 <asp:Label ID="Label4" runat="server" />
        <asp:HyperLink ID="hlOrder" runat="server" Text="订单列表" />
    </p>
    <div id="chart3" style="width:100%; height:300px"></div>
    <div id="chart4" style="width:100%; height:300px"></div>
    <div id="ChartDiv" runat="server"></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" />
</asp:Content>
