public partial class Service_List
{
    protected global::System.Web.UI.WebControls.HyperLink hlAdd;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.LinkButton lnbSearch;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::Wuqi.Webdiyer.AspNetPager ListPager;
}
