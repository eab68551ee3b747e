public partial class Order_View
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ContentDiv;
}
