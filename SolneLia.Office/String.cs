using System.Web;
using System.Web.UI.WebControls;

namespace SolneLia.Office
{
    /// <summary>
    /// Conversions and small display helpers of the office site.
    /// </summary>
    public static class String
    {
        //0 when the text is not a whole number
        public static int ToInt(string s)
        {
            int value;
            return int.TryParse(s, out value) ? value : 0;
        }

        //0 when the text is not a number
        public static decimal ToDecimal(string s)
        {
            decimal value;
            return decimal.TryParse(s, out value) ? value : 0;
        }

        //rows per page of the list pages
        public static int PageSize()
        {
            return 20;
        }

        //alert box; kind is danger, success, warning or info, and the message is HTML
        public static string ShowAlert(string kind, string message)
        {
            return "<div class=\"alert alert-" + kind + "\">" + message + "</div>";
        }

        //the delete button of a grid row asks before it posts back
        public static void ShowDel(GridViewRowEventArgs e)
        {
            WebControl button = e.Row.FindControl("gvDelete") as WebControl;
            if (button != null)
            {
                button.Attributes["onclick"] = "return confirm('确定要删除吗？');";
            }
        }

        //surname (true) or given name (false) of a Chinese full name; the surname is the first character
        public static string GetChineseName(string fullName, bool surname)
        {
            if (fullName.Length < 2)
            {
                return surname ? fullName : "";
            }
            return surname ? fullName.Substring(0, 1) : fullName.Substring(1);
        }

        public static string SubString(string s, int maxLength)
        {
            return s.Length > maxLength ? s.Substring(0, maxLength) + "..." : s;
        }

        //browser name and version of the current request
        public static string GetBrowserInfo()
        {
            HttpBrowserCapabilities browser = HttpContext.Current.Request.Browser;
            return browser.Browser + " " + browser.Version;
        }
    }
}
