public partial class Chat_History
{
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ChatHistory;
    protected global::Wuqi.Webdiyer.AspNetPager ListPager;
}
