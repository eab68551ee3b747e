/*
 * Holds the values of one login session and writes them to Member_Online. A caller fills the
 * properties and then calls InsertData, which inserts one row and reads back the identity value
 * generated on the same connection. No method here reads, updates or deletes rows, and nothing
 * checks the values before they are sent.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Member
{
    /// <summary>
    /// One Member_Online row: the session in which a member logged in.
    /// </summary>
    public class Online
    {
        private int _fk_Member;
        private int _TypeID;
        private string _SessionID;
        private string _IPAddress;
        private string _Browser;
        /// <summary>
        /// Kept as a string, yet InsertData sends it as a DateTime parameter, so it must hold text
        /// that converts to a date when the command runs.
        /// </summary>
        private string _LoginTime;
        public int fk_Member
        {
            get { return _fk_Member; }
            set { _fk_Member = value; }
        }
        public int TypeID
        {
            get { return _TypeID; }
            set { _TypeID = value; }
        }
        public string SessionID
        {
            get { return _SessionID; }
            set { _SessionID = value; }
        }
        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }
        public string Browser
        {
            get { return _Browser; }
            set { _Browser = value; }
        }
        public string LoginTime
        {
            get { return _LoginTime; }
            set { _LoginTime = value; }
        }

        //insert row; returns the new id, 0 when the insert fails
        public int InsertData()
        {
            // Any exception from opening the connection, inserting or reading the id lands in the
            // catch below, so the caller gets 0 without knowing which step failed.
            try
            {
                using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
                {
                    conn.Open();
                    SqlCommand cmd = new SqlCommand("insert into Member_Online(fk_Member,TypeID,SessionID,IPAddress,Browser,LoginTime) values (@fk_Member,@TypeID,@SessionID,@IPAddress,@Browser,@LoginTime)", conn);
                    cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
                    cmd.Parameters["@fk_Member"].Value = _fk_Member;
                    cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                    cmd.Parameters["@TypeID"].Value = _TypeID;
                    cmd.Parameters.Add(new SqlParameter("@SessionID", SqlDbType.NVarChar, 50));
                    cmd.Parameters["@SessionID"].Value = _SessionID;
                    cmd.Parameters.Add(new SqlParameter("@IPAddress", SqlDbType.NVarChar, 50));
                    cmd.Parameters["@IPAddress"].Value = _IPAddress;
                    cmd.Parameters.Add(new SqlParameter("@Browser", SqlDbType.NVarChar, 200));
                    cmd.Parameters["@Browser"].Value = _Browser;
                    cmd.Parameters.Add(new SqlParameter("@LoginTime", SqlDbType.DateTime));
                    cmd.Parameters["@LoginTime"].Value = _LoginTime;
                    cmd.ExecuteNonQuery();
                    // The same command and open connection are reused because @@identity is scoped
                    // to the session; the parameters still attached are not referenced by the new
                    // text.
                    cmd.CommandText = "select @@identity";
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch
            {
                return 0;
            }
        }
    }
}
