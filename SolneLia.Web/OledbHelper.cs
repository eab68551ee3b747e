/*
 * Runs SQL over OLE DB: each public method opens a new connection from Connection.ConnString(),
 * builds a command through MakeCommand with positional parameters, and executes it. Scalar and
 * non-query calls dispose the connection on return, while the reader keeps it open until the
 * reader is closed.
 */
using System.Web;
using System.Data.OleDb;
using System.Data.Common;
using System.Data;

namespace SolneLia.Web
{
    public class OledbHelper
    {
        public T ExecuteScalar<T>(string sql, params object[] args)
        {
            using (OleDbConnection oleDbConnection = new OleDbConnection(Connection.ConnString()))
            {
                // The cast needs the result's exact type; a DBNull result fails it for most T.
                return (T)((object)this.MakeCommand(oleDbConnection, sql, args).ExecuteScalar());
            }
        }

        public void ExecuteNonQuery(string sql, params object[] args)
        {
            using (OleDbConnection oleDbConnection = new OleDbConnection(Connection.ConnString()))
            {
                this.MakeCommand(oleDbConnection, sql, args).ExecuteNonQuery();
            }
        }

        public IDataReader ExecuteReader(string sql, params object[] args)
        {
            OleDbConnection oleDbConnection = new OleDbConnection(Connection.ConnString());
            try
            {
                OleDbCommand oleDbCommand = this.MakeCommand(oleDbConnection, sql, args);
                // CloseConnection ties the connection to the reader, so callers must close the
                // reader; the catch closes it only on failure.
                return oleDbCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
            }
            catch
            {
                oleDbConnection.Close();
                throw;
            }
        }

        public OleDbCommand MakeCommand(OleDbConnection conn, string sql, params object[] args)
        {

            OleDbCommand command = new OleDbCommand(sql, conn);
            if (conn.State != ConnectionState.Open)
                conn.Open();
            for (int i = 0; i < args.Length; i++)
            {
                // Names are just indexes; OLE DB binds by position, so args must follow the order
                // of the placeholders.
                command.Parameters.AddWithValue(i.ToString(), args[i]);

            }
            return command;
        }

        /// <summary>
        /// 执行sql语句，并返回DataTable
        /// </summary>
        public DataTable GetDataTable(string sql, params object[] args)
        {
            DataTable dt = new DataTable();
            IDataReader dr = ExecuteReader(sql, args);
            dt.Load(dr);
            // Closing the reader also closes its connection.
            dr.Close();
            return dt;
        }
    }
}
