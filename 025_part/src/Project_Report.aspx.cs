/*
 * Serves a page whose load handler only writes a fixed HTML notice with an external link and
 * builds no report data.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class Project_Report : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, since nothing checks IsPostBack.
        Response.Write("免费版不提供该功能，请前往官网购买无限制版。<a href=\"http://vendor.example/\" target=\"_blank\">点击进入官网</a>");
    }
}
