/*
 * Redirects visitors without a signed-in session to the login page and builds the stylesheet link
 * from the user's skin setting; the load handler is empty.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Chat_Download : SolneLia.Api.UI.MyPage
{
    public string MainCss;
    protected void Page_Init(object sender, EventArgs e)
    {
        if (Session["UserID"] == null)
        {
            Response.Redirect("Login.aspx");
        }

        SolneLia.Office.User.List mo = new SolneLia.Office.User.List();
        mo.GetData(int.Parse(Session["UserID"].ToString()));
        MainCss = "<link href=\"Css/" + mo.Skin + ".css?v=1\" rel=\"stylesheet\" />";
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
}
