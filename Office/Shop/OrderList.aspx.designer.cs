public partial class Default_OrderList
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ListDiv;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.TextBox txtOrderID;
    protected global::System.Web.UI.WebControls.TextBox txtTypeID;
    protected global::System.Web.UI.WebControls.LinkButton lnbSearch1;
    protected global::System.Web.UI.WebControls.LinkButton lnbSearch2;
    protected global::System.Web.UI.WebControls.LinkButton lnbSearch3;
    protected global::System.Web.UI.WebControls.LinkButton lnbSearch4;
    protected global::System.Web.UI.WebControls.TextBox txtOrderNum;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
}
