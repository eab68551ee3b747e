public partial class Default_Product
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ProductDiv;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.LinkButton lnbSort1;
    protected global::System.Web.UI.WebControls.LinkButton lnbSort2;
    protected global::System.Web.UI.WebControls.LinkButton lnbSort3;
    protected global::System.Web.UI.WebControls.LinkButton lnbSort4;
}
