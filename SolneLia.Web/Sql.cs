using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Web
{
    public static class Sql
    {
        //one more view of a row: table and where come from the code, the count is a parameter
        public static void AddClicks(string table, string where, int currentClicks)
        {
            SqlCommand cmd = new SqlCommand("update " + table + " set Clicks=@Clicks where " + where);
            cmd.Parameters.Add(new SqlParameter("@Clicks", SqlDbType.Int));
            cmd.Parameters["@Clicks"].Value = currentClicks + 1;
            SqlHelper.ExecuteNonQuery(cmd);
        }
    }
}
