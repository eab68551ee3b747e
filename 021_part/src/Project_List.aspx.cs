/*
 * Page whose load handler writes only a fixed notice and shows no project data.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Project_List : System.Web.UI.Page
{
    /// <summary>
    /// 页面加载
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Raw HTML goes straight to the response on every request, postbacks included, and the
        // link opens in a new tab.
        Response.Write("免费版不提供该功能，请前往官网购买无限制版。<a href=\"http://www.product-site.example/\" target=\"_blank\">点击进入官网</a>");
    }
}
