using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office
{
    /// <summary>
    /// Parameterised queries. The callers collect the parameters from CreateParameter in an
    /// ArrayList and pass it with the statement.
    /// </summary>
    public static class SqlHelper
    {
        public static SqlParameter CreateParameter(string name, object value, SqlDbType type)
        {
            SqlParameter param = new SqlParameter(name, type);
            param.Value = value;
            return param;
        }

        //fill a DataSet, one table per select of the statement
        public static DataSet SqlQueryDS(string sql, ArrayList parameters)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                SqlCommand cmd = new SqlCommand(sql, conn);
                foreach (SqlParameter param in parameters)
                {
                    cmd.Parameters.Add(param);
                }
                DataSet ds = new DataSet();
                new SqlDataAdapter(cmd).Fill(ds);
                return ds;
            }
        }
    }
}
