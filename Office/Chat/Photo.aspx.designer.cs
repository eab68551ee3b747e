public partial class Chat_Photo
{
    protected global::System.Web.UI.WebControls.Image imgPic;
    protected global::System.Web.UI.WebControls.FileUpload upLoad;
    protected global::System.Web.UI.WebControls.Label lblInfo;
}
