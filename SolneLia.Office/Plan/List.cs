/*
 * Maps one Plan_List row to a mutable object and moves it to and from SQL Server. GetData copies
 * the row with a given key into private fields. InsertData and UpdateData write those fields back
 * as typed parameters, so the object is filled through its properties or GetData before a write.
 * Each method that opens a connection closes it in a finally block. Date columns are carried as
 * strings that SQL Server converts on write, and the user, department and role lists are single
 * text values that this code stores without parsing.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Plan
{
    using String = System.String;
	/// <summary>
	/// One plan record, scoped by fk_User, fk_Department and fk_Company, with a type, a status,
	/// text fields, attachments and a date range.
	/// </summary>
	public class List
	{
		/// <summary>
		/// Set only by GetData. Inserts let the database assign it, and updates use their id
		/// argument instead.
		/// </summary>
		private int _pk_Plan;
		private int _fk_User;
		private int _fk_Department;
		/// <summary>
		/// Stored and returned as plain integers. No value of TypeID or StatusID is given meaning
		/// anywhere in this class.
		/// </summary>
		private int _TypeID;
		private int _StatusID;
		private string _Title;
		private string _Description;
		private string _Note;
		private string _Feedback;
		private string _ImagePath;
		private string _FilePath;
		/// <summary>
		/// The user, department and role lists are each kept as one string of up to 1000 characters
		/// on write. Their inner format is whatever the caller puts in.
		/// </summary>
		private string _UserList;
		private string _DepartmentList;
		private string _RoleList;
		private string _Url;
		/// <summary>
		/// Start and end dates are text. GetData fills them with the DateTime column's ToString()
		/// in the current culture, and writes need text that parses as a DateTime. Nothing here
		/// checks that the end comes after the start.
		/// </summary>
		private string _StartDate;
		private string _EndDate;
		private int _fk_Company;
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;

		public int pk_Plan { get { return _pk_Plan; } set { _pk_Plan = value; } }
		public int fk_User { get { return _fk_User; } set { _fk_User = value; } }
		public int fk_Department { get { return _fk_Department; } set { _fk_Department = value; } }
		public int TypeID { get { return _TypeID; } set { _TypeID = value; } }
		public int StatusID { get { return _StatusID; } set { _StatusID = value; } }
		public string Title { get { return _Title; } set { _Title = value; } }
		public string Description { get { return _Description; } set { _Description = value; } }
		public string Note { get { return _Note; } set { _Note = value; } }
		public string Feedback { get { return _Feedback; } set { _Feedback = value; } }
		public string ImagePath { get { return _ImagePath; } set { _ImagePath = value; } }
		public string FilePath { get { return _FilePath; } set { _FilePath = value; } }
		public string UserList { get { return _UserList; } set { _UserList = value; } }
		public string DepartmentList { get { return _DepartmentList; } set { _DepartmentList = value; } }
		public string RoleList { get { return _RoleList; } set { _RoleList = value; } }
		public string Url { get { return _Url; } set { _Url = value; } }
		public string StartDate { get { return _StartDate; } set { _StartDate = value; } }
		public string EndDate { get { return _EndDate; } set { _EndDate = value; } }
		public int fk_Company { get { return _fk_Company; } set { _fk_Company = value; } }
		public int CreateUser { get { return _CreateUser; } set { _CreateUser = value; } }
		public string CreateDate { get { return _CreateDate; } set { _CreateDate = value; } }
		public int ModifyUser { get { return _ModifyUser; } set { _ModifyUser = value; } }
		public string ModifyDate { get { return _ModifyDate; } set { _ModifyDate = value; } }
		
		//Get
		public void GetData(int id)
		{
			// Loads the row whose pk_Plan equals id into the fields. With no matching row, Read
			// returns false and every field keeps its previous value, so pk_Plan stays 0 on a
			// fresh object.
			SqlConnection sqlConnection = new SqlConnection(Connection.ConnString());
			try
			{
				sqlConnection.Open();
				string str = "select * from Plan_List where pk_Plan=@pk_Plan";
				SqlCommand sqlCommand = new SqlCommand(str, sqlConnection);
				sqlCommand.Parameters.Add(new SqlParameter("@pk_Plan", SqlDbType.Int));
				sqlCommand.Parameters["@pk_Plan"].Value = id;
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if(sqlDataReader.Read())
				{
					// Numeric columns are parsed from text. A NULL in any of them becomes an empty
					// string, and Convert.ToInt32 throws FormatException. That exception leaves
					// the fields read so far updated and the rest unchanged, since this method has
					// no catch.
					_pk_Plan = Convert.ToInt32(sqlDataReader["pk_Plan"].ToString());
					_fk_User = Convert.ToInt32(sqlDataReader["fk_User"].ToString());
					_fk_Department = Convert.ToInt32(sqlDataReader["fk_Department"].ToString());
					_TypeID = Convert.ToInt32(sqlDataReader["TypeID"].ToString());
					_StatusID = Convert.ToInt32(sqlDataReader["StatusID"].ToString());
					_Title = sqlDataReader["Title"].ToString();
					_Description = sqlDataReader["Description"].ToString();
					_Note = sqlDataReader["Note"].ToString();
					_Feedback = sqlDataReader["Feedback"].ToString();
					_ImagePath = sqlDataReader["ImagePath"].ToString();
					_FilePath = sqlDataReader["FilePath"].ToString();
					_UserList = sqlDataReader["UserList"].ToString();
					_DepartmentList = sqlDataReader["DepartmentList"].ToString();
					_RoleList = sqlDataReader["RoleList"].ToString();
					_Url = sqlDataReader["Url"].ToString();
					// Dates come back in the current culture's format. For example, a row date of
					// 5 March at 9:00 reads as "3/5/2024 9:00:00 AM" under en-US, and the same
					// culture is needed when it is written back.
					_StartDate = sqlDataReader["StartDate"].ToString();
					_EndDate = sqlDataReader["EndDate"].ToString();
					_fk_Company = Convert.ToInt32(sqlDataReader["fk_Company"].ToString());
					_CreateUser = Convert.ToInt32(sqlDataReader["CreateUser"].ToString());
					_CreateDate = sqlDataReader["CreateDate"].ToString();
					_ModifyUser = Convert.ToInt32(sqlDataReader["ModifyUser"].ToString());
					_ModifyDate = sqlDataReader["ModifyDate"].ToString();
				}
			}
			finally
			{
				// Runs whether the read succeeded or threw, so the connection is never left open.
				sqlConnection.Close();
			}
		}

		//Insert
		public int InsertData()
		{
			// Inserts the fields as a new Plan_List row and returns its new key, or 0 on any
			// exception. _pk_Plan is not updated, so the caller stores the returned value.
			SqlConnection sqlConnection = new SqlConnection(Connection.ConnString());
			try
			{
				sqlConnection.Open();
				string str = "insert into Plan_List(fk_User,fk_Department,TypeID,StatusID,Title,Description,Note,Feedback,ImagePath,FilePath,UserList,DepartmentList,RoleList,Url,StartDate,EndDate,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@Note,@Feedback,@ImagePath,@FilePath,@UserList,@DepartmentList,@RoleList,@Url,@StartDate,@EndDate,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand sqlCommand = new SqlCommand(str, sqlConnection);
				sqlCommand.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				sqlCommand.Parameters["@fk_User"].Value = _fk_User;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				sqlCommand.Parameters["@fk_Department"].Value = _fk_Department;
				sqlCommand.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				sqlCommand.Parameters["@TypeID"].Value = _TypeID;
				sqlCommand.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				sqlCommand.Parameters["@StatusID"].Value = _StatusID;
				sqlCommand.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				sqlCommand.Parameters["@Title"].Value = _Title;
				// A size of -1 makes this an nvarchar(max) parameter, so Description and Feedback
				// are not held to a fixed length the way the other text fields are.
				sqlCommand.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
				sqlCommand.Parameters["@Description"].Value = _Description;
				sqlCommand.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, 1000));
				sqlCommand.Parameters["@Note"].Value = _Note;
				sqlCommand.Parameters.Add(new SqlParameter("@Feedback", SqlDbType.NVarChar, -1));
				sqlCommand.Parameters["@Feedback"].Value = _Feedback;
				sqlCommand.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
				sqlCommand.Parameters["@ImagePath"].Value = _ImagePath;
				sqlCommand.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
				sqlCommand.Parameters["@FilePath"].Value = _FilePath;
				sqlCommand.Parameters.Add(new SqlParameter("@UserList", SqlDbType.NVarChar, 1000));
				sqlCommand.Parameters["@UserList"].Value = _UserList;
				sqlCommand.Parameters.Add(new SqlParameter("@DepartmentList", SqlDbType.NVarChar, 1000));
				sqlCommand.Parameters["@DepartmentList"].Value = _DepartmentList;
				sqlCommand.Parameters.Add(new SqlParameter("@RoleList", SqlDbType.NVarChar, 1000));
				sqlCommand.Parameters["@RoleList"].Value = _RoleList;
				sqlCommand.Parameters.Add(new SqlParameter("@Url", SqlDbType.NVarChar, 200));
				sqlCommand.Parameters["@Url"].Value = _Url;
				// The date strings are converted only when the command executes. An unparseable
				// value throws there and ends in the catch, which returns 0.
				sqlCommand.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
				sqlCommand.Parameters["@StartDate"].Value = _StartDate;
				sqlCommand.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
				sqlCommand.Parameters["@EndDate"].Value = _EndDate;
				// fk_Company is written like any other field. Nothing here fills it from the user
				// or department.
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
				sqlCommand.Parameters["@fk_Company"].Value = _fk_Company;
				sqlCommand.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				sqlCommand.Parameters["@CreateUser"].Value = _CreateUser;
				sqlCommand.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				sqlCommand.Parameters["@CreateDate"].Value = _CreateDate;
				sqlCommand.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				sqlCommand.Parameters["@ModifyUser"].Value = _ModifyUser;
				sqlCommand.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				sqlCommand.Parameters["@ModifyDate"].Value = _ModifyDate;
				sqlCommand.ExecuteNonQuery();
				// The command is reused on the same open connection to read @@identity, the last
				// identity created in this session. That only works before the finally block
				// closes the connection. If the new row's key is 12, ExecuteScalar returns the
				// decimal 12, which becomes the int 12.
				sqlCommand.CommandText = "select @@identity";
				return Convert.ToInt32(sqlCommand.ExecuteScalar());
			}
			catch
			{
				// Every failure collapses to 0, which callers can tell apart from a real key
				// because identity keys start above 0 by default.
				return 0;
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		//Update
		public void UpdateData(int id)
		{
			// Rewrites every column of the row keyed by id, CreateUser and CreateDate included,
			// from the current fields. A partly filled object therefore writes 0 or null into the
			// columns it left unset, and GetData is the usual first step. Exceptions are not
			// caught and reach the caller. A key with no row updates nothing, and the affected
			// count is ignored.
			SqlConnection sqlConnection = new SqlConnection(Connection.ConnString());
			try
			{
				sqlConnection.Open();
				string str = "update Plan_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,Note=@Note,Feedback=@Feedback,ImagePath=@ImagePath,FilePath=@FilePath,UserList=@UserList,DepartmentList=@DepartmentList,RoleList=@RoleList,Url=@Url,StartDate=@StartDate,EndDate=@EndDate,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Plan=@pk_Plan";
				SqlCommand sqlCommand = new SqlCommand(str, sqlConnection);
				sqlCommand.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				sqlCommand.Parameters["@fk_User"].Value = _fk_User;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				sqlCommand.Parameters["@fk_Department"].Value = _fk_Department;
				sqlCommand.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				sqlCommand.Parameters["@TypeID"].Value = _TypeID;
				sqlCommand.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				sqlCommand.Parameters["@StatusID"].Value = _StatusID;
				sqlCommand.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				sqlCommand.Parameters["@Title"].Value = _Title;
				// Same nvarchar(max) sizing as in InsertData, so a long Description or Feedback is
				// written the same way in both paths.
				sqlCommand.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
				sqlCommand.Parameters["@Description"].Value = _Description;
				sqlCommand.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, 1000));
				sqlCommand.Parameters["@Note"].Value = _Note;
				sqlCommand.Parameters.Add(new SqlParameter("@Feedback", SqlDbType.NVarChar, -1));
				sqlCommand.Parameters["@Feedback"].Value = _Feedback;
				sqlCommand.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
				sqlCommand.Parameters["@ImagePath"].Value = _ImagePath;
				sqlCommand.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
				sqlCommand.Parameters["@FilePath"].Value = _FilePath;
				sqlCommand.Parameters.Add(new SqlParameter("@UserList", SqlDbType.NVarChar, 1000));
				sqlCommand.Parameters["@UserList"].Value = _UserList;
				sqlCommand.Parameters.Add(new SqlParameter("@DepartmentList", SqlDbType.NVarChar, 1000));
				sqlCommand.Parameters["@DepartmentList"].Value = _DepartmentList;
				sqlCommand.Parameters.Add(new SqlParameter("@RoleList", SqlDbType.NVarChar, 1000));
				sqlCommand.Parameters["@RoleList"].Value = _RoleList;
				sqlCommand.Parameters.Add(new SqlParameter("@Url", SqlDbType.NVarChar, 200));
				sqlCommand.Parameters["@Url"].Value = _Url;
				sqlCommand.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
				sqlCommand.Parameters["@StartDate"].Value = _StartDate;
				sqlCommand.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
				sqlCommand.Parameters["@EndDate"].Value = _EndDate;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
				sqlCommand.Parameters["@fk_Company"].Value = _fk_Company;
				sqlCommand.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				sqlCommand.Parameters["@CreateUser"].Value = _CreateUser;
				sqlCommand.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				sqlCommand.Parameters["@CreateDate"].Value = _CreateDate;
				sqlCommand.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				sqlCommand.Parameters["@ModifyUser"].Value = _ModifyUser;
				sqlCommand.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				sqlCommand.Parameters["@ModifyDate"].Value = _ModifyDate;
				// The target row comes from the id argument, not from _pk_Plan, so updating a
				// loaded object means passing its pk_Plan back in.
				sqlCommand.Parameters.Add(new SqlParameter("@pk_Plan", SqlDbType.Int));
				sqlCommand.Parameters["@pk_Plan"].Value = id;
				sqlCommand.ExecuteNonQuery();
			}
			finally
			{
				sqlConnection.Close();
			}
		}
		
		//Delete
		public void DeleteData(int id)
		{
			// Builds the delete text by appending the integer id and passes it to Sql.SqlQuery.
			// This object's fields are not cleared, so it can still be inserted again afterwards.
			Sql.SqlQuery("delete from Plan_List where pk_Plan=" + id);
		}
	}
}
