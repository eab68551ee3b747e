public partial class Default_MemberPhoto
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnUploadFile;
    protected global::System.Web.UI.WebControls.TextBox txtImage;
}
