public partial class Process_Edit
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;
    protected global::System.Web.UI.WebControls.HyperLink hlBack;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.DropDownList ddlType;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.TextBox txtTitle;
    protected global::System.Web.UI.WebControls.Label Label3;
    protected global::System.Web.UI.WebControls.TextBox txtDescription;
    protected global::System.Web.UI.WebControls.Label Label7;
    protected global::System.Web.UI.WebControls.TextBox txtReceiver;
    protected global::System.Web.UI.WebControls.TextBox txtReceiverID;
    protected global::System.Web.UI.WebControls.HyperLink hlAdd;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnCancel;
}
