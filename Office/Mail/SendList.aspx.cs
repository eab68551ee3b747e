/*
 * Replaces the sent-mail list with a Chinese notice, plus an external link, saying the free
 * edition lacks this feature.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Mail_SendList : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Text written to the response here comes ahead of the page's rendered markup, and nothing
        // below it reads request data.
        Response.Write("免费版不提供该功能，请前往官网购买无限制版。<a href=\"http://crm.example/\" target=\"_blank\">点击进入官网</a>");
    }
}
