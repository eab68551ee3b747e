/*
 * Sets the signed-in user's status to a gray offline label, calls SetLogout, clears the whole
 * session and sends the browser to the login page. The status update is skipped when the session
 * has no user.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SolneLia.Office;

public partial class Chat_Logout : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            SolneLia.Office.User.List.UpdateStatus(int.Parse(Session["UserID"].ToString()), "<i class=\"fa fa-circle text-gray\"></i> 离线");
        }
        SolneLia.Office.Login.SetLogout();
        Session.RemoveAll();
        Response.Redirect("Login.aspx");
    }
}
