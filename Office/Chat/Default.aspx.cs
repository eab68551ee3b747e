/*
 * Serves the chat page as a fixed notice that the feature is unavailable, with an outbound link.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Chat_Default : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The same HTML is written straight to the response on every request, whether GET or
        // postback.
        Response.Write("免费版不提供该功能，请前往官网购买无限制版。<a href=\"http://www.vendor.example/\" target=\"_blank\">点击进入官网</a>");
    }
}
