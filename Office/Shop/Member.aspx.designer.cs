public partial class Default_Member
{
    protected global::System.Web.UI.WebControls.Image ImgPhoto;
    protected global::System.Web.UI.WebControls.Label lblName;
    protected global::System.Web.UI.WebControls.Label lblLevel;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl NumDiv;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl OrderDiv;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ToolsDiv;
}
