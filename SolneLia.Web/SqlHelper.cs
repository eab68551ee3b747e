using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Web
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

        //execute a statement
        internal static void ExecuteNonQuery(SqlCommand cmd)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                cmd.Connection = conn;
                cmd.ExecuteNonQuery();
            }
        }

        //insert a row from the record's properties named by the columns; returns the new key
        internal static int Insert(string table, object record, string[] columns, string[] dateColumns)
        {
            SqlCommand cmd = Command("insert into " + table + "(" + string.Join(",", columns) + ") values (@" + string.Join(",@", columns) + ")", record, columns, dateColumns);
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                cmd.Connection = conn;
                cmd.ExecuteNonQuery();
                cmd.CommandText = "select @@identity";
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        //a statement with one parameter per column from the record's properties; dates are held as text
        internal static SqlCommand Command(string sql, object record, string[] columns, string[] dateColumns)
        {
            SqlCommand cmd = new SqlCommand(sql);
            foreach (string column in columns)
            {
                object value = record.GetType().GetProperty(column).GetValue(record);
                if (Array.IndexOf(dateColumns, column) >= 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@" + column, SqlDbType.DateTime)).Value = value;
                }
                else
                {
                    cmd.Parameters.AddWithValue("@" + column, value ?? "");
                }
            }
            return cmd;
        }

        //first row of a select with one parameter, or null
        internal static DataRow GetRow(string sql, string name, object value)
        {
            ArrayList parameters = new ArrayList();
            parameters.Add(new SqlParameter(name, value));
            DataTable dt = SqlQueryDS(sql, parameters).Tables[0];
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }
    }
}
