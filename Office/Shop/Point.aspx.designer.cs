public partial class Default_Point
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ListDiv;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
}
