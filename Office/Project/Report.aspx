<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Project_Report" Title="项目报表" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <table>
        <tr><td>项目总数</td><td>未开始</td><td>进行中</td><td>已完成</td></tr>
        <tr>
            <td><asp:Label ID="Label1" runat="server" /></td>
            <td><asp:Label ID="Label2" runat="server" /></td>
            <td><asp:Label ID="Label3" runat="server" /></td>
            <td><asp:Label ID="Label4" runat="server" /></td>
        </tr>
    </table>
    <div id="chart3" style="width:600px; height:300px"></div>
    <div id="chart4" style="width:600px; height:300px"></div>
    <div id="ChartDiv" runat="server"></div>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" />
</asp:Content>
