/*
 * Page_Load writes a Chinese notice saying the feature needs the paid edition; it reads no request
 * input.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Project_Item : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The string is not encoded, so its anchor tag reaches the browser as live markup.
        Response.Write("免费版不提供该功能，请前往官网购买无限制版。<a href=\"http://crm.vendor.example/\" target=\"_blank\">点击进入官网</a>");
    }
}
