using System;
using System.Data;
using System.Web;

namespace SolneLia.Web.Site
{
    /// <summary>
    /// Settings of the public site per language, one Site_List row each, kept in the cache for
    /// five minutes. A language without a row gets the first row.
    /// </summary>
    public static class Cache
    {
        internal static DataRow GetSite(string lang)
        {
            string key = "Site_List_" + lang;
            DataRow row = HttpRuntime.Cache[key] as DataRow;
            if (row == null)
            {
                row = SqlHelper.GetRow("select top 1 * from Site_List order by case when Language=@Language then 0 else 1 end, pk_Site", "@Language", lang);
                HttpRuntime.Cache.Insert(key, row, null, DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
            }
            return row;
        }

        public static string GetSiteTitle(string lang)
        {
            return GetSite(lang)["SiteTitle"].ToString();
        }

        public static string GetSiteKeyword(string lang)
        {
            return GetSite(lang)["SiteKeyword"].ToString();
        }

        public static string GetSiteDescription(string lang)
        {
            return GetSite(lang)["SiteDescription"].ToString();
        }

        //folder of the style sheets under /Themes/
        public static string GetSiteTheme(string lang)
        {
            return GetSite(lang)["SiteTheme"].ToString();
        }

        //longest subtitle shown in the article lists
        public static string GetArticleTitleLength(string lang)
        {
            return GetSite(lang)["ArticleTitleLength"].ToString();
        }

        //link of a page: its name followed by the site's extension, e.g. Articles/welcome.aspx
        public static string GetUrlExtension(string pageName, string lang)
        {
            return pageName + GetSite(lang)["UrlExtension"];
        }
    }
}
