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
    }
}
