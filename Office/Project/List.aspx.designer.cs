public partial class Project_List
{
    protected global::System.Web.UI.WebControls.HyperLink hlAdd;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.LinkButton lnbSearch;
    protected global::System.Web.UI.WebControls.LinkButton lnbPrev;
    protected global::System.Web.UI.WebControls.Label lblDate;
    protected global::System.Web.UI.WebControls.LinkButton lnbNext;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl TableDiv;
    protected global::Wuqi.Webdiyer.AspNetPager ListPager;
}
