public partial class Chat_Upload
{
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.FileUpload fuAttachment;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnUploadFile;
    protected global::System.Web.UI.WebControls.Panel Panel2;
    protected global::System.Web.UI.WebControls.Image Image1;
    protected global::System.Web.UI.WebControls.Label lblTitle;
}
