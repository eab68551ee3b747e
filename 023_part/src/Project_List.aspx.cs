/*
 * This is a stub page whose load handler prints a paid-edition notice in Chinese and nothing more.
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
       protected void Page_Load(object sender, EventArgs e)
    {
        // There is no IsPostBack check, so the notice is written again on every postback.
        Response.Write("免费版不提供该功能，请前往官网购买无限制版。<a href=\"http://crm.vendor.example/\" target=\"_blank\">点击进入官网</a>");
    }   
}
