public partial class ArticleDetail
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl InfoDiv;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl SubtitleDiv;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ContentDiv;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl PNDiv;
    protected global::System.Web.UI.WebControls.Image imgQR;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ArticleUL;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl CommentDiv;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtComment;
    protected global::System.Web.UI.WebControls.TextBox txtCode;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
}
