<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Dashboard_Default" Title="首页" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <h3>签到</h3>
    <div id="AttendanceDiv" runat="server"></div>
    <asp:HyperLink ID="hlAttendance" runat="server" />
    <h3>客户</h3>
    <div id="DocumentDiv" runat="server"></div>
    <h3>产品</h3>
    <div id="AddressDiv" runat="server"></div>
    <h3>订单</h3>
    <div id="ForumDiv" runat="server"></div>
    <h3>通知</h3>
    <div id="NoticeDiv" runat="server"></div>
    <h3>审批</h3>
    <div id="ProcessDiv" runat="server"></div>
    <h3>计划</h3>
    <div id="PlanDiv" runat="server"></div>
    <h3>日程</h3>
    <asp:Calendar ID="Calendar1" runat="server" OnDayRender="Calendar1_DayRender" />
    <h3>备忘录</h3>
    <div id="MemoDiv" runat="server"></div>
    <asp:TextBox ID="txtMemoContent" runat="server" TextMode="MultiLine" />
    <asp:LinkButton ID="lnbSaveMemo" runat="server" Text="保存" OnClick="lnbSaveMemo_Click" />
    <div id="chart3"></div>
    <div id="chart4"></div>
    <div id="ChartDiv" runat="server"></div>
</asp:Content>
