using System.Web;

namespace SolneLia.Office
{
    public static class IP
    {
        //address of the client of the current request
        public static string Get()
        {
            return HttpContext.Current.Request.UserHostAddress;
        }
    }
}
