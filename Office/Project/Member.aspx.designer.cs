public partial class Project_Member
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.WebControls.HyperLink hlBack;
    protected global::System.Web.UI.WebControls.HyperLink hlAdd;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.LinkButton lnbSearch;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::Wuqi.Webdiyer.AspNetPager ListPager;
    protected global::System.Web.UI.WebControls.TextBox txtInfoID;
    protected global::System.Web.UI.WebControls.CheckBox cbLeader;
    protected global::System.Web.UI.WebControls.LinkButton lnbSaveInfo;
}
