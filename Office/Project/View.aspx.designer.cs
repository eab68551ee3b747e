public partial class Project_View
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.WebControls.Label lblNumber;
    protected global::System.Web.UI.WebControls.Label lblFrom;
    protected global::System.Web.UI.WebControls.Label lblDate;
    protected global::System.Web.UI.WebControls.Label lblDescription;
    protected global::System.Web.UI.WebControls.Button btnEdit;
    protected global::System.Web.UI.WebControls.Button btnDelete;
    protected global::System.Web.UI.WebControls.HyperLink hlAddMember;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl MemberDiv;
    protected global::System.Web.UI.WebControls.HyperLink hlAddItem;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ItemDiv;
    protected global::System.Web.UI.WebControls.HyperLink hlAddFollow;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl FollowDiv;
}
