/*
 * Maps one row of the Document_List table onto private fields with matching properties and moves
 * it to and from SQL Server with ADO.NET. GetData fills the fields from the row whose key equals
 * the given id. InsertData writes them as a new row and returns its identity. UpdateData rewrites
 * that row's columns from the fields, and DeleteData removes the row. The fields are the shared
 * state, so an edit normally runs GetData, property changes, then UpdateData on one instance.
 * GetData, InsertData and UpdateData each open and close their own connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;



namespace SolneLia.Office.Document
{
	public class List
	{	
		/// <summary>
		/// Primary key, filled by GetData only; the writers never send it, and UpdateData takes the
		/// key from its argument instead.
		/// </summary>
		private int _pk_Document;
		private int _fk_User;
		private int _fk_Department;
		private int _TypeID;
		private int _StatusID;
		private string _Title;
		private string _Description;
		private string _Note;
		private string _Feedback;
		/// <summary>
		/// Stored as a plain int column separate from TypeID; nothing here checks its range.
		/// </summary>
		private int _DocumentType;
		/// <summary>
		/// Sent as nvarchar(100); FilePath and Url are nvarchar(200) and FileType nvarchar(10) in
		/// both writers.
		/// </summary>
		private string _FileName;
		private string _FilePath;
		private string _FileType;
		/// <summary>
		/// Held as an int, so the largest size it can carry is 2,147,483,647.
		/// </summary>
		private int _FileSize;
		/// <summary>
		/// UserList, DepartmentList and RoleList are each kept as one string, sent as
		/// nvarchar(1000); this code neither splits nor checks their contents.
		/// </summary>
		private string _UserList;
		private string _DepartmentList;
		private string _RoleList;
		private string _Url;
		/// <summary>
		/// Sent as a Bit parameter; GetData rebuilds it from the column's text form.
		/// </summary>
		private bool _IsFolder;
		/// <summary>
		/// Stored and written as a plain int; this code does not check that it names an existing
		/// row.
		/// </summary>
		private int _ParentID;
		private string _Tags;
		/// <summary>
		/// UpdateData writes this value back in full, so an instance loaded before another change
		/// to the row overwrites the stored count with its older number.
		/// </summary>
		private int _Downloads;
		/// <summary>
		/// Written by both writers like every other int column, 0 when never set.
		/// </summary>
		private int _fk_Company;
		private int _CreateUser;
		/// <summary>
		/// Dates are strings: GetData stores the reader's ToString of the DateTime, and the writers
		/// pass the strings to DateTime parameters, so they must convert back to dates when the
		/// command runs.
		/// </summary>
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;

		public int pk_Document 
		{
			get { return _pk_Document; }
			set { _pk_Document = value; }
		}
		
		public int fk_User 
		{
			get { return _fk_User; }
			set { _fk_User = value; }
		}
		
		public int fk_Department 
		{
			get { return _fk_Department; }
			set { _fk_Department = value; }
		}
		
		public int TypeID 
		{
			get { return _TypeID; }
			set { _TypeID = value; }
		}
		
		public int StatusID 
		{
			get { return _StatusID; }
			set { _StatusID = value; }
		}
		
		public string Title 
		{
			get { return _Title; }
			set { _Title = value; }
		}
		
		public string Description 
		{
			get { return _Description; }
			set { _Description = value; }
		}
		
		public string Note 
		{
			get { return _Note; }
			set { _Note = value; }
		}
		
		public string Feedback 
		{
			get { return _Feedback; }
			set { _Feedback = value; }
		}
		
		public int DocumentType 
		{
			get { return _DocumentType; }
			set { _DocumentType = value; }
		}
		
		public string FileName 
		{
			get { return _FileName; }
			set { _FileName = value; }
		}
		
		public string FilePath 
		{
			get { return _FilePath; }
			set { _FilePath = value; }
		}
		
		public string FileType 
		{
			get { return _FileType; }
			set { _FileType = value; }
		}
		
		public int FileSize 
		{
			get { return _FileSize; }
			set { _FileSize = value; }
		}
		
		public string UserList 
		{
			get { return _UserList; }
			set { _UserList = value; }
		}
		
		public string DepartmentList 
		{
			get { return _DepartmentList; }
			set { _DepartmentList = value; }
		}
		
		public string RoleList 
		{
			get { return _RoleList; }
			set { _RoleList = value; }
		}
		
		public string Url 
		{
			get { return _Url; }
			set { _Url = value; }
		}
		
		public bool IsFolder 
		{
			get { return _IsFolder; }
			set { _IsFolder = value; }
		}
		
		public int ParentID 
		{
			get { return _ParentID; }
			set { _ParentID = value; }
		}
		
		public string Tags 
		{
			get { return _Tags; }
			set { _Tags = value; }
		}
		
		public int Downloads 
		{
			get { return _Downloads; }
			set { _Downloads = value; }
		}
		
		public int fk_Company 
		{
			get { return _fk_Company; }
			set { _fk_Company = value; }
		}
		
		public int CreateUser 
		{
			get { return _CreateUser; }
			set { _CreateUser = value; }
		}
		
		public string CreateDate 
		{
			get { return _CreateDate; }
			set { _CreateDate = value; }
		}
		
		public int ModifyUser 
		{
			get { return _ModifyUser; }
			set { _ModifyUser = value; }
		}
		
		public string ModifyDate 
		{
			get { return _ModifyDate; }
			set { _ModifyDate = value; }
		}

		
		/// <summary>
		/// Loads the row whose pk_Document equals id. When no row matches, every field keeps its
		/// earlier value, so on a new instance pk_Document stays 0 and that is the only sign of a
		/// miss.
		/// </summary>
		public void GetData(int id) 
		{
			SqlConnection _conn = new SqlConnection(Connection.ConnString());
			try
			{
				_conn.Open();
				string SqlQuery = "select * from Document_List where pk_Document=@pk_Document";
				SqlCommand cmdQuery = new SqlCommand (SqlQuery , _conn);
				// The key is bound as a typed Int parameter instead of being placed in the query
				// text.
				cmdQuery.Parameters.Add(new SqlParameter("@pk_Document", SqlDbType.Int));
				cmdQuery.Parameters["@pk_Document"].Value = id;
				SqlDataReader drQuery = cmdQuery.ExecuteReader();
				// Only the first returned row is used.
				if (drQuery.Read()) 
				{
					 // Integer columns are read as text and parsed; a NULL column becomes an empty
					 // string, Convert.ToInt32 throws FormatException, and the fields assigned
					 // before it keep their new values.
					 _pk_Document = Convert.ToInt32(drQuery["pk_Document"].ToString());
					 _fk_User = Convert.ToInt32(drQuery["fk_User"].ToString());
					 _fk_Department = Convert.ToInt32(drQuery["fk_Department"].ToString());
					 _TypeID = Convert.ToInt32(drQuery["TypeID"].ToString());
					 _StatusID = Convert.ToInt32(drQuery["StatusID"].ToString());
					 // A NULL text column becomes an empty string, since DBNull.ToString is empty.
					 _Title = drQuery["Title"].ToString();
					 _Description = drQuery["Description"].ToString();
					 _Note = drQuery["Note"].ToString();
					 _Feedback = drQuery["Feedback"].ToString();
					 _DocumentType = Convert.ToInt32(drQuery["DocumentType"].ToString());
					 _FileName = drQuery["FileName"].ToString();
					 _FilePath = drQuery["FilePath"].ToString();
					 _FileType = drQuery["FileType"].ToString();
					 _FileSize = Convert.ToInt32(drQuery["FileSize"].ToString());
					 _UserList = drQuery["UserList"].ToString();
					 _DepartmentList = drQuery["DepartmentList"].ToString();
					 _RoleList = drQuery["RoleList"].ToString();
					 _Url = drQuery["Url"].ToString();
					 // A bit column's ToString is "True" or "False", which Convert.ToBoolean
					 // parses; a NULL gives an empty string and throws FormatException.
					 _IsFolder = Convert.ToBoolean(drQuery["IsFolder"].ToString());
					 _ParentID = Convert.ToInt32(drQuery["ParentID"].ToString());
					 _Tags = drQuery["Tags"].ToString();
					 _Downloads = Convert.ToInt32(drQuery["Downloads"].ToString());
					 _fk_Company = Convert.ToInt32(drQuery["fk_Company"].ToString());
					 _CreateUser = Convert.ToInt32(drQuery["CreateUser"].ToString());
					 // Becomes the culture's default DateTime text, the same form the writers
					 // convert back.
					 _CreateDate = drQuery["CreateDate"].ToString();
					 _ModifyUser = Convert.ToInt32(drQuery["ModifyUser"].ToString());
					 _ModifyDate = drQuery["ModifyDate"].ToString();
				}
			}			
			finally
			{
				 // Runs whether the read succeeded or threw, so the connection is always released
				 // here.
				 _conn.Close();
			}
		}

		/// <summary>
		/// Inserts the fields as a new row and returns the identity the database gave it; any
		/// exception, such as a failed open, a null string field or a date that will not convert,
		/// is swallowed and 0 is returned.
		/// </summary>
		public int InsertData() 
		{
			SqlConnection _conn = new SqlConnection(Connection.ConnString());
			try
			{
				_conn.Open();
				// pk_Document is not listed, so the database supplies the key.
				string SqlQuery = "insert into Document_List(fk_User,fk_Department,TypeID,StatusID,Title,Description,Note,Feedback,DocumentType,FileName,FilePath,FileType,FileSize,UserList,DepartmentList,RoleList,Url,IsFolder,ParentID,Tags,Downloads,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate)";
				SqlQuery += " values (@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@Note,@Feedback,@DocumentType,@FileName,@FilePath,@FileType,@FileSize,@UserList,@DepartmentList,@RoleList,@Url,@IsFolder,@ParentID,@Tags,@Downloads,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand cmdInsert = new SqlCommand (SqlQuery , _conn);
				cmdInsert.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				cmdInsert.Parameters["@fk_User"].Value = _fk_User;
				cmdInsert.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				cmdInsert.Parameters["@fk_Department"].Value = _fk_Department;
				cmdInsert.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmdInsert.Parameters["@TypeID"].Value = _TypeID;
				cmdInsert.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmdInsert.Parameters["@StatusID"].Value = _StatusID;
				cmdInsert.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar,100));
				cmdInsert.Parameters["@Title"].Value = _Title;
				// Size -1 declares nvarchar(max), used for Description and Feedback.
				cmdInsert.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar,-1));
				cmdInsert.Parameters["@Description"].Value = _Description;
				cmdInsert.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar,1000));
				cmdInsert.Parameters["@Note"].Value = _Note;
				cmdInsert.Parameters.Add(new SqlParameter("@Feedback", SqlDbType.NVarChar,-1));
				cmdInsert.Parameters["@Feedback"].Value = _Feedback;
				cmdInsert.Parameters.Add(new SqlParameter("@DocumentType", SqlDbType.Int));
				cmdInsert.Parameters["@DocumentType"].Value = _DocumentType;
				cmdInsert.Parameters.Add(new SqlParameter("@FileName", SqlDbType.NVarChar,100));
				cmdInsert.Parameters["@FileName"].Value = _FileName;
				cmdInsert.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar,200));
				cmdInsert.Parameters["@FilePath"].Value = _FilePath;
				cmdInsert.Parameters.Add(new SqlParameter("@FileType", SqlDbType.NVarChar,10));
				cmdInsert.Parameters["@FileType"].Value = _FileType;
				// Bound as Int, matching the int field, so any value the field holds fits.
				cmdInsert.Parameters.Add(new SqlParameter("@FileSize", SqlDbType.Int));
				cmdInsert.Parameters["@FileSize"].Value = _FileSize;
				cmdInsert.Parameters.Add(new SqlParameter("@UserList", SqlDbType.NVarChar,1000));
				cmdInsert.Parameters["@UserList"].Value = _UserList;
				cmdInsert.Parameters.Add(new SqlParameter("@DepartmentList", SqlDbType.NVarChar,1000));
				cmdInsert.Parameters["@DepartmentList"].Value = _DepartmentList;
				cmdInsert.Parameters.Add(new SqlParameter("@RoleList", SqlDbType.NVarChar,1000));
				cmdInsert.Parameters["@RoleList"].Value = _RoleList;
				cmdInsert.Parameters.Add(new SqlParameter("@Url", SqlDbType.NVarChar,200));
				cmdInsert.Parameters["@Url"].Value = _Url;
				// The bool is sent as a SQL bit, true as 1 and false as 0.
				cmdInsert.Parameters.Add(new SqlParameter("@IsFolder", SqlDbType.Bit));
				cmdInsert.Parameters["@IsFolder"].Value = _IsFolder;
				cmdInsert.Parameters.Add(new SqlParameter("@ParentID", SqlDbType.Int));
				cmdInsert.Parameters["@ParentID"].Value = _ParentID;
				cmdInsert.Parameters.Add(new SqlParameter("@Tags", SqlDbType.NVarChar,200));
				cmdInsert.Parameters["@Tags"].Value = _Tags;
				cmdInsert.Parameters.Add(new SqlParameter("@Downloads", SqlDbType.Int));
				cmdInsert.Parameters["@Downloads"].Value = _Downloads;
				cmdInsert.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
				cmdInsert.Parameters["@fk_Company"].Value = _fk_Company;
				cmdInsert.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmdInsert.Parameters["@CreateUser"].Value = _CreateUser;
				cmdInsert.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmdInsert.Parameters["@CreateDate"].Value = _CreateDate;
				cmdInsert.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cmdInsert.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmdInsert.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cmdInsert.Parameters["@ModifyDate"].Value = _ModifyDate;
				// Must complete before the identity query, which reads the value this insert
				// generates.
				cmdInsert.ExecuteNonQuery();
				// @@identity gives the last identity value made in this session, so it runs on the
				// same open connection; the old parameters remain but the new text ignores them.
				cmdInsert.CommandText = "select @@identity";
				// The value arrives as a decimal and is narrowed to int, e.g. 1204 becomes 1204.
				return Convert.ToInt32(cmdInsert.ExecuteScalar());
			}
			catch
			{
				 // 0 stands for failure, so callers must read 0 as no document created.
				 return 0;
			}   
			finally
			{
				 // Closes the connection on success, on the caught failure and on the return path
				 // alike.
				 _conn.Close();
			}
		}

		
		/// <summary>
		/// Rewrites the row with key id from the fields, including CreateUser, CreateDate and
		/// Downloads, so a caller that changes only a few properties should have loaded the rest
		/// with GetData first. Exceptions propagate to the caller, unlike in InsertData.
		/// </summary>
		public void UpdateData(int id) 
		{
			SqlConnection _conn = new SqlConnection(Connection.ConnString());
			try
			{
				_conn.Open();
				// Every column except the key is in the SET list; nothing is left untouched.
				string SqlQuery = "update Document_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,Note=@Note,Feedback=@Feedback,DocumentType=@DocumentType,FileName=@FileName,FilePath=@FilePath,FileType=@FileType,FileSize=@FileSize,UserList=@UserList,DepartmentList=@DepartmentList,RoleList=@RoleList,Url=@Url,IsFolder=@IsFolder,ParentID=@ParentID,Tags=@Tags,Downloads=@Downloads,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Document=@pk_Document";
				SqlCommand cmdUpdate = new SqlCommand (SqlQuery , _conn);
				cmdUpdate.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				cmdUpdate.Parameters["@fk_User"].Value = _fk_User;
				cmdUpdate.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				cmdUpdate.Parameters["@fk_Department"].Value = _fk_Department;
				cmdUpdate.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmdUpdate.Parameters["@TypeID"].Value = _TypeID;
				cmdUpdate.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmdUpdate.Parameters["@StatusID"].Value = _StatusID;
				cmdUpdate.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar,100));
				cmdUpdate.Parameters["@Title"].Value = _Title;
				cmdUpdate.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar,-1));
				cmdUpdate.Parameters["@Description"].Value = _Description;
				cmdUpdate.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar,1000));
				cmdUpdate.Parameters["@Note"].Value = _Note;
				cmdUpdate.Parameters.Add(new SqlParameter("@Feedback", SqlDbType.NVarChar,-1));
				cmdUpdate.Parameters["@Feedback"].Value = _Feedback;
				cmdUpdate.Parameters.Add(new SqlParameter("@DocumentType", SqlDbType.Int));
				cmdUpdate.Parameters["@DocumentType"].Value = _DocumentType;
				cmdUpdate.Parameters.Add(new SqlParameter("@FileName", SqlDbType.NVarChar,100));
				cmdUpdate.Parameters["@FileName"].Value = _FileName;
				cmdUpdate.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar,200));
				cmdUpdate.Parameters["@FilePath"].Value = _FilePath;
				cmdUpdate.Parameters.Add(new SqlParameter("@FileType", SqlDbType.NVarChar,10));
				cmdUpdate.Parameters["@FileType"].Value = _FileType;
				cmdUpdate.Parameters.Add(new SqlParameter("@FileSize", SqlDbType.Int));
				cmdUpdate.Parameters["@FileSize"].Value = _FileSize;
				cmdUpdate.Parameters.Add(new SqlParameter("@UserList", SqlDbType.NVarChar,1000));
				cmdUpdate.Parameters["@UserList"].Value = _UserList;
				cmdUpdate.Parameters.Add(new SqlParameter("@DepartmentList", SqlDbType.NVarChar,1000));
				cmdUpdate.Parameters["@DepartmentList"].Value = _DepartmentList;
				cmdUpdate.Parameters.Add(new SqlParameter("@RoleList", SqlDbType.NVarChar,1000));
				cmdUpdate.Parameters["@RoleList"].Value = _RoleList;
				cmdUpdate.Parameters.Add(new SqlParameter("@Url", SqlDbType.NVarChar,200));
				cmdUpdate.Parameters["@Url"].Value = _Url;
				cmdUpdate.Parameters.Add(new SqlParameter("@IsFolder", SqlDbType.Bit));
				cmdUpdate.Parameters["@IsFolder"].Value = _IsFolder;
				cmdUpdate.Parameters.Add(new SqlParameter("@ParentID", SqlDbType.Int));
				cmdUpdate.Parameters["@ParentID"].Value = _ParentID;
				cmdUpdate.Parameters.Add(new SqlParameter("@Tags", SqlDbType.NVarChar,200));
				cmdUpdate.Parameters["@Tags"].Value = _Tags;
				cmdUpdate.Parameters.Add(new SqlParameter("@Downloads", SqlDbType.Int));
				cmdUpdate.Parameters["@Downloads"].Value = _Downloads;
				cmdUpdate.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
				cmdUpdate.Parameters["@fk_Company"].Value = _fk_Company;
				cmdUpdate.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmdUpdate.Parameters["@CreateUser"].Value = _CreateUser;
				cmdUpdate.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmdUpdate.Parameters["@CreateDate"].Value = _CreateDate;
				cmdUpdate.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cmdUpdate.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmdUpdate.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cmdUpdate.Parameters["@ModifyDate"].Value = _ModifyDate;
				// The key comes from the argument, so pk_Document on the instance plays no part in
				// which row changes.
				cmdUpdate.Parameters.Add(new SqlParameter("@pk_Document", SqlDbType.Int));
				cmdUpdate.Parameters["@pk_Document"].Value = id;
				// The number of affected rows is discarded, so an id with no row finishes without
				// error.
				cmdUpdate.ExecuteNonQuery();
			}			
			finally
			{
				 // Always closes the connection, including when a parameter value fails to
				 // convert.
				 _conn.Close();
			}               
		}

		
		/// <summary>
		/// Deletes by key through the Sql.SqlQuery helper; because id is an int, only its digits,
		/// plus a minus sign when negative, go into the statement text.
		/// </summary>
		public void DeleteData(int id) 
		{			
			Sql.SqlQuery("delete from Document_List where pk_Document=" + id);
		}

	}
}
