/*
 * Loads, inserts, updates and deletes one row of the Service_FAQ table through a set of private
 * fields exposed as properties. GetData(id) copies the matching row into the fields, InsertData
 * writes them as a new row and returns the generated key or 0, UpdateData(id) writes all twelve
 * non-key columns over the row with that key, and DeleteData(id) removes it. Each call opens a
 * fresh connection from Connection.ConnString() and closes it in a finally block. Because updates
 * replace every column, the usual order is GetData, property changes, then UpdateData with the
 * same id.
 */
using System;
using System.Web;
using System.Data;

namespace SolneLia.Office.Service
{
	public class FAQ
	{
		/// <summary>
		/// Filled by GetData or the setter. InsertData does not set it, and UpdateData and
		/// DeleteData use their id argument rather than this field.
		/// </summary>
		private int _pk_FAQ;
		private int _fk_User;
		private int _fk_Department;
		private int _TypeID;
		private int _StatusID;
		private string _Title;
		private string _Description;
		private string _Note;
		private string _Tags;
		private int _CreateUser;
		/// <summary>
		/// Kept as a string: filled from the reader's ToString output and handed back to DateTime
		/// parameters, where it must still parse as a date.
		/// </summary>
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
		public int pk_FAQ
		{
			get{ return _pk_FAQ; }
			set{ _pk_FAQ = value; }
		}
		public int fk_User
		{
			get{ return _fk_User; }
			set{ _fk_User = value; }
		}
		public int fk_Department
		{
			get{ return _fk_Department; }
			set{ _fk_Department = value; }
		}
		public int TypeID
		{
			get{ return _TypeID; }
			set{ _TypeID = value; }
		}
		public int StatusID
		{
			get{ return _StatusID; }
			set{ _StatusID = value; }
		}
		public string Title
		{
			get{ return _Title; }
			set{ _Title = value; }
		}
		public string Description
		{
			get{ return _Description; }
			set{ _Description = value; }
		}
		public string Note
		{
			get{ return _Note; }
			set{ _Note = value; }
		}
		public string Tags
		{
			get{ return _Tags; }
			set{ _Tags = value; }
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
		/// Copies the first row whose pk_FAQ equals id into the fields. When no row matches, the
		/// previous field values remain and nothing signals the miss.
		/// </summary>
		public void GetData(int id)
		{
			System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Connection.ConnString());
			try 
			{
				conn.Open();
				string strSql;
				strSql = "select * from Service_FAQ where pk_FAQ=@pk_FAQ";
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, conn);
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@pk_FAQ", System.Data.SqlDbType.Int));
				cmd.Parameters["@pk_FAQ"].Value = id;
				System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader();
				if(dr.Read())
				{
					// Each integer is read as text and parsed. A NULL yields an empty string, so
					// Convert.ToInt32 throws FormatException and the method exits with the fields
					// read so far already replaced.
					_pk_FAQ = Convert.ToInt32(dr["pk_FAQ"].ToString());
					_fk_User = Convert.ToInt32(dr["fk_User"].ToString());
					_fk_Department = Convert.ToInt32(dr["fk_Department"].ToString());
					_TypeID = Convert.ToInt32(dr["TypeID"].ToString());
					_StatusID = Convert.ToInt32(dr["StatusID"].ToString());
					_Title = dr["Title"].ToString();
					_Description = dr["Description"].ToString();
					_Note = dr["Note"].ToString();
					_Tags = dr["Tags"].ToString();
					_CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
					// For a datetime column this text is produced with the current culture's
					// format.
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
		/// Adds the fields as a new row and returns its key. Any exception in the try block,
		/// including a failed open or an unparsable date string, is discarded and reported only as
		/// a return of 0. _pk_FAQ is not changed, so keep the returned value.
		/// </summary>
		public int InsertData()
		{
			System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string strSql;
				// Parameters receive the field values directly, without a DBNull conversion, so
				// null strings are not stored as database NULLs.
				strSql = "insert into Service_FAQ(fk_User,fk_Department,TypeID,StatusID,Title,Description,Note,Tags,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@Note,@Tags,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, conn);
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_User", System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_User"].Value = _fk_User;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_Department", System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_Department"].Value = _fk_Department;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TypeID", System.Data.SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@StatusID", System.Data.SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 100));
				cmd.Parameters["@Title"].Value = _Title;
				// Size -1 declares nvarchar(max), so Description and Note are sent without
				// truncation, unlike Title, which is cut at 100 characters.
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NVarChar, -1));
				cmd.Parameters["@Description"].Value = _Description;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Note", System.Data.SqlDbType.NVarChar, -1));
				cmd.Parameters["@Note"].Value = _Note;
				// Tags longer than 50 characters are cut to the first 50 before sending.
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Tags", System.Data.SqlDbType.NVarChar, 50));
				cmd.Parameters["@Tags"].Value = _Tags;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				// The DateTime parameter receives a string; it is converted when the command
				// executes, and a failure there ends in the catch.
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
				cmd.ExecuteNonQuery();
				// The command is reused while the connection is still open; @@identity is per
				// session and would not refer to this insert on another connection.
				cmd.CommandText = "select @@identity";
				// The decimal from @@identity is narrowed to int. A DBNull result throws and falls
				// into the catch, giving 0.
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
		/// Replaces all twelve non-key columns of the row keyed by id with the current field
		/// values. Exceptions propagate to the caller after the connection closes, and a key that
		/// matches no row changes nothing without an error.
		/// </summary>
		public void UpdateData(int id)
		{
			System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string strSql;
				strSql = "update Service_FAQ set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,Note=@Note,Tags=@Tags,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_FAQ=@pk_FAQ";
				System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSql, conn);
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_User", System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_User"].Value = _fk_User;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@fk_Department", System.Data.SqlDbType.Int));
				cmd.Parameters["@fk_Department"].Value = _fk_Department;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TypeID", System.Data.SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@StatusID", System.Data.SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 100));
				cmd.Parameters["@Title"].Value = _Title;
				// Same unlimited nvarchar(max) sizing as in InsertData, so long Description and
				// Note text is kept whole.
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NVarChar, -1));
				cmd.Parameters["@Description"].Value = _Description;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Note", System.Data.SqlDbType.NVarChar, -1));
				cmd.Parameters["@Note"].Value = _Note;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Tags", System.Data.SqlDbType.NVarChar, 50));
				cmd.Parameters["@Tags"].Value = _Tags;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
				// The key comes from the argument, so an object loaded from one row can be written
				// over another.
				cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@pk_FAQ", System.Data.SqlDbType.Int));
				cmd.Parameters["@pk_FAQ"].Value = id;
				// The affected-row count is not checked, so a missing row goes unnoticed.
				cmd.ExecuteNonQuery();
			} 
			finally 
			{
				conn.Close();
			}
		}
		/// <summary>
		/// Concatenates the integer into the statement, so id 5 produces "delete from Service_FAQ
		/// where pk_FAQ=5", and sends it through Sql.SqlQuery.
		/// </summary>
		public void DeleteData(int id)
		{
			Sql.SqlQuery("delete from Service_FAQ where pk_FAQ="+id);
		}
	}
}
