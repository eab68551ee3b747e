public partial class _Default
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl SliderDiv;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl NewsUL;
    protected global::System.Web.UI.WebControls.HyperLink hlMore;
}
