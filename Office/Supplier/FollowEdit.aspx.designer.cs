public partial class Supplier_FollowEdit
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;
    protected global::System.Web.UI.WebControls.HyperLink hlBack;
    protected global::System.Web.UI.WebControls.DropDownList ddlType;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.HyperLink hlSupplier;
    protected global::System.Web.UI.WebControls.TextBox txtReceiver;
    protected global::System.Web.UI.WebControls.TextBox txtReceiverID;
    protected global::System.Web.UI.WebControls.HyperLink hlSearch;
    protected global::System.Web.UI.WebControls.TextBox txtTitle;
    protected global::Controls_KindEditor txtContent;
    protected global::System.Web.UI.WebControls.TextBox txtFollowDate;
    protected global::System.Web.UI.WebControls.TextBox txtNextFollow;
}
