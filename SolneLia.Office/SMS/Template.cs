/*
 * Keeps one SMS_Template row in memory. GetData(id) loads the row into the fields. InsertData adds
 * the current fields as a new row and returns its identity, or 0 on any exception. UpdateData(id)
 * overwrites the eight non-key columns of the row with that key, and DeleteData(id) removes it.
 * Every method opens and closes its own connection, so only the field values carry from one call
 * to the next, and a row should be loaded with GetData before its properties are changed and
 * saved.
 */
using System;
using System.Web;
using System.Data;

namespace SolneLia.Office.SMS
{
	public class Template
	{
		/// <summary>
		/// Set by GetData or the setter; the write methods do not use it, since InsertData returns
		/// the new key and UpdateData and DeleteData take one as an argument.
		/// </summary>
		private int _pk_Template;
		private string _TemplateName;
		private string _Title;
		private string _Body;
		private string _Description;
		private int _CreateUser;
		/// <summary>
		/// Date held as text; see GetData for how it is read and the write methods for how it is
		/// sent back as a DateTime parameter.
		/// </summary>
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
		public int pk_Template
		{
			get{ return _pk_Template; }
			set{ _pk_Template = value; }
		}
		public string TemplateName
		{
			get{ return _TemplateName; }
			set{ _TemplateName = value; }
		}
		public string Title
		{
			get{ return _Title; }
			set{ _Title = value; }
		}
		public string Body
		{
			get{ return _Body; }
			set{ _Body = value; }
		}
		public string Description
		{
			get{ return _Description; }
			set{ _Description = value; }
		}
		public int CreateUser
		{
			get{ return _CreateUser; }
			set{ _CreateUser = value; }
		}
		public string CreateDate
		{
			get{ return _CreateDate; }
			set{ _CreateDate = value; }
		}
		public int ModifyUser
		{
			get{ return _ModifyUser; }
			set{ _ModifyUser = value; }
		}
		public string ModifyDate
		{
			get{ return _ModifyDate; }
			set{ _ModifyDate = value; }
		}
		/// <summary>
		/// Reads the first row whose pk_Template equals id. With no match the fields are left as
		/// they were and no exception is raised.
		/// </summary>
		public void GetData(int id)
		{
			System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Connection.ConnString());
			try 
			{
				conn.Open();
				string strSql;
				strSql = "select * from SMS_Template where pk_Template=@pk_Template";
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, conn);
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@pk_Template", System.Data.SqlDbType.Int));
				cmd.Parameters["@pk_Template"].Value = id;
				System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
				if(dr.Read())
				{
					// ToString followed by Convert.ToInt32 turns a NULL into an empty string and
					// then into a FormatException, which propagates once the finally block has
					// closed the connection.
					_pk_Template = Convert.ToInt32(dr["pk_Template"].ToString());
					_TemplateName = dr["TemplateName"].ToString();
					_Title = dr["Title"].ToString();
					_Body = dr["Body"].ToString();
					_Description = dr["Description"].ToString();
					_CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
					// A date column becomes culture-formatted text here, and UpdateData later
					// sends that same text back to a DateTime parameter.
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
		/// Returns the identity of the inserted row, or 0 if opening, inserting or reading the
		/// identity throws; the exception is swallowed, so a 0 result gives no cause.
		/// </summary>
		public int InsertData()
		{
			System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string strSql;
				strSql = "insert into SMS_Template(TemplateName,Title,Body,Description,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@TemplateName,@Title,@Body,@Description,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, conn);
				// Strings longer than the declared sizes are cut before sending: TemplateName and
				// Title to 100 characters, Body to 1000, Description to 500.
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TemplateName", System.Data.SqlDbType.NVarChar, 100));
				cmd.Parameters["@TemplateName"].Value = _TemplateName;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 100));
				cmd.Parameters["@Title"].Value = _Title;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Body", System.Data.SqlDbType.NVarChar, 1000));
				cmd.Parameters["@Body"].Value = _Body;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NVarChar, 500));
				cmd.Parameters["@Description"].Value = _Description;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				// A date string that cannot be converted makes the insert throw, and the method
				// then returns 0.
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
				cmd.ExecuteNonQuery();
				// Runs on the same open connection as the insert so that the session-scoped
				// @@identity reflects this insert.
				cmd.CommandText = "select @@identity";
				return Convert.ToInt32(cmd.ExecuteScalar());
			} 
			catch
			{
				// Any failure becomes 0.
				return 0;
			}
			finally
			{
				conn.Close();
			}
		}
		/// <summary>
		/// Overwrites every non-key column of the row with key id, including CreateUser and
		/// CreateDate, from the current fields. Exceptions are not caught here, and a key with no
		/// row is silently a no-op.
		/// </summary>
		public void UpdateData(int id)
		{
			System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string strSql;
				strSql = "update SMS_Template set TemplateName=@TemplateName,Title=@Title,Body=@Body,Description=@Description,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Template=@pk_Template";
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, conn);
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TemplateName", System.Data.SqlDbType.NVarChar, 100));
				cmd.Parameters["@TemplateName"].Value = _TemplateName;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 100));
				cmd.Parameters["@Title"].Value = _Title;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Body", System.Data.SqlDbType.NVarChar, 1000));
				cmd.Parameters["@Body"].Value = _Body;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NVarChar, 500));
				cmd.Parameters["@Description"].Value = _Description;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
				// The row is chosen by the argument, which need not equal _pk_Template.
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@pk_Template", System.Data.SqlDbType.Int));
				cmd.Parameters["@pk_Template"].Value = id;
				cmd.ExecuteNonQuery();
			} 
			finally 
			{
				conn.Close();
			}
		}
		/// <summary>
		/// The integer is appended to the statement text, so id 7 gives "delete from SMS_Template
		/// where pk_Template=7", and the result is passed to Sql.SqlQuery.
		/// </summary>
		public void DeleteData(int id)
		{
			Sql.SqlQuery("delete from SMS_Template where pk_Template="+id);
		}
	}
}
