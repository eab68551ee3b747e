public partial class Trade_TimesAdd
{
    protected global::System.Web.UI.WebControls.Button btnOrder;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.TextBox txtCustomerID;
    protected global::System.Web.UI.WebControls.TextBox lblFullName;
    protected global::System.Web.UI.WebControls.TextBox txtOrderNumber;
    protected global::System.Web.UI.WebControls.TextBox txtOrderDate;
    protected global::System.Web.UI.WebControls.TextBox txtRemark;
    protected global::System.Web.UI.WebControls.Label lblSelectInfo;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.Label lblCounter;
    protected global::System.Web.UI.WebControls.Label lblTotalAmount;
    protected global::System.Web.UI.WebControls.Label lblTotalPoints;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.GridView GridView2;
    protected global::Wuqi.Webdiyer.AspNetPager ListPager;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.Label lblMemberInfo;
    protected global::System.Web.UI.WebControls.TextBox txtYingFu;
    protected global::System.Web.UI.WebControls.TextBox txtShiFu;
    protected global::System.Web.UI.WebControls.TextBox txtZhaoLing;
    protected global::System.Web.UI.WebControls.DropDownList ddlPayType;
    protected global::System.Web.UI.WebControls.TextBox txtOrderRemark;
}
