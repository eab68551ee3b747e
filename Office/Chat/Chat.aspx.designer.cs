public partial class Chat_Chat
{
    protected global::System.Web.UI.WebControls.HyperLink hlHistory;
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ChatContent;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.TextBox txtContent;
    protected global::System.Web.UI.WebControls.TextBox txtFile;
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;
}
