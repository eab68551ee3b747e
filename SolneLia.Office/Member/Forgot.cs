/*
 * Holds one row of the Member_Forgot table in private fields, exposed through matching properties,
 * and copies it to and from SQL Server. GetData fills the fields from the row with a given key.
 * InsertData writes them as a new row and returns the key it got, UpdateData writes them over an
 * existing row, and DeleteData removes a row by key. GetData, InsertData and UpdateData each open
 * their own connection from Connection.ConnString() and close it in a finally block, so only the
 * fields carry over between calls. To change a row, call GetData, set properties, then call
 * UpdateData with the same key.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace SolneLia.Office.Member
{
    public class Forgot
    {
        /// <summary>
        /// Set by GetData only; InsertData and UpdateData never read it, and InsertData does not
        /// store the new key here, so callers must keep the returned value themselves.
        /// </summary>
        private int _pk_Forgot;

        public int pk_Forgot
        {
            get { return _pk_Forgot; }
            set { _pk_Forgot = value; }
        }
        private string _Phone;

        public string Phone
        {
            get { return _Phone; }
            set { _Phone = value; }
        }
        private string _IPAddress;

        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }
        private string _SessionID;

        public string SessionID
        {
            get { return _SessionID; }
            set { _SessionID = value; }
        }
        private string _Description;

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        private string _Remark;

        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        private int _StatusID;

        public int StatusID
        {
            get { return _StatusID; }
            set { _StatusID = value; }
        }
        /// <summary>
        /// Dates are held as text: GetData stores the string form of the column value, and
        /// InsertData and UpdateData pass the string to a DateTime parameter, so it must be text
        /// SQL Server can convert to a date.
        /// </summary>
        private string _CreateDate;

        public string CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }
        private string _ModifyDate;

        public string ModifyDate
        {
            get { return _ModifyDate; }
            set { _ModifyDate = value; }
        }
        /// <summary>
        /// Loads the row whose pk_Forgot equals id into the fields; any exception from opening or
        /// reading reaches the caller after the connection is closed.
        /// </summary>
        public void GetData(int id)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string strSQL = "select * from Member_Forgot where pk_Forgot=@pk_Forgot";
                SqlCommand cmd = new SqlCommand(strSQL, conn);
                cmd.Parameters.Add(new SqlParameter("@pk_Forgot", SqlDbType.Int));
                cmd.Parameters["@pk_Forgot"].Value = id;
                SqlDataReader dr = cmd.ExecuteReader();
                // Only the first row is read. If no row matches, every field keeps whatever value
                // it had before the call.
                if (dr.Read())
                {
                    // A NULL column becomes an empty string through ToString; text fields then
                    // hold "", but Convert.ToInt32 throws a FormatException on "" for pk_Forgot or
                    // StatusID.
                    _pk_Forgot = Convert.ToInt32(dr["pk_Forgot"].ToString());
                    _Phone = dr["Phone"].ToString();
                    _IPAddress = dr["IPAddress"].ToString();
                    _SessionID = dr["SessionID"].ToString();
                    _Description = dr["Description"].ToString();
                    _Remark = dr["Remark"].ToString();
                    _StatusID = Convert.ToInt32(dr["StatusID"].ToString());
                    _CreateDate = dr["CreateDate"].ToString();
                    _ModifyDate = dr["ModifyDate"].ToString();
                }
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Inserts all fields except the key and returns the new key, or 0 if any step fails,
        /// including opening the connection.
        /// </summary>
        public int InsertData()
        {
            int vReturn;
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string strSQL = "insert into Member_Forgot(" +
                                "Phone,IPAddress,SessionID,Description,Remark,StatusID,CreateDate,ModifyDate)" +
                                " values (" +
                                "@Phone,@IPAddress,@SessionID,@Description,@Remark,@StatusID,@CreateDate,@ModifyDate)";
                SqlCommand cmd = new SqlCommand(strSQL, conn);
                cmd.Parameters.Add(new SqlParameter("@Phone", SqlDbType.NVarChar, 50));
                // A field still null is left as an unsupplied parameter, which SQL Server rejects,
                // so that insert fails and the method returns 0.
                cmd.Parameters["@Phone"].Value = _Phone;
                cmd.Parameters.Add(new SqlParameter("@IPAddress", SqlDbType.VarChar, 20));
                cmd.Parameters["@IPAddress"].Value = _IPAddress;
                cmd.Parameters.Add(new SqlParameter("@SessionID", SqlDbType.VarChar, 50));
                cmd.Parameters["@SessionID"].Value = _SessionID;
                cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200));
                cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 200));
                cmd.Parameters["@Remark"].Value = _Remark;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = _StatusID;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                cmd.ExecuteNonQuery();
                // The same command and open connection are reused because @@identity gives the
                // last identity value generated on this connection, so it must be read before the
                // finally block closes it.
                cmd.CommandText = "select @@identity";
                // ExecuteScalar returns the identity as a numeric object that Convert.ToInt32
                // turns into an int; if the new row received key 57, the method returns 57.
                vReturn = Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception)
            {
                // Any exception, such as a date string that cannot be converted, is swallowed
                // here, so 0 is the only failure signal the caller gets.
                vReturn = 0;
            }
            finally
            {
                conn.Close();
            }
            return vReturn;
        }

        /// <summary>
        /// Overwrites every column of the row with key id, CreateDate included, with the current
        /// field values, so fields the caller did not load or set are written as they are.
        /// Exceptions are not caught and reach the caller.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string strSQL = "update Member_Forgot set " +
                                "Phone=@Phone," +
                                "IPAddress=@IPAddress," +
                                "SessionID=@SessionID," +
                                "Description=@Description," +
                                "Remark=@Remark," +
                                "StatusID=@StatusID," +
                                "CreateDate=@CreateDate," +
                                "ModifyDate=@ModifyDate" +
                                " where pk_Forgot=@pk_Forgot";
                SqlCommand cmd = new SqlCommand(strSQL, conn);
                cmd.Parameters.Add(new SqlParameter("@Phone", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Phone"].Value = _Phone;
                cmd.Parameters.Add(new SqlParameter("@IPAddress", SqlDbType.VarChar, 20));
                cmd.Parameters["@IPAddress"].Value = _IPAddress;
                cmd.Parameters.Add(new SqlParameter("@SessionID", SqlDbType.VarChar, 50));
                cmd.Parameters["@SessionID"].Value = _SessionID;
                cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200));
                cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 200));
                cmd.Parameters["@Remark"].Value = _Remark;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = _StatusID;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                cmd.Parameters.Add(new SqlParameter("@pk_Forgot", SqlDbType.Int));
                cmd.Parameters["@pk_Forgot"].Value = id;
                // If no row has this key, nothing changes and no error is raised, because the
                // affected-row count is not checked.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        public void DeleteData(int id)
        {
            // Builds the statement text directly from the int key, for example "delete from
            // Member_Forgot where pk_Forgot=12", and passes it to Sql.SqlQuery instead of opening
            // a connection here.
            Sql.SqlQuery("delete from Member_Forgot where pk_Forgot=" + id);
        }
    }
}
