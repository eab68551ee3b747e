/*
 * Holds one row of Notice_Receiver, which links a notice key to one user and department together
 * with a read flag and a read date. GetData loads a row by pk_Receiver, InsertData adds a row and
 * returns its key or 0, UpdateData rewrites all five data columns for a given key, and DeleteData
 * removes a row by key. Each call opens and closes its own connection. Send creates these rows
 * right after it inserts a notice, using the key returned by List.InsertData.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;

namespace SolneLia.Office.Notice
{
	/// <summary>
	/// üóÑÔ∏è Class c·ªßa b·∫£ng Notice_Receiver
	/// B·∫£ng danh s√°ch ng∆∞·ªùi nh·∫≠n th√¥ng b√°o
	/// </summary>
	public class Receiver
	{
        #region Variable
        /// <summary>
        /// Filled only by GetData. Insert leaves it to the database, and UpdateData takes the key
        /// as an argument.
        /// </summary>
        private int _pk_Receiver;				/// kh√≥a t·ª± tƒÉng
        /// <summary>
        /// When rows come from Send, this holds the pk_Notice returned by List.InsertData.
        /// </summary>
        private int _fk_Notice;				/// kh√≥a ngo·∫°i ƒë·∫øn b·∫£ng th√¥ng b√°o
        private int _fk_User;				/// kh√≥a ngo·∫°i ƒë·∫øn b·∫£ng ng∆∞·ªùi d√πng
        private int _fk_Department;				/// kh√≥a ngo·∫°i ƒë·∫øn b·∫£ng ph√≤ng ban/b·ªô ph·∫≠n
        /// <summary>
        /// IsRead is saved as a bit. ReadDate is text bound to a DateTime parameter, and Send sets
        /// it to the creation time while IsRead stays false.
        /// </summary>
        private bool _IsRead;				/// ƒë√£ ƒë·ªçc th√¥ng b√°o?
        private string _ReadDate;				/// ng√†y ƒë·ªçc
        #endregion

        #region Method
        /// <summary>
        /// kh√≥a t·ª± tƒÉng
        /// </summary>
        public int pk_Receiver
        {
            get { return _pk_Receiver; }
            set { _pk_Receiver=value; }
        }
        /// <summary>
        /// kh√≥a ngo·∫°i ƒë·∫øn b·∫£ng th√¥ng b√°o
        /// </summary>
        public int fk_Notice
        {
            get { return _fk_Notice; }
            set { _fk_Notice=value; }
        }
        /// <summary>
        /// kh√≥a ngo·∫°i ƒë·∫øn b·∫£ng ng∆∞·ªùi d√πng
        /// </summary>
        public int fk_User
        {
            get { return _fk_User; }
            set { _fk_User=value; }
        }
        /// <summary>
        /// kh√≥a ngo·∫°i ƒë·∫øn b·∫£ng ph√≤ng ban/b·ªô ph·∫≠n
        /// </summary>
        public int fk_Department
        {
            get { return _fk_Department; }
            set { _fk_Department=value; }
        }
        /// <summary>
        /// ƒë√£ ƒë·ªçc th√¥ng b√°o?
        /// </summary>
        public bool IsRead
        {
            get { return _IsRead; }
            set { _IsRead=value; }
        }
        /// <summary>
        /// ng√†y ƒë·ªçc
        /// </summary>
        public string ReadDate
        {
            get { return _ReadDate; }
            set { _ReadDate=value; }
        }
		#endregion

        #region Utility Methods
        /// <summary>
        /// Get data from DB
        /// </summary>
        public void GetData(int id)
        {
            // Opens a new connection from Connection.ConnString(), and finally closes it on every
            // path.
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            try	
            {
                cnn.Open();
                string sql="select * from Notice_Receiver where pk_Receiver=@pk_Receiver";
                SqlCommand cmd=new SqlCommand(sql, cnn);
                cmd.Parameters.Add(new SqlParameter("@pk_Receiver",SqlDbType.Int));
                cmd.Parameters["@pk_Receiver"].Value=id;
                SqlDataReader dr=cmd.ExecuteReader();
                // With no matching row the fields are left unchanged, so a fresh instance keeps
                // pk_Receiver at 0.
                if (dr.Read())
                {
                    // A NULL in any int column becomes an empty string, and Convert.ToInt32 throws
                    // a FormatException on it.
                    _pk_Receiver=Convert.ToInt32(dr["pk_Receiver"].ToString());
                    _fk_Notice=Convert.ToInt32(dr["fk_Notice"].ToString());
                    _fk_User=Convert.ToInt32(dr["fk_User"].ToString());
                    _fk_Department=Convert.ToInt32(dr["fk_Department"].ToString());
                    // The bit value's text is "True" or "False", which Convert.ToBoolean parses.
                    _IsRead=Convert.ToBoolean(dr["IsRead"].ToString());
                    // A NULL date becomes an empty string. Otherwise the value is the date's
                    // current-culture text.
                    _ReadDate=dr["ReadDate"].ToString();
                }
           }
            finally
            {
                cnn.Close();
            }
        }
        /// <summary>
        /// Insert data into DB
        /// </summary>
        /// <returns>Inserted record ID</returns>
        public int InsertData()
        {
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            try	
            {
                cnn.Open();

                // pk_Receiver is left out so the database assigns it.
                string sql="insert into Notice_Receiver(fk_Notice,fk_User,fk_Department,IsRead,ReadDate) values (@fk_Notice,@fk_User,@fk_Department,@IsRead,@ReadDate)";
                SqlCommand cmd=new SqlCommand(sql, cnn);
                cmd.Parameters.Add(new SqlParameter("@fk_Notice",SqlDbType.Int));
                cmd.Parameters["@fk_Notice"].Value=_fk_Notice;
                cmd.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value=_fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value=_fk_Department;
                cmd.Parameters.Add(new SqlParameter("@IsRead",SqlDbType.Bit));
                cmd.Parameters["@IsRead"].Value=_IsRead;
                // The text date is converted when the command runs, and a value that cannot be
                // parsed leads to the 0 return below.
                cmd.Parameters.Add(new SqlParameter("@ReadDate",SqlDbType.DateTime));
                cmd.Parameters["@ReadDate"].Value=_ReadDate;
                cmd.ExecuteNonQuery();

                // Runs on the same connection right after the insert, so @@identity refers to this
                // connection's last generated key, converted from numeric to int.
                cmd.CommandText="select @@identity";
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch
            {
                // Any failure returns 0 instead of throwing. Send ignores this result.
                return 0;
            }
            finally
            {
                cnn.Close();
            }
        }
        /// <summary>
        /// Update a record into DB
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            try	
            {
                cnn.Open();
                // All five columns are overwritten for the given key, so fields not loaded first
                // replace the stored values.
                string sql="update Notice_Receiver set fk_Notice=@fk_Notice,fk_User=@fk_User,fk_Department=@fk_Department,IsRead=@IsRead,ReadDate=@ReadDate where pk_Receiver=@pk_Receiver";
                SqlCommand cmd=new SqlCommand(sql, cnn);
                cmd.Parameters.Add(new SqlParameter("@fk_Notice",SqlDbType.Int));
                cmd.Parameters["@fk_Notice"].Value=_fk_Notice;
                cmd.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value=_fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value=_fk_Department;
                cmd.Parameters.Add(new SqlParameter("@IsRead",SqlDbType.Bit));
                cmd.Parameters["@IsRead"].Value=_IsRead;
                cmd.Parameters.Add(new SqlParameter("@ReadDate",SqlDbType.DateTime));
                cmd.Parameters["@ReadDate"].Value=_ReadDate;
                cmd.Parameters.Add(new SqlParameter("@pk_Receiver",SqlDbType.Int));
                cmd.Parameters["@pk_Receiver"].Value=id;
                // There is no catch, so an exception reaches the caller after the connection is
                // closed.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cnn.Close();
            }
        }
        /// <summary>
        /// Delete a record from DB
        /// </summary>
        public void DeleteData(int id)
        {
            // The int id is appended to the statement text, for example "delete from
            // Notice_Receiver where pk_Receiver=7", and run through Sql.SqlQuery.
            Sql.SqlQuery("delete from Notice_Receiver where pk_Receiver="+id);
        }
        #endregion
	}
}
