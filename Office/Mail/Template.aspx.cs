/*
 * Answers every request for the mail template page with the same free-edition notice and external
 * link as the other pages.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Mail_Template : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The markup and link are written as a literal string, so changing the message means
        // editing each page's copy.
        Response.Write("免费版不提供该功能，请前往官网购买无限制版。<a href=\"http://crm.example/\" target=\"_blank\">点击进入官网</a>");
    }
}
