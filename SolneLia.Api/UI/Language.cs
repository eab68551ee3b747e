using System.Text.RegularExpressions;
using System.Web;

namespace SolneLia.Api.UI
{
    /// <summary>
    /// Language of the public site for the current visitor: chosen with ?lang=, kept in the session.
    /// </summary>
    public static class Language
    {
        private const string Key = "Language";
        private const string Default = "CHS";

        /// <summary>
        /// Establishes the language of this request from the query string or the session.
        /// </summary>
        public static void InitLanguage()
        {
            HttpContext context = HttpContext.Current;
            string lang = context.Request.QueryString["lang"];
            if (lang != null && Regex.IsMatch(lang, "^[A-Za-z]{1,10}$"))
            {
                if (context.Session != null)
                {
                    context.Session[Key] = lang;
                }
            }
            else
            {
                lang = context.Session == null ? null : context.Session[Key] as string;
            }
            context.Items[Key] = lang ?? Default;
        }

        public static string GetLanguage()
        {
            HttpContext context = HttpContext.Current;
            string lang = context.Items[Key] as string;
            if (lang == null && context.Session != null)
            {
                lang = context.Session[Key] as string;
            }
            return lang ?? Default;
        }
    }
}
