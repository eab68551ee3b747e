using System.Configuration;

namespace SolneLia.Web
{
    /// <summary>
    /// The database connection of the public site: the connectionStrings entry named ConnString
    /// in the site's web.config, a database of its own (its members are not the office's).
    /// </summary>
    public static class Connection
    {
        public static string ConnString()
        {
            return ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString;
        }
    }
}
