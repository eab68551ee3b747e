public partial class Contract_CheckList
{
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::Wuqi.Webdiyer.AspNetPager ListPager;
}
