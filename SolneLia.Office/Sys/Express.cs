using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Sys
{
    /// <summary>
    /// One Sys_Express row, a courier company. ShortName is the courier code that the tracking
    /// page is given.
    /// </summary>
    public class Express
    {
        private string _ShortName;

        public string ShortName
        {
            get { return _ShortName; }
            set { _ShortName = value; }
        }

        //get single row
        public void GetData(int id)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("select * from Sys_Express where pk_Express=@pk_Express", conn);
                cmd.Parameters.Add(new SqlParameter("@pk_Express", SqlDbType.Int));
                cmd.Parameters["@pk_Express"].Value = id;
                SqlDataReader objReader = cmd.ExecuteReader();
                if (objReader.Read())
                {
                    _ShortName = objReader["ShortName"].ToString();
                }
            }
        }
    }
}
