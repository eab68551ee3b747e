public partial class Default_Footer
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl NavPanel;
}
