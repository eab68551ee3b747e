public partial class Chat_Password
{
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.TextBox txtPassword1;
    protected global::System.Web.UI.WebControls.TextBox txtPassword2;
    protected global::System.Web.UI.WebControls.Label lblInfo;
}
