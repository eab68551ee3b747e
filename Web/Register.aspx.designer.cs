public partial class Register
{
    protected global::System.Web.UI.WebControls.TextBox txtUserName;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.TextBox txtPassword1;
    protected global::System.Web.UI.WebControls.TextBox txtPassword2;
    protected global::System.Web.UI.WebControls.TextBox txtCode;
    protected global::System.Web.UI.WebControls.Button btnRegister;
    protected global::System.Web.UI.WebControls.Button btnLogin;
}
