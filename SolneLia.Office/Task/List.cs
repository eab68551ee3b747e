/*
 * Maps one row of the Task_List table onto a mutable object, with each private field mirroring one
 * column and each public property reading and writing its field. GetData fills the fields from the
 * row whose pk_Task equals the given id. InsertData writes every field except the key as a new row
 * and returns the generated identity. UpdateData overwrites every non-key column of an existing
 * row from the fields, and DeleteData removes a row by key. Each data method opens its own
 * connection from Connection.ConnString, so no connection is held between calls, and date values
 * travel as strings in both directions.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Task
{
    using String = System.String;
	/// <summary>
	/// Summary description for List.
	/// </summary>
	public class List
	{
		#region Property
		/// <summary>
		/// Key of the loaded row, set only by GetData; InsertData and UpdateData never read it,
		/// taking the key from the database or from their id argument instead.
		/// </summary>
		private int _pk_Task;
		private int _fk_User;
		private int _fk_Department;
		private int _TypeID;
		private int _StatusID;
		private string _Title;
		private string _Description;
		private string _Note;
		private string _Feedback;
		private string _ImagePath;
		private string _FilePath;
		/// <summary>
		/// Sent as NVarChar of length 1000, the same size used for DepartmentList, RoleList and
		/// Note.
		/// </summary>
		private string _UserList;
		private string _DepartmentList;
		private string _RoleList;
		private string _Url;
		/// <summary>
		/// Date fields here and below are strings: GetData stores the DateTime column's ToString
		/// text, and the writers hand the string unchanged to a DateTime-typed parameter.
		/// </summary>
		private string _StartDate;
		private string _EndDate;
		/// <summary>
		/// Boolean fields are sent and read as bit columns.
		/// </summary>
		private bool _IsComplete;
		private string _CompleteDate;
		private bool _IsCancel;
		private string _CancelDate;
		private bool _IsTop;
		private int _fk_Company;
		/// <summary>
		/// Written by UpdateData as well as InsertData, so an update rewrites the creation user and
		/// date with whatever this object currently holds.
		/// </summary>
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;

		/// <summary>
		/// The accessors below add no checks; values reach the database only through InsertData or
		/// UpdateData.
		/// </summary>
		public int pk_Task
		{
			get
			{
				return _pk_Task;
			}
			set
			{
				_pk_Task = value;
			}
		}
		public int fk_User
		{
			get
			{
				return _fk_User;
			}
			set
			{
				_fk_User = value;
			}
		}
		public int fk_Department
		{
			get
			{
				return _fk_Department;
			}
			set
			{
				_fk_Department = value;
			}
		}
		public int TypeID
		{
			get
			{
				return _TypeID;
			}
			set
			{
				_TypeID = value;
			}
		}
		public int StatusID
		{
			get
			{
				return _StatusID;
			}
			set
			{
				_StatusID = value;
			}
		}
		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				_Title = value;
			}
		}
		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
			}
		}
		public string Note
		{
			get
			{
				return _Note;
			}
			set
			{
				_Note = value;
			}
		}
		public string Feedback
		{
			get
			{
				return _Feedback;
			}
			set
			{
				_Feedback = value;
			}
		}
		public string ImagePath
		{
			get
			{
				return _ImagePath;
			}
			set
			{
				_ImagePath = value;
			}
		}
		public string FilePath
		{
			get
			{
				return _FilePath;
			}
			set
			{
				_FilePath = value;
			}
		}
		public string UserList
		{
			get
			{
				return _UserList;
			}
			set
			{
				_UserList = value;
			}
		}
		public string DepartmentList
		{
			get
			{
				return _DepartmentList;
			}
			set
			{
				_DepartmentList = value;
			}
		}
		public string RoleList
		{
			get
			{
				return _RoleList;
			}
			set
			{
				_RoleList = value;
			}
		}
		public string Url
		{
			get
			{
				return _Url;
			}
			set
			{
				_Url = value;
			}
		}
		public string StartDate
		{
			get
			{
				return _StartDate;
			}
			set
			{
				_StartDate = value;
			}
		}
		public string EndDate
		{
			get
			{
				return _EndDate;
			}
			set
			{
				_EndDate = value;
			}
		}
		public bool IsComplete
		{
			get
			{
				return _IsComplete;
			}
			set
			{
				_IsComplete = value;
			}
		}
		public string CompleteDate
		{
			get
			{
				return _CompleteDate;
			}
			set
			{
				_CompleteDate = value;
			}
		}
		public bool IsCancel
		{
			get
			{
				return _IsCancel;
			}
			set
			{
				_IsCancel = value;
			}
		}
		public string CancelDate
		{
			get
			{
				return _CancelDate;
			}
			set
			{
				_CancelDate = value;
			}
		}
		public bool IsTop
		{
			get
			{
				return _IsTop;
			}
			set
			{
				_IsTop = value;
			}
		}
		public int fk_Company
		{
			get
			{
				return _fk_Company;
			}
			set
			{
				_fk_Company = value;
			}
		}
		public int CreateUser
		{
			get
			{
				return _CreateUser;
			}
			set
			{
				_CreateUser = value;
			}
		}
		public string CreateDate
		{
			get
			{
				return _CreateDate;
			}
			set
			{
				_CreateDate = value;
			}
		}
		public int ModifyUser
		{
			get
			{
				return _ModifyUser;
			}
			set
			{
				_ModifyUser = value;
			}
		}
		public string ModifyDate
		{
			get
			{
				return _ModifyDate;
			}
			set
			{
				_ModifyDate = value;
			}
		}
		#endregion

		/// <summary>
		/// Loads the row whose pk_Task equals id into the fields. If no row matches, Read returns
		/// false and every field keeps its previous value, so on a fresh object a pk_Task still at
		/// 0 signals a miss. No catch is present, so errors reach the caller after the connection
		/// is closed.
		/// </summary>
		public void GetData(int id)
		{
			SqlConnection cn = new SqlConnection(Connection.ConnString());

			try
			{
				cn.Open();
				string sql = "select * from Task_List where pk_Task=@pk_Task";
				SqlCommand cm = new SqlCommand(sql,cn);
				cm.Parameters.Add(new SqlParameter("@pk_Task", SqlDbType.Int));
				cm.Parameters["@pk_Task"].Value = id;

				SqlDataReader result =  cm.ExecuteReader();

				// Only the first row returned is copied.
				if(result.Read())
				{
					// Numeric columns go through their text, e.g. an int 42 becomes "42" and then
					// 42 again; a NULL column yields an empty string, which Convert.ToInt32 and
					// Convert.ToBoolean reject with a FormatException.
					_pk_Task = Convert.ToInt32(result["pk_Task"].ToString());
					_fk_User = Convert.ToInt32(result["fk_User"].ToString());
					_fk_Department = Convert.ToInt32(result["fk_Department"].ToString());
					_TypeID = Convert.ToInt32(result["TypeID"].ToString());
					_StatusID = Convert.ToInt32(result["StatusID"].ToString());
					_Title = result["Title"].ToString();
					_Description = result["Description"].ToString();
					_Note = result["Note"].ToString();
					_Feedback = result["Feedback"].ToString();
					_ImagePath = result["ImagePath"].ToString();
					_FilePath = result["FilePath"].ToString();
					_UserList = result["UserList"].ToString();
					_DepartmentList = result["DepartmentList"].ToString();
					_RoleList = result["RoleList"].ToString();
					_Url = result["Url"].ToString();
					// DateTime columns come back as ToString text formatted by the current
					// culture, and a NULL date becomes an empty string without error.
					_StartDate = result["StartDate"].ToString();
					_EndDate = result["EndDate"].ToString();
					// A bit column's text is "True" or "False", which Convert.ToBoolean parses
					// back, so a stored 1 gives "True" and then true.
					_IsComplete = Convert.ToBoolean(result["IsComplete"].ToString());
					_CompleteDate = result["CompleteDate"].ToString();
					_IsCancel = Convert.ToBoolean(result["IsCancel"].ToString());
					_CancelDate = result["CancelDate"].ToString();
					_IsTop = Convert.ToBoolean(result["IsTop"].ToString());
					_fk_Company = Convert.ToInt32(result["fk_Company"].ToString());
					_CreateUser = Convert.ToInt32(result["CreateUser"].ToString());
					_CreateDate = result["CreateDate"].ToString();
					_ModifyUser = Convert.ToInt32(result["ModifyUser"].ToString());
					_ModifyDate = result["ModifyDate"].ToString();
				}
			}
			finally
			{
				// Runs whether the read succeeded or threw, so the connection is released in both
				// cases.
				cn.Close();
			}
		}

		/// <summary>
		/// Inserts the current field values as a new Task_List row and returns the key the database
		/// generated. pk_Task is neither sent nor updated, so the caller must keep the returned
		/// value to work with the new row. Any exception, from opening the connection to reading
		/// the key, is caught and turns into a return of 0.
		/// </summary>
		public int InsertData()
		{
			SqlConnection cn = new SqlConnection(Connection.ConnString());

			try
			{
				cn.Open();
				// Lists 26 columns, every field except pk_Task; each column, its @ name in the
				// values list, and the parameter added below must stay paired.
				string sql = "insert into Task_List(fk_User,fk_Department,TypeID,StatusID,Title,Description,Note,Feedback,ImagePath,FilePath,UserList,DepartmentList,RoleList,Url,StartDate,EndDate,IsComplete,CompleteDate,IsCancel,CancelDate,IsTop,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@Note,@Feedback,@ImagePath,@FilePath,@UserList,@DepartmentList,@RoleList,@Url,@StartDate,@EndDate,@IsComplete,@CompleteDate,@IsCancel,@CancelDate,@IsTop,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand cm = new SqlCommand(sql,cn);
				cm.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				cm.Parameters["@fk_User"].Value = _fk_User;
				cm.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				cm.Parameters["@fk_Department"].Value = _fk_Department;
				cm.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cm.Parameters["@TypeID"].Value = _TypeID;
				cm.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cm.Parameters["@StatusID"].Value = _StatusID;
				// String parameters carry a fixed size, 100 here and 1000 or 200 below, while -1
				// marks an NVarChar(max) value with no length cap.
				cm.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				cm.Parameters["@Title"].Value = _Title;
				cm.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
				cm.Parameters["@Description"].Value = _Description;
				cm.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, 1000));
				cm.Parameters["@Note"].Value = _Note;
				cm.Parameters.Add(new SqlParameter("@Feedback", SqlDbType.NVarChar, -1));
				cm.Parameters["@Feedback"].Value = _Feedback;
				cm.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
				cm.Parameters["@ImagePath"].Value = _ImagePath;
				cm.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
				cm.Parameters["@FilePath"].Value = _FilePath;
				cm.Parameters.Add(new SqlParameter("@UserList", SqlDbType.NVarChar, 1000));
				cm.Parameters["@UserList"].Value = _UserList;
				cm.Parameters.Add(new SqlParameter("@DepartmentList", SqlDbType.NVarChar, 1000));
				cm.Parameters["@DepartmentList"].Value = _DepartmentList;
				cm.Parameters.Add(new SqlParameter("@RoleList", SqlDbType.NVarChar, 1000));
				cm.Parameters["@RoleList"].Value = _RoleList;
				cm.Parameters.Add(new SqlParameter("@Url", SqlDbType.NVarChar, 200));
				cm.Parameters["@Url"].Value = _Url;
				// The string field is assigned to a DateTime-typed parameter and converted when
				// the command runs, so text that cannot be read as a date makes the insert fail
				// and the method return 0.
				cm.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
				cm.Parameters["@StartDate"].Value = _StartDate;
				cm.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
				cm.Parameters["@EndDate"].Value = _EndDate;
				cm.Parameters.Add(new SqlParameter("@IsComplete", SqlDbType.Bit));
				cm.Parameters["@IsComplete"].Value = _IsComplete;
				cm.Parameters.Add(new SqlParameter("@CompleteDate", SqlDbType.DateTime));
				cm.Parameters["@CompleteDate"].Value = _CompleteDate;
				cm.Parameters.Add(new SqlParameter("@IsCancel", SqlDbType.Bit));
				cm.Parameters["@IsCancel"].Value = _IsCancel;
				cm.Parameters.Add(new SqlParameter("@CancelDate", SqlDbType.DateTime));
				cm.Parameters["@CancelDate"].Value = _CancelDate;
				cm.Parameters.Add(new SqlParameter("@IsTop", SqlDbType.Bit));
				cm.Parameters["@IsTop"].Value = _IsTop;
				cm.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
				cm.Parameters["@fk_Company"].Value = _fk_Company;
				cm.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cm.Parameters["@CreateUser"].Value = _CreateUser;
				cm.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cm.Parameters["@CreateDate"].Value = _CreateDate;
				cm.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cm.Parameters["@ModifyUser"].Value = _ModifyUser;
				cm.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cm.Parameters["@ModifyDate"].Value = _ModifyDate;

				// Runs the insert before the same command is switched to the identity query, which
				// keeps both statements on one open connection and session.
				cm.ExecuteNonQuery();

				// LASTID
				cm.CommandText = "select @@identity";
				// @@identity gives the last identity value generated in this session.
				// ExecuteScalar returns it as a decimal, which Convert.ToInt32 narrows, e.g. 57 to
				// 57, and the parameters still attached are ignored by this text.
				return Convert.ToInt32(cm.ExecuteScalar());
			}
			catch
			{
				// Every failure maps to 0, so callers must treat 0 as no row inserted.
				return 0;
			}
			finally
			{
				// Also runs after the return value has been computed, closing the connection on
				// success and on failure.
				cn.Close();
			}
		}
		/// <summary>
		/// Overwrites every column except pk_Task in the row whose key equals id, including
		/// CreateUser and CreateDate. To change one value, load the row with GetData first; numbers
		/// and flags that were never set are written as 0 and false. The id argument, not the
		/// pk_Task property, selects the row.
		/// </summary>
		public void UpdateData(int id)
		{
			SqlConnection cn = new SqlConnection(Connection.ConnString());

			try
			{
				cn.Open();
				// Uses the same 26 columns and parameter definitions as InsertData, plus @pk_Task
				// in the where clause, so a change to one column list must be repeated in the
				// other.
				string sql = "update Task_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,Note=@Note,Feedback=@Feedback,ImagePath=@ImagePath,FilePath=@FilePath,UserList=@UserList,DepartmentList=@DepartmentList,RoleList=@RoleList,Url=@Url,StartDate=@StartDate,EndDate=@EndDate,IsComplete=@IsComplete,CompleteDate=@CompleteDate,IsCancel=@IsCancel,CancelDate=@CancelDate,IsTop=@IsTop,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Task=@pk_Task";
				SqlCommand cm = new SqlCommand(sql,cn);
				cm.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				cm.Parameters["@fk_User"].Value = _fk_User;
				cm.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				cm.Parameters["@fk_Department"].Value = _fk_Department;
				cm.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cm.Parameters["@TypeID"].Value = _TypeID;
				cm.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cm.Parameters["@StatusID"].Value = _StatusID;
				cm.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				cm.Parameters["@Title"].Value = _Title;
				cm.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
				cm.Parameters["@Description"].Value = _Description;
				cm.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, 1000));
				cm.Parameters["@Note"].Value = _Note;
				cm.Parameters.Add(new SqlParameter("@Feedback", SqlDbType.NVarChar, -1));
				cm.Parameters["@Feedback"].Value = _Feedback;
				cm.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
				cm.Parameters["@ImagePath"].Value = _ImagePath;
				cm.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
				cm.Parameters["@FilePath"].Value = _FilePath;
				cm.Parameters.Add(new SqlParameter("@UserList", SqlDbType.NVarChar, 1000));
				cm.Parameters["@UserList"].Value = _UserList;
				cm.Parameters.Add(new SqlParameter("@DepartmentList", SqlDbType.NVarChar, 1000));
				cm.Parameters["@DepartmentList"].Value = _DepartmentList;
				cm.Parameters.Add(new SqlParameter("@RoleList", SqlDbType.NVarChar, 1000));
				cm.Parameters["@RoleList"].Value = _RoleList;
				cm.Parameters.Add(new SqlParameter("@Url", SqlDbType.NVarChar, 200));
				cm.Parameters["@Url"].Value = _Url;
				cm.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
				cm.Parameters["@StartDate"].Value = _StartDate;
				cm.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
				cm.Parameters["@EndDate"].Value = _EndDate;
				cm.Parameters.Add(new SqlParameter("@IsComplete", SqlDbType.Bit));
				cm.Parameters["@IsComplete"].Value = _IsComplete;
				cm.Parameters.Add(new SqlParameter("@CompleteDate", SqlDbType.DateTime));
				cm.Parameters["@CompleteDate"].Value = _CompleteDate;
				cm.Parameters.Add(new SqlParameter("@IsCancel", SqlDbType.Bit));
				cm.Parameters["@IsCancel"].Value = _IsCancel;
				cm.Parameters.Add(new SqlParameter("@CancelDate", SqlDbType.DateTime));
				cm.Parameters["@CancelDate"].Value = _CancelDate;
				cm.Parameters.Add(new SqlParameter("@IsTop", SqlDbType.Bit));
				cm.Parameters["@IsTop"].Value = _IsTop;
				cm.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
				cm.Parameters["@fk_Company"].Value = _fk_Company;
				cm.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cm.Parameters["@CreateUser"].Value = _CreateUser;
				cm.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cm.Parameters["@CreateDate"].Value = _CreateDate;
				cm.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cm.Parameters["@ModifyUser"].Value = _ModifyUser;
				cm.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cm.Parameters["@ModifyDate"].Value = _ModifyDate;
				cm.Parameters.Add(new SqlParameter("@pk_Task", SqlDbType.Int));
				cm.Parameters["@pk_Task"].Value = id;

				// The affected-row count is discarded, so an id that matches nothing updates zero
				// rows and raises no error.
				cm.ExecuteNonQuery();
			}
			finally
			{
				// With no catch block, exceptions reach the caller after this close.
				cn.Close();
			}
		}
		/// <summary>
		/// Builds the statement by appending the integer, e.g. id 7 gives "delete from Task_List
		/// where pk_Task=7", and passes it to Sql.SqlQuery, which handles the connection and
		/// errors. Task_Receiver rows that refer to this task are not removed here.
		/// </summary>
		public void DeleteData(int id)
		{
			Sql.SqlQuery("delete from Task_List where pk_Task=" + id);
		}
		/// <summary>
		/// Leaves every field at its default, 0, false or null, until GetData or the setters fill
		/// it.
		/// </summary>
		public List()
		{
		}
	}
}
