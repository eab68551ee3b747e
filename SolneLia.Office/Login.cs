using System.Web;

namespace SolneLia.Office
{
    /// <summary>
    /// Staff login state. The login page keeps the user in Session["UserID"] and
    /// Session["DepartmentID"].
    /// </summary>
    public static class Login
    {
        public static void SetLogout()
        {
            HttpContext.Current.Session.Remove("UserID");
            HttpContext.Current.Session.Remove("DepartmentID");
        }
    }
}
