/*
 * Holds one Member_History row, four int columns and a creation date kept as text, and copies it
 * to and from SQL Server in the same way as Forgot. GetData loads a row by key, InsertData adds a
 * row and returns its new key, UpdateData overwrites the row chosen by key, and DeleteData removes
 * one. GetData, InsertData and UpdateData each open and close their own connection, so only the
 * fields persist between calls.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace SolneLia.Office.Member
{
    public class History
    {
        /// <summary>
        /// Filled only by GetData. InsertData and UpdateData ignore it, and InsertData does not set
        /// it to the key it returns.
        /// </summary>
        private int _pk_History;

        public int pk_History
        {
            get { return _pk_History; }
            set { _pk_History = value; }
        }
        private int _fk_Member;

        public int fk_Member
        {
            get { return _fk_Member; }
            set { _fk_Member = value; }
        }
        private int _TypeID;

        public int TypeID
        {
            get { return _TypeID; }
            set { _TypeID = value; }
        }
        private int _fk_ID;

        public int fk_ID
        {
            get { return _fk_ID; }
            set { _fk_ID = value; }
        }
        /// <summary>
        /// Stored as text; InsertData and UpdateData send it to a DateTime parameter, so it must be
        /// convertible, and a null value leaves that parameter unsupplied.
        /// </summary>
        private string _CreateDate;

        public string CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }
        /// <summary>
        /// Copies the first row matching id into the fields. With no match, every field keeps its
        /// earlier value. Exceptions propagate after the connection is closed.
        /// </summary>
        public void GetData(int id)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string strSQL = "select * from Member_History where pk_History=@pk_History";
                SqlCommand cmd = new SqlCommand(strSQL, conn);
                cmd.Parameters.Add(new SqlParameter("@pk_History", SqlDbType.Int));
                cmd.Parameters["@pk_History"].Value = id;
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    // All four int columns go through ToString and Convert.ToInt32, so a NULL in
                    // any of them becomes "" and throws a FormatException.
                    _pk_History = Convert.ToInt32(dr["pk_History"].ToString());
                    _fk_Member = Convert.ToInt32(dr["fk_Member"].ToString());
                    _TypeID = Convert.ToInt32(dr["TypeID"].ToString());
                    _fk_ID = Convert.ToInt32(dr["fk_ID"].ToString());
                    _CreateDate = dr["CreateDate"].ToString();
                }
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// The int fields default to 0 and are never null, so in practice the insert fails mainly
        /// through the connection or through CreateDate; any failure returns 0.
        /// </summary>
        public int InsertData()
        {
            int vReturn;
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string strSQL = "insert into Member_History(" +
                                "fk_Member,TypeID,fk_ID,CreateDate)" +
                                " values (" +
                                "@fk_Member,@TypeID,@fk_ID,@CreateDate)";
                SqlCommand cmd = new SqlCommand(strSQL, conn);
                cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
                cmd.Parameters["@fk_Member"].Value = _fk_Member;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@fk_ID", SqlDbType.Int));
                cmd.Parameters["@fk_ID"].Value = _fk_ID;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.ExecuteNonQuery();
                // Read on the same open connection before it is closed, because @@identity reports
                // the identity generated on this connection; a new row with key 301 makes the
                // method return 301.
                cmd.CommandText = "select @@identity";
                vReturn = Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception)
            {
                vReturn = 0;
            }
            finally
            {
                conn.Close();
            }
            return vReturn;
        }

        /// <summary>
        /// Replaces all four columns of row id with the current fields. No exception is caught, and
        /// a key that matches no row changes nothing without any signal.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string strSQL = "update Member_History set " +
                                "fk_Member=@fk_Member," +
                                "TypeID=@TypeID," +
                                "fk_ID=@fk_ID," +
                                "CreateDate=@CreateDate" +
                                " where pk_History=@pk_History";
                SqlCommand cmd = new SqlCommand(strSQL, conn);
                cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
                cmd.Parameters["@fk_Member"].Value = _fk_Member;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@fk_ID", SqlDbType.Int));
                cmd.Parameters["@fk_ID"].Value = _fk_ID;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@pk_History", SqlDbType.Int));
                cmd.Parameters["@pk_History"].Value = id;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        public void DeleteData(int id)
        {
            // The int key is concatenated into the text, for example "where pk_History=-3" for -3,
            // and the statement is run by Sql.SqlQuery.
            Sql.SqlQuery("delete from Member_History where pk_History=" + id);
        }
    }
}
