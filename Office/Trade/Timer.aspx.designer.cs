public partial class Trade_Timer
{
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.TextBox txtCustomerID;
    protected global::System.Web.UI.WebControls.TextBox lblFullName;
    protected global::System.Web.UI.WebControls.TextBox lblLevelName;
    protected global::System.Web.UI.WebControls.TextBox lblBalance;
    protected global::System.Web.UI.WebControls.TextBox lblPoints;
    protected global::System.Web.UI.WebControls.TextBox txtNumber;
    protected global::System.Web.UI.WebControls.TextBox txtStartTime;
    protected global::System.Web.UI.WebControls.TextBox txtEndTime;
    protected global::System.Web.UI.WebControls.TextBox txtRemark;
    protected global::System.Web.UI.WebControls.Button btnAdd;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.GridView GridView2;
    protected global::Wuqi.Webdiyer.AspNetPager ListPager;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.TextBox txtID;
    protected global::System.Web.UI.WebControls.TextBox txtMemberID;
    protected global::System.Web.UI.WebControls.TextBox txtYingFu;
    protected global::System.Web.UI.WebControls.TextBox txtShiFu;
    protected global::System.Web.UI.WebControls.TextBox txtZhaoLing;
    protected global::System.Web.UI.WebControls.DropDownList ddlPayType;
    protected global::System.Web.UI.WebControls.TextBox txtOrderRemark;
}
