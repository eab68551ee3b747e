public partial class Trade_Times
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.TextBox txtCustomerID;
    protected global::System.Web.UI.WebControls.Label lblFullName;
    protected global::System.Web.UI.WebControls.Label lblLevelName;
    protected global::System.Web.UI.WebControls.Label lblBalance;
    protected global::System.Web.UI.WebControls.Label lblPoints;
    protected global::System.Web.UI.WebControls.Label lblSelectInfo;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.Label lblCounter;
    protected global::System.Web.UI.WebControls.TextBox txtSearch;
    protected global::System.Web.UI.WebControls.GridView GridView2;
    protected global::Wuqi.Webdiyer.AspNetPager ListPager;
}
