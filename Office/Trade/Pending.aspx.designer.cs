public partial class Trade_Pending
{
    protected global::System.Web.UI.WebControls.HyperLink hlBack;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::Wuqi.Webdiyer.AspNetPager ListPager;
}
