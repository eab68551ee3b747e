/*
 * Maps one row of the Project_Member table onto an object that has a field and property for each
 * column: project, user and department keys, a leader flag, and create/modify audit values.
 * GetData loads a row by pk_Member, InsertData adds the current values as a new row and returns
 * its identity, UpdateData rewrites a row by id, and DeleteData removes one. Each method opens its
 * own connection and closes it in a finally block, and the fields are the only state the methods
 * share.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.Services;
using System.Web;
using SolneLia.Api;

namespace SolneLia.Office.Project
{
	public class Member
	{						
		private int _pk_Member;
		private int _fk_Project;
		private int _fk_User;
		private int _fk_Department;
		/// <summary>
		/// Stored in the table as a SQL bit, sent as 1 for true and 0 for false.
		/// </summary>
		private bool _IsLeader;
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
				
		public int pk_Member
		{
			set{ _pk_Member=value;}
			get{return _pk_Member;}
		}
		public int fk_Project
		{
			set{ _fk_Project=value;}
			get{return _fk_Project;}
		}
		public int fk_User
		{
			set{ _fk_User=value;}
			get{return _fk_User;}
		}
		public int fk_Department
		{
			set{ _fk_Department=value;}
			get{return _fk_Department;}
		}
		public bool IsLeader
		{
			set{ _IsLeader=value;}
			get{return _IsLeader;}
		}
		public int CreateUser
		{
			set{ _CreateUser=value;}
			get{return _CreateUser;}
		}
		public string CreateDate
		{
			set{ _CreateDate=value;}
			get{return _CreateDate;}
		}
		public int ModifyUser
		{
			set{ _ModifyUser=value;}
			get{return _ModifyUser;}
		}
		public string ModifyDate
		{
			set{ _ModifyDate=value;}
			get{return _ModifyDate;}
		}
				

		/// <summary>
		/// Fills the fields from the row whose pk_Member equals id. If no row matches, the fields
		/// are left unchanged and nothing signals the miss. A NULL in an int column gives an empty
		/// string that Convert.ToInt32 cannot parse, so the exception reaches the caller.
		/// </summary>
		public void GetData(int id)
        {
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            try
            {
                cnn.Open();
                string sql = "select * from Project_Member where pk_Member=@pk_Member";
                SqlCommand com = new SqlCommand(sql, cnn);
                com.Parameters.Add(new SqlParameter("@pk_Member", SqlDbType.Int));
                com.Parameters["@pk_Member"].Value = id;
                SqlDataReader dt = com.ExecuteReader();
                if (dt.Read())
                {
                    _pk_Member = Convert.ToInt32(dt["pk_Member"].ToString());
                    _fk_Project = Convert.ToInt32(dt["fk_Project"].ToString());
                    _fk_User = Convert.ToInt32(dt["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(dt["fk_Department"].ToString());
                    // A bit column reads as a bool whose ToString is "True" or "False", and
                    // Convert.ToBoolean parses that back. A NULL yields an empty string, which
                    // throws a FormatException instead.
                    _IsLeader = Convert.ToBoolean(dt["IsLeader"].ToString());
                    _CreateUser = Convert.ToInt32(dt["CreateUser"].ToString());
                    // Dates are kept as text in the current culture's format and are parsed back
                    // into DateTime parameters on save.
                    _CreateDate = dt["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(dt["ModifyUser"].ToString());
                    _ModifyDate = dt["ModifyDate"].ToString();
                }

            }
            finally
            {
                cnn.Close();
            }
		}

		/// <summary>
		/// Inserts the current fields and returns the new row's identity, or 0 if anything throws,
		/// including a date string that does not parse. The pk_Member field is neither written nor
		/// updated with the new key.
		/// </summary>
		public int InsertData()
        {
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            try
            {
                cnn.Open();
                string sql = "insert into Project_Member(fk_Project,fk_User,fk_Department,IsLeader,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Project,@fk_User,@fk_Department,@IsLeader,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand com = new SqlCommand(sql, cnn);
                com.Parameters.Add(new SqlParameter("@fk_Project", SqlDbType.Int));
                com.Parameters["@fk_Project"].Value = _fk_Project;
                com.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                com.Parameters["@fk_User"].Value = _fk_User;
                com.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                com.Parameters["@fk_Department"].Value = _fk_Department;
                com.Parameters.Add(new SqlParameter("@IsLeader", SqlDbType.Bit));
                com.Parameters["@IsLeader"].Value = _IsLeader;
                com.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                com.Parameters["@CreateUser"].Value = _CreateUser;
                com.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                com.Parameters["@CreateDate"].Value = _CreateDate;
                com.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                com.Parameters["@ModifyUser"].Value = _ModifyUser;
                com.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                com.Parameters["@ModifyDate"].Value = _ModifyDate;
                com.ExecuteNonQuery();
                // The command is reused on the same open connection so that @@identity returns the
                // identity this session just generated, which is then converted from decimal to
                // int.
                com.CommandText = "select @@identity";
                return Convert.ToInt32(com.ExecuteScalar());
            }
            catch
            {
                // Every failure is swallowed and reported only as 0, and the connection is still
                // closed in the finally block.
                return 0;
            }
            finally
            {
                cnn.Close();
            }
        }


		/// <summary>
		/// Rewrites every column of the row whose pk_Member equals id, including the create fields,
		/// so load the object with GetData first to keep them. Exceptions are not caught here, and
		/// an id matching no row changes nothing without any error.
		/// </summary>
		public void UpdateData(int id)
        {
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            try
            {
                cnn.Open();
                string sql = "update Project_Member set fk_Project=@fk_Project,fk_User=@fk_User,fk_Department=@fk_Department,IsLeader=@IsLeader,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Member=@pk_Member";
                SqlCommand com = new SqlCommand(sql, cnn);
                com.Parameters.Add(new SqlParameter("@fk_Project", SqlDbType.Int));
                com.Parameters["@fk_Project"].Value = _fk_Project;
                com.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                com.Parameters["@fk_User"].Value = _fk_User;
                com.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                com.Parameters["@fk_Department"].Value = _fk_Department;
                com.Parameters.Add(new SqlParameter("@IsLeader", SqlDbType.Bit));
                com.Parameters["@IsLeader"].Value = _IsLeader;
                com.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                com.Parameters["@CreateUser"].Value = _CreateUser;
                com.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                com.Parameters["@CreateDate"].Value = _CreateDate;
                com.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                com.Parameters["@ModifyUser"].Value = _ModifyUser;
                com.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                com.Parameters["@ModifyDate"].Value = _ModifyDate;
                // The key comes from the id argument, not from _pk_Member.
                com.Parameters.Add(new SqlParameter("@pk_Member", SqlDbType.Int));
                com.Parameters["@pk_Member"].Value = id;
                com.ExecuteNonQuery();
            }
            finally
            {
                cnn.Close();
            }
		}


		/// <summary>
		/// Appends the integer id directly to the delete statement and hands the text to
		/// Sql.SqlQuery, without binding a parameter.
		/// </summary>
		public void DeleteData(int id)
		{
			Sql.SqlQuery("delete from Project_Member where pk_Member=" + id);
		}
	}
}
