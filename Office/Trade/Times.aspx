<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Trade_Times" Title="计次消费" %>
<asp:Content ContentPlaceHolderID="cphMain" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <p>会员 <asp:TextBox ID="txtKeyword" runat="server" /> <asp:LinkButton ID="lnbSearch" runat="server" Text="查找" OnClick="lnbSearch_Click" />
                <asp:TextBox ID="txtCustomerID" runat="server" Text="0" style="display:none" /></p>
            <p>姓名 <asp:Label ID="lblFullName" runat="server" Text="XXX" /> 等级 <asp:Label ID="lblLevelName" runat="server" Text="XXX" />
                余额 <asp:Label ID="lblBalance" runat="server" Text="XXX" /> 积分 <asp:Label ID="lblPoints" runat="server" Text="XXX" /></p>
            <h4>剩余次数（<asp:Label ID="lblCounter" runat="server" />）</h4>
            <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
                <Columns>
                    <asp:BoundField DataField="ProductName" HeaderText="项目" />
                    <asp:TemplateField HeaderText="总次数"><ItemTemplate><asp:Label ID="lblTotalTimes" runat="server" Text='<%# Eval("TotalTimes") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="剩余次数"><ItemTemplate><asp:Label ID="lblSurplusTimes" runat="server" Text='<%# Eval("SurplusTimes") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Times") %>' Visible="false" /><asp:Label ID="lblMemberID" runat="server" Text='<%# Eval("fk_Member") %>' Visible="false" /><asp:Label ID="lblProductID" runat="server" Text='<%# Eval("fk_Product") %>' Visible="false" /><asp:LinkButton ID="gvMinus" runat="server" CommandName="_minus" Text="扣次" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Label ID="lblSelectInfo" runat="server" />
            <h4>计次记录</h4>
            <asp:TextBox ID="txtSearch" runat="server" /> <asp:LinkButton ID="lnbSearch1" runat="server" Text="搜索" OnClick="lnbSearch1_Click" />
            <asp:GridView ID="GridView2" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView2_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="ProductName" HeaderText="项目" />
                    <asp:TemplateField HeaderText="类型"><ItemTemplate><asp:Label ID="lblType" runat="server" Text='<%# Eval("TypeID") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="CurrentTimes" HeaderText="本次" />
                    <asp:BoundField DataField="SurplusTimes" HeaderText="剩余" />
                    <asp:BoundField DataField="CreateDate" HeaderText="时间" />
                </Columns>
            </asp:GridView>
            <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
