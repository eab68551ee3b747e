using System.Configuration;

namespace SolneLia.Office
{
    /// <summary>
    /// The database connection of the office site. The string is the connectionStrings entry
    /// named ConnString in the site's web.config (or the program's app config).
    /// </summary>
    public static class Connection
    {
        public static string ConnString()
        {
            return ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString;
        }
    }
}
