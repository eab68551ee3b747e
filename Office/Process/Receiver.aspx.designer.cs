public partial class Process_Receiver
{
    protected global::System.Web.UI.WebControls.LinkButton lnbAdd;
    protected global::System.Web.UI.WebControls.LinkButton lnbAddTo;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.LinkButton lnbSearch;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::Wuqi.Webdiyer.AspNetPager ListPager;
}
