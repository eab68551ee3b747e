public partial class Member
{
    protected global::System.Web.UI.WebControls.Image imgPic;
    protected global::System.Web.UI.WebControls.FileUpload upLoad;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.TextBox txtPassword1;
    protected global::System.Web.UI.WebControls.TextBox txtPassword2;
    protected global::System.Web.UI.WebControls.TextBox txtCode;
    protected global::System.Web.UI.WebControls.Button btnUpdate;
    protected global::System.Web.UI.WebControls.Button btnLogout;
}
