<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Trade_Timer" Title="计时消费" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <script type="text/javascript">
        function openPanel(id, memberId, minutes, info) {
            document.getElementById('ctl00_cphMain_txtID').value = id;
            document.getElementById('ctl00_cphMain_txtMemberID').value = memberId;
            document.getElementById('panelInfo').innerHTML = info + '&nbsp;&nbsp;&nbsp;&nbsp;时长：' + minutes + '分钟';
            document.getElementById('orderPanel').style.display = 'block';
        }
    </script>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <table>
        <tr><td>会员</td><td><asp:TextBox ID="txtKeyword" runat="server" />
            <asp:HyperLink ID="hlSearch" runat="server" Text="选择会员" NavigateUrl="SelectMember.aspx" onclick="openWin(this.href,800,600);return false;" />
            <asp:Button ID="btnSK" runat="server" Text="散客" OnClick="btnSK_Click" />
            <asp:TextBox ID="txtCustomerID" runat="server" Text="0" style="display:none" /></td></tr>
        <tr><td>姓名</td><td><asp:TextBox ID="lblFullName" runat="server" Text="XXX" /> 等级 <asp:TextBox ID="lblLevelName" runat="server" Text="XXX" />
            余额 <asp:TextBox ID="lblBalance" runat="server" Text="XXX" /> 积分 <asp:TextBox ID="lblPoints" runat="server" Text="XXX" /></td></tr>
        <tr><td>号牌</td><td><asp:TextBox ID="txtNumber" runat="server" /></td></tr>
        <tr><td>开始时间</td><td><asp:TextBox ID="txtStartTime" runat="server" /> 结束时间 <asp:TextBox ID="txtEndTime" runat="server" /></td></tr>
        <tr><td>备注</td><td><asp:TextBox ID="txtRemark" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnAdd" runat="server" Text="开始计时" OnClick="btnAdd_Click" />
    <div id="orderPanel" style="display:none">
        <p id="panelInfo"></p>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:TextBox ID="txtID" runat="server" style="display:none" /><asp:TextBox ID="txtMemberID" runat="server" style="display:none" />
                <table>
                    <tr><td>应付</td><td><asp:TextBox ID="txtYingFu" runat="server" AutoPostBack="true" OnTextChanged="ChangePrice_TextChanged" /></td></tr>
                    <tr><td>实收</td><td><asp:TextBox ID="txtShiFu" runat="server" AutoPostBack="true" OnTextChanged="ChangePrice_TextChanged" /></td></tr>
                    <tr><td>找零</td><td><asp:TextBox ID="txtZhaoLing" runat="server" /></td></tr>
                    <tr><td>支付方式</td><td><asp:DropDownList ID="ddlPayType" runat="server" /></td></tr>
                    <tr><td>备注</td><td><asp:TextBox ID="txtOrderRemark" runat="server" /></td></tr>
                </table>
                <asp:Button ID="btnOrder" runat="server" Text="结账" OnClick="btnOrder_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </div>
    <h4>计时列表</h4>
    <asp:TextBox ID="txtSearch" runat="server" />
    <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
    <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView2_RowDataBound">
        <Columns>
            <asp:BoundField DataField="Number" HeaderText="号牌" />
            <asp:TemplateField HeaderText="会员"><ItemTemplate><asp:Label ID="lblFullName" runat="server" Text='<%# Eval("FullName") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" Text='<%# Eval("StatusID") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="开始时间"><ItemTemplate><asp:Label ID="lblStartTime" runat="server" Text='<%# Eval("StartTime") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="结束时间"><ItemTemplate><asp:Label ID="lblEndTime" runat="server" Text='<%# Eval("EndTime") %>' /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Description" HeaderText="备注" />
            <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Timer") %>' Visible="false" /><asp:Label ID="lblMemberID" runat="server" Text='<%# Eval("fk_Member") %>' Visible="false" /><asp:HyperLink ID="gvEnd" runat="server" Text="结账" NavigateUrl="javascript:;" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</asp:Content>
