public partial class Trade_Room
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl NavDiv;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ListDiv;
}
