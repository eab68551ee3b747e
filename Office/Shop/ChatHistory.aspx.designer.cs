public partial class Default_ChatHistory
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.WebControls.HyperLink hlBack;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ListDiv;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::Wuqi.Webdiyer.AspNetPager ListPager;
}
