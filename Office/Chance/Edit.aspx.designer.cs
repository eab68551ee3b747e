public partial class Chance_Edit
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;
    protected global::System.Web.UI.WebControls.HyperLink hlBack;
    protected global::System.Web.UI.WebControls.DropDownList ddlType;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.DropDownList ddlLevel;
    protected global::System.Web.UI.WebControls.TextBox txtTitle;
    protected global::System.Web.UI.WebControls.TextBox txtAmount;
    protected global::System.Web.UI.WebControls.TextBox txtSource;
    protected global::System.Web.UI.WebControls.TextBox txtAlertDate;
    protected global::System.Web.UI.WebControls.HyperLink hlCustomer;
    protected global::System.Web.UI.WebControls.TextBox txtReceiver;
    protected global::System.Web.UI.WebControls.TextBox txtReceiverID;
    protected global::System.Web.UI.WebControls.HyperLink hlSearch;
    protected global::Controls_KindEditor txtContent;
}
