<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Service_Report" Title="客服报表" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <p><asp:Label ID="lblNav" runat="server" /></p>
    <p>
        本年总数 <asp:Label ID="Label1" runat="server" />
        待处理 <asp:Label ID="Label2" runat="server" />
        处理中 <asp:Label ID="Label3" runat="server" />
        已完成 <asp:Label ID="Label4" runat="server" />
    </p>
    <div id="chart3" style="height:300px"></div>
    <div id="chart4" style="height:300px"></div>
    <div id="ChartDiv" runat="server"></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" />
</asp:Content>
