using System;
using System.Web.UI;

namespace SolneLia.Api.UI
{
    /// <summary>
    /// Base of the back-office pages. Their code reads Session["UserID"] without a null check, so a
    /// request without a logged-in staff member is sent to the staff login page before any page code runs.
    /// </summary>
    public class MyPage : Page
    {
        protected override void OnPreInit(EventArgs e)
        {
            if (Session["UserID"] == null)
            {
                Response.Redirect("~/Login.aspx", true);
            }
            base.OnPreInit(e);
        }
    }
}
