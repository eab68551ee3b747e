using System.Data.SqlClient;
using System.Web;

namespace SolneLia.Web
{
    public static class IP
    {
        //address of the client of the current request
        public static string Get()
        {
            return HttpContext.Current.Request.UserHostAddress;
        }

        //true when IP_List bans the client's address for this language
        public static bool IsBound(string lang)
        {
            SqlCommand cmd = new SqlCommand("select count(*) from IP_List where IPAddress=@IPAddress and Language=@Language");
            cmd.Parameters.AddWithValue("@IPAddress", Get());
            cmd.Parameters.AddWithValue("@Language", lang);
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                cmd.Connection = conn;
                return System.Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }
    }
}
