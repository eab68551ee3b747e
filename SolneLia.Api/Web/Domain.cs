using System;
using System.Web;

namespace SolneLia.Api.Web
{
    public static class Domain
    {
        /// <summary>
        /// Base URL of the site for the current request, ending with "/" (e.g. http://host:8090/).
        /// </summary>
        public static string GetDomain()
        {
            HttpRequest request = HttpContext.Current.Request;
            return request.Url.GetLeftPart(System.UriPartial.Authority) + request.ApplicationPath.TrimEnd('/') + "/";
        }

        /// <summary>
        /// Whether a login page may send the visitor on to this address: a path of this site only.
        /// </summary>
        public static bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || char.IsWhiteSpace(url[0]))
            {
                return false;
            }
            foreach (char c in url)
            {
                if (char.IsControl(c) || c == '\\')
                {
                    return false;
                }
            }
            if (url.StartsWith("//"))
            {
                return false;
            }
            Uri uri;
            return Uri.TryCreate(url, UriKind.Relative, out uri);
        }
    }
}
