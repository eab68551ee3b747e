public partial class Default_Card
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ContentDiv;
}
