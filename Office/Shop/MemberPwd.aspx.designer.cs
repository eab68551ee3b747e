public partial class Default_MemberPwd
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.WebControls.TextBox txtOldPsd;
    protected global::System.Web.UI.WebControls.TextBox txtNewPsd;
    protected global::System.Web.UI.WebControls.TextBox txtPsd;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
}
