using System.Text;
using System.Web;
using SolneLia.Api.UI;

namespace SolneLia.Web
{
    /// <summary>
    /// Text helpers of the public site.
    /// </summary>
    public static class String
    {
        //page title followed by the site title
        public static string GetTitle(string pageTitle, string siteTitle)
        {
            return pageTitle + " - " + siteTitle;
        }

        //links of comma-separated tags to the article list filtered by each tag
        public static string CreateTags(string tags, string lang)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string tag in tags.Split(new char[] { ',', '，' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                sb.Append("<a href=\"/" + Site.Cache.GetUrlExtension("Articles/Default", lang) + "?q=" + HttpUtility.UrlEncode(tag.Trim()) + "\">" + HttpUtility.HtmlEncode(tag.Trim()) + "</a> ");
            }
            return sb.ToString().TrimEnd();
        }

        //row count of a list of the site settings: "gd" home slider, "zx" newest articles, "xg" related articles
        public static string PageSize(string key)
        {
            return Site.Cache.GetSite(Language.GetLanguage())["PageSize" + key.ToUpperInvariant()].ToString();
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

        //surname (true) or given name (false) of a Chinese full name; the surname is the first character
        public static string GetChineseName(string fullName, bool surname)
        {
            if (fullName.Length < 2)
            {
                return surname ? fullName : "";
            }
            return surname ? fullName.Substring(0, 1) : fullName.Substring(1);
        }
    }
}
