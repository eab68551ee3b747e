public partial class Service_Report
{
    protected global::System.Web.UI.WebControls.Label lblNav;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.Label Label3;
    protected global::System.Web.UI.WebControls.Label Label4;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ChartDiv;
    protected global::System.Web.UI.WebControls.GridView GridView1;
}
