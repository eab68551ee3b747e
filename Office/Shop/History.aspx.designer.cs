public partial class Default_History
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ListDiv;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.TextBox txtFavID;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
}
