public partial class Supplier_Search
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::Wuqi.Webdiyer.AspNetPager ListPager;
}
