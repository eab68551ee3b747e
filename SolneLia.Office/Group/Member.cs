/*
 * Mirrors one Group_Member row in private fields with pass-through properties and moves it between
 * those fields and SQL Server. The row is read by pk_Member, written back by the same key,
 * inserted with a returned identity, or deleted by key. Every call opens and closes its own
 * connection, so calls share nothing but the instance's fields. Unlike the read and update, the
 * insert swallows errors and reports them as a 0 key. Each member row carries fk_Group plus
 * contact text: name, company, phone, email, Wechat and a description.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace SolneLia.Office.Group
{
    using String = System.String;
    /// <summary>
    /// Callers fill the properties directly; nothing checks lengths, formats or whether fk_Group is
    /// nonzero before a write.
    /// </summary>
    public class Member
    {
        /// <summary>
        /// Only a successful GetData assigns this field. The insert leaves it alone, so after
        /// InsertData it stays 0 unless the caller stores the returned key.
        /// </summary>
        private Int32 _pk_Member = 0;
        /// <summary>
        /// Both the insert and the update send this value, so changing it before UpdateData writes
        /// the row under a different fk_Group value.
        /// </summary>
        private Int32 _fk_Group = 0;
        private String _FullName;
        private String _CompanyName;
        private String _Phone;
        private String _Email;
        private String _Wechat;
        private String _Description;
        private Int32 _CreateUser = 0;
        /// <summary>
        /// Kept as a string, like ModifyDate. The write methods pass it in a DateTime parameter,
        /// which converts the text at execution time; text that cannot convert fails the command.
        /// </summary>
        private String _CreateDate;
        private Int32 _ModifyUser = 0;
        private String _ModifyDate;

        public Int32 pk_Member
        {
            get { return _pk_Member; }
            set { _pk_Member = value; }
        }

        public Int32 fk_Group
        {
            get { return _fk_Group; }
            set { _fk_Group = value; }
        }

        public String FullName
        {
            get { return _FullName; }
            set { _FullName = value; }
        }

        public String CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }

        public String Phone
        {
            get { return _Phone; }
            set { _Phone = value; }
        }

        public String Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        public String Wechat
        {
            get { return _Wechat; }
            set { _Wechat = value; }
        }

        public String Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public Int32 CreateUser
        {
            get { return _CreateUser; }
            set { _CreateUser = value; }
        }

        public String CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        public Int32 ModifyUser
        {
            get { return _ModifyUser; }
            set { _ModifyUser = value; }
        }

        public String ModifyDate
        {
            get { return _ModifyDate; }
            set { _ModifyDate = value; }
        }

        /// <summary>
        /// Leaves all fields untouched when no Group_Member row has the given pk_Member, because
        /// the assignments run only when Read returns true. Exceptions propagate after the finally
        /// block closes the connection.
        /// </summary>
        public void GetData(Int32 id)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                String sSql = "select * from Group_Member where pk_Member=@pk_Member";
                SqlCommand cmd = new SqlCommand(sSql, conn);
                cmd.Parameters.Add(new SqlParameter("@pk_Member", System.Data.SqlDbType.Int)); cmd.Parameters["@pk_Member"].Value = id;
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    // Each of the four integer columns goes through ToString and Convert.ToInt32,
                    // so a NULL in any of them throws a FormatException on the empty string.
                    _pk_Member = Convert.ToInt32(dr["pk_Member"].ToString());
                    _fk_Group = Convert.ToInt32(dr["fk_Group"].ToString());
                    // Empty strings, not nulls, stand in for NULL text columns, since
                    // DBNull.ToString yields an empty string.
                    _FullName = dr["FullName"].ToString();
                    _CompanyName = dr["CompanyName"].ToString();
                    _Phone = dr["Phone"].ToString();
                    _Email = dr["Email"].ToString();
                    _Wechat = dr["Wechat"].ToString();
                    _Description = dr["Description"].ToString();
                    _CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
                    _CreateDate = dr["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(dr["ModifyUser"].ToString());
                    _ModifyDate = dr["ModifyDate"].ToString();
                }
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the new member's key, or 0 when any step throws, for example a failed open or a
        /// date string that will not convert. Callers should treat 0 as failure.
        /// </summary>
        public Int32 InsertData()
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                String sSql = "insert into Group_Member(fk_Group,FullName,CompanyName,Phone,Email,Wechat,Description,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Group,@FullName,@CompanyName,@Phone,@Email,@Wechat,@Description,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand cmd = new SqlCommand(sSql, conn);
                cmd.Parameters.Add(new SqlParameter("@fk_Group", System.Data.SqlDbType.Int)); cmd.Parameters["@fk_Group"].Value = _fk_Group;
                // Explicit sizes limit what is sent: 50 characters for FullName, Phone and Wechat,
                // 100 for CompanyName and Email, and 200 for Description.
                cmd.Parameters.Add(new SqlParameter("@FullName", System.Data.SqlDbType.NVarChar,50)); cmd.Parameters["@FullName"].Value = _FullName;
                cmd.Parameters.Add(new SqlParameter("@CompanyName", System.Data.SqlDbType.NVarChar,100)); cmd.Parameters["@CompanyName"].Value = _CompanyName;
                cmd.Parameters.Add(new SqlParameter("@Phone", System.Data.SqlDbType.NVarChar,50)); cmd.Parameters["@Phone"].Value = _Phone;
                cmd.Parameters.Add(new SqlParameter("@Email", System.Data.SqlDbType.NVarChar,100)); cmd.Parameters["@Email"].Value = _Email;
                cmd.Parameters.Add(new SqlParameter("@Wechat", System.Data.SqlDbType.NVarChar,50)); cmd.Parameters["@Wechat"].Value = _Wechat;
                cmd.Parameters.Add(new SqlParameter("@Description", System.Data.SqlDbType.NVarChar,200)); cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@CreateUser", System.Data.SqlDbType.Int)); cmd.Parameters["@CreateUser"].Value = _CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime)); cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", System.Data.SqlDbType.Int)); cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime)); cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                cmd.ExecuteNonQuery();
                // Swaps the command text on the same open connection so @@identity returns the key
                // the insert just generated. The connection must still be open here, which is why
                // this runs inside the try.
                cmd.CommandText = "select @@identity";
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch
            {
                return 0;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Replaces every column of the member row named by id, including the create fields, with
        /// this instance's values. Load the row with GetData first to avoid overwriting untouched
        /// columns. No catch is present, so errors reach the caller, and an unknown id changes no
        /// rows.
        /// </summary>
        public void UpdateData(Int32 id)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                String sSql = "update Group_Member set fk_Group=@fk_Group,FullName=@FullName,CompanyName=@CompanyName,Phone=@Phone,Email=@Email,Wechat=@Wechat,Description=@Description,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Member=@pk_Member";
                SqlCommand cmd = new SqlCommand(sSql, conn);
                cmd.Parameters.Add(new SqlParameter("@fk_Group", System.Data.SqlDbType.Int)); cmd.Parameters["@fk_Group"].Value = _fk_Group;
                cmd.Parameters.Add(new SqlParameter("@FullName", System.Data.SqlDbType.NVarChar,50)); cmd.Parameters["@FullName"].Value = _FullName;
                cmd.Parameters.Add(new SqlParameter("@CompanyName", System.Data.SqlDbType.NVarChar,100)); cmd.Parameters["@CompanyName"].Value = _CompanyName;
                cmd.Parameters.Add(new SqlParameter("@Phone", System.Data.SqlDbType.NVarChar,50)); cmd.Parameters["@Phone"].Value = _Phone;
                cmd.Parameters.Add(new SqlParameter("@Email", System.Data.SqlDbType.NVarChar,100)); cmd.Parameters["@Email"].Value = _Email;
                cmd.Parameters.Add(new SqlParameter("@Wechat", System.Data.SqlDbType.NVarChar,50)); cmd.Parameters["@Wechat"].Value = _Wechat;
                cmd.Parameters.Add(new SqlParameter("@Description", System.Data.SqlDbType.NVarChar,200)); cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@CreateUser", System.Data.SqlDbType.Int)); cmd.Parameters["@CreateUser"].Value = _CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime)); cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", System.Data.SqlDbType.Int)); cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime)); cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                // Binds the where clause to the id argument rather than _pk_Member.
                cmd.Parameters.Add(new SqlParameter("@pk_Member", System.Data.SqlDbType.Int)); cmd.Parameters["@pk_Member"].Value = id;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Deletes by concatenating the integer id into the statement text and running it through
        /// Sql.SqlQuery, without a connection of its own.
        /// </summary>
        public void DeleteData(Int32 id)
        {
            Sql.SqlQuery("delete from Group_Member where pk_Member=" + id);
        }
    }
}
