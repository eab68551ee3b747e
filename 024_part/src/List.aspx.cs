/*
 * Answers every request for this project list page with a Chinese notice that the feature is
 * missing from the free edition.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Project_List : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Page_Load runs on each request, postbacks included, so the notice always appears; it is
        // written before the page renders its markup.
        Response.Write("免费版不提供该功能，请前往官网购买无限制版。<a href=\"http://crm.example/\" target=\"_blank\">点击进入官网</a>");
    }
}
