using System.Web;
using System.Web.UI;

namespace SolneLia.Api.UI
{
    /// <summary>
    /// Feedback messages of the public-site forms. Set ends the request, so no code after it runs;
    /// the message is shown once on the next load of the same page.
    /// </summary>
    public static class Msg
    {
        private const string Key = "Msg";

        public static void Set(string message)
        {
            HttpContext context = HttpContext.Current;
            context.Session[Key] = message;
            context.Response.Redirect(context.Request.RawUrl, true);
        }

        public static void Get()
        {
            HttpContext context = HttpContext.Current;
            string message = context.Session[Key] as string;
            if (message != null)
            {
                context.Session.Remove(Key);
                Script.RunScript((Page)context.Handler, "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');");
            }
        }
    }
}
