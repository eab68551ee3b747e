/*
 * Maps one row of the Workflow_Signature table onto private fields exposed as properties, and
 * moves that row to and from SQL Server. GetData fills the fields from the row whose pk_Signature
 * matches the given id. InsertData and UpdateData send every field except pk_Signature as typed
 * parameters, and DeleteData removes a row by id. Each database method opens its own connection
 * from Connection.ConnString() and closes it in a finally block, so no connection is shared
 * between calls. Because UpdateData rewrites every column, the usual edit sequence is GetData,
 * then setting properties, then UpdateData with the same id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace SolneLia.Office.Workflow
{
    using String = System.String;
	/// <summary>
	/// 电子签章
	/// </summary>
	public class Signature
	{
		/// <summary>
		/// Row id, filled only by GetData. InsertData returns the new id instead of storing it
		/// here, and UpdateData and DeleteData take the id as an argument rather than reading this
		/// field.
		/// </summary>
		private int _pk_Signature;
		//用户
		private string _UserList;
		//部门
		private string _DepartmentList;
		//角色
		private string _RoleList;
		//类型编号
		private int _TypeID;
		//审核编号
		private int _StatusID;
		//标题
		private string _Title;
		//说明
		private string _Description;
		//印章密码
		private string _Password;
		//印章文件名
		private string _FileName;
		//印章路径
		private string _FilePath;
		//印章类型
		private string _FileType;
		//印章大小
		private int _FileSize;
		//操作用户
		private int _CreateUser;
		//操作时间
		private string _CreateDate;
		public int pk_Signature
		{
			set
			{
				_pk_Signature = value;
			}
			get
			{
				return _pk_Signature;
			}
		}
		/// <summary>
		/// 用户
		/// </summary>
		public string UserList
		{
			set
			{
				_UserList = value;
			}
			get
			{
				return _UserList;
			}
		}
		/// <summary>
		/// 部门
		/// </summary>
		public string DepartmentList
		{
			set
			{
				_DepartmentList = value;
			}
			get
			{
				return _DepartmentList;
			}
		}
		/// <summary>
		/// 角色
		/// </summary>
		public string RoleList
		{
			set
			{
				_RoleList = value;
			}
			get
			{
				return _RoleList;
			}
		}
		/// <summary>
		/// 类型编号
		/// </summary>
		public int TypeID
		{
			set
			{
				_TypeID = value;
			}
			get
			{
				return _TypeID;
			}
		}
		/// <summary>
		/// 审核编号
		/// </summary>
		public int StatusID
		{
			set
			{
				_StatusID = value;
			}
			get
			{
				return _StatusID;
			}
		}
		/// <summary>
		/// 标题
		/// </summary>
		public string Title
		{
			set
			{
				_Title = value;
			}
			get
			{
				return _Title;
			}
		}
		/// <summary>
		/// 说明
		/// </summary>
		public string Description
		{
			set
			{
				_Description = value;
			}
			get
			{
				return _Description;
			}
		}
		/// <summary>
		/// 印章密码
		/// </summary>
		public string Password
		{
			set
			{
				_Password = value;
			}
			get
			{
				return _Password;
			}
		}
		/// <summary>
		/// 印章文件名
		/// </summary>
		public string FileName
		{
			set
			{
				_FileName = value;
			}
			get
			{
				return _FileName;
			}
		}
		/// <summary>
		/// 印章路径
		/// </summary>
		public string FilePath
		{
			set
			{
				_FilePath = value;
			}
			get
			{
				return _FilePath;
			}
		}
		/// <summary>
		/// 印章类型
		/// </summary>
		public string FileType
		{
			set
			{
				_FileType = value;
			}
			get
			{
				return _FileType;
			}
		}
		/// <summary>
		/// 印章大小
		/// </summary>
		public int FileSize
		{
			set
			{
				_FileSize = value;
			}
			get
			{
				return _FileSize;
			}
		}
		/// <summary>
		/// 操作用户
		/// </summary>
		public int CreateUser
		{
			set
			{
				_CreateUser = value;
			}
			get
			{
				return _CreateUser;
			}
		}
		/// <summary>
		/// 操作时间
		/// </summary>
		public string CreateDate
		{
			set
			{
				_CreateDate = value;
			}
			get
			{
				return _CreateDate;
			}
		}
		/// <summary>
		/// 取得数据
		/// </summary>
		public void GetData(int id)
		{
			// A new connection is made for each call; the finally block closes it even when the
			// query or a conversion throws.
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try  
			{  
				conn.Open();
				String s;
				s="select * from Workflow_Signature where pk_Signature=@pk_Signature"; 
				SqlCommand cmd=new SqlCommand(s,conn);
				cmd.Parameters.Add(new SqlParameter("@pk_Signature",SqlDbType.Int));
				cmd.Parameters["@pk_Signature"].Value=id;
				SqlDataReader reader = cmd.ExecuteReader();
				// Only the first row is read. If no row matches, every field keeps its previous
				// value and no error is raised, so a missing id leaves the object unchanged.
				if(reader.Read())
				{
					// Numeric columns go through ToString and then Convert.ToInt32. A NULL in
					// pk_Signature, TypeID, StatusID, FileSize or CreateUser therefore becomes an
					// empty string and throws FormatException, which reaches the caller after the
					// connection is closed.
					_pk_Signature=Convert.ToInt32(reader["pk_Signature"].ToString());
					// Text columns use ToString, so a NULL is stored as an empty string rather
					// than null.
					_UserList=reader["UserList"].ToString();
					_DepartmentList=reader["DepartmentList"].ToString();
					_RoleList=reader["RoleList"].ToString();
					_TypeID=Convert.ToInt32(reader["TypeID"].ToString());
					_StatusID=Convert.ToInt32(reader["StatusID"].ToString());
					_Title=reader["Title"].ToString();
					_Description=reader["Description"].ToString();
					_Password=reader["Password"].ToString();
					_FileName=reader["FileName"].ToString();
					_FilePath=reader["FilePath"].ToString();
					_FileType=reader["FileType"].ToString();
					_FileSize=Convert.ToInt32(reader["FileSize"].ToString());
					_CreateUser=Convert.ToInt32(reader["CreateUser"].ToString());
					// CreateDate is kept as the text form of the stored value, formatted by the
					// current culture. InsertData and UpdateData later send this text back as a
					// DateTime parameter.
					_CreateDate=reader["CreateDate"].ToString();
				}
			}
			finally  
			{	
				conn.Close();
			}
		}
		/// <summary>
		/// 写入数据
		/// </summary>
		public int InsertData()
		{
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try  
			{  
				conn.Open();
				String s;
				// Every column except pk_Signature is written, so the table supplies that value. A
				// string field left null is treated by SqlClient as a parameter that was not
				// supplied, which makes the insert fail and return 0.
				s="insert into Workflow_Signature(UserList,DepartmentList,RoleList,TypeID,StatusID,Title,Description,Password,FileName,FilePath,FileType,FileSize,CreateUser,CreateDate) values (@UserList,@DepartmentList,@RoleList,@TypeID,@StatusID,@Title,@Description,@Password,@FileName,@FilePath,@FileType,@FileSize,@CreateUser,@CreateDate)"; 
				SqlCommand cmd=new SqlCommand(s,conn);
				// The size given with each text parameter caps the value sent. For example, a
				// Title of 120 characters reaches the server cut to its first 100.
				cmd.Parameters.Add(new SqlParameter("@UserList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@UserList"].Value=_UserList;
				cmd.Parameters.Add(new SqlParameter("@DepartmentList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@DepartmentList"].Value=_DepartmentList;
				cmd.Parameters.Add(new SqlParameter("@RoleList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@RoleList"].Value=_RoleList;
				cmd.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value=_TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value=_StatusID;
				cmd.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
				cmd.Parameters["@Title"].Value=_Title;
				cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,500));
				cmd.Parameters["@Description"].Value=_Description;
				cmd.Parameters.Add(new SqlParameter("@Password",SqlDbType.NVarChar,50));
				cmd.Parameters["@Password"].Value=_Password;
				cmd.Parameters.Add(new SqlParameter("@FileName",SqlDbType.NVarChar,100));
				cmd.Parameters["@FileName"].Value=_FileName;
				cmd.Parameters.Add(new SqlParameter("@FilePath",SqlDbType.NVarChar,200));
				cmd.Parameters["@FilePath"].Value=_FilePath;
				cmd.Parameters.Add(new SqlParameter("@FileType",SqlDbType.NVarChar,10));
				cmd.Parameters["@FileType"].Value=_FileType;
				cmd.Parameters.Add(new SqlParameter("@FileSize",SqlDbType.Int));
				cmd.Parameters["@FileSize"].Value=_FileSize;
				cmd.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value=_CreateUser;
				// _CreateDate is a string, so it must be text the provider can convert to a date,
				// such as the value GetData read back.
				cmd.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value=_CreateDate;
				cmd.ExecuteNonQuery();
				// The same command runs on the still-open connection, so this query stays in the
				// insert's session and @@identity returns the identity value that the insert just
				// generated.
				cmd.CommandText="select @@identity";
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
			catch 
			{  
				// Any failure, whether in the insert or in reading the id, is reported as 0 rather
				// than thrown, so 0 means no new row id was obtained.
				return 0;
			}
			finally  
			{	
				conn.Close();
			}
		}
		/// <summary>
		/// 修改数据
		/// </summary>
		public void UpdateData(int id)
		{
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try  
			{  
				conn.Open();
				String s;
				// Every column except pk_Signature is overwritten from the fields, including
				// CreateUser and CreateDate. A field that was never loaded or set writes its
				// default; for example, an unset TypeID stores 0.
				s="update Workflow_Signature set UserList=@UserList,DepartmentList=@DepartmentList,RoleList=@RoleList,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,Password=@Password,FileName=@FileName,FilePath=@FilePath,FileType=@FileType,FileSize=@FileSize,CreateUser=@CreateUser,CreateDate=@CreateDate where pk_Signature=@pk_Signature"; 
				SqlCommand cmd=new SqlCommand(s,conn);
				cmd.Parameters.Add(new SqlParameter("@UserList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@UserList"].Value=_UserList;
				cmd.Parameters.Add(new SqlParameter("@DepartmentList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@DepartmentList"].Value=_DepartmentList;
				cmd.Parameters.Add(new SqlParameter("@RoleList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@RoleList"].Value=_RoleList;
				cmd.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value=_TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value=_StatusID;
				cmd.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
				cmd.Parameters["@Title"].Value=_Title;
				cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,500));
				cmd.Parameters["@Description"].Value=_Description;
				cmd.Parameters.Add(new SqlParameter("@Password",SqlDbType.NVarChar,50));
				cmd.Parameters["@Password"].Value=_Password;
				cmd.Parameters.Add(new SqlParameter("@FileName",SqlDbType.NVarChar,100));
				cmd.Parameters["@FileName"].Value=_FileName;
				cmd.Parameters.Add(new SqlParameter("@FilePath",SqlDbType.NVarChar,200));
				cmd.Parameters["@FilePath"].Value=_FilePath;
				cmd.Parameters.Add(new SqlParameter("@FileType",SqlDbType.NVarChar,10));
				cmd.Parameters["@FileType"].Value=_FileType;
				cmd.Parameters.Add(new SqlParameter("@FileSize",SqlDbType.Int));
				cmd.Parameters["@FileSize"].Value=_FileSize;
				cmd.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value=_CreateUser;
				cmd.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value=_CreateDate;
				cmd.Parameters.Add(new SqlParameter("@pk_Signature",SqlDbType.Int));
				// The row is chosen by the id argument, not by _pk_Signature. If no row has that
				// id, nothing changes and no error is raised.
				cmd.Parameters["@pk_Signature"].Value=id;
				// Unlike InsertData, this method has no catch, so database errors reach the caller
				// once the finally block has closed the connection.
				cmd.ExecuteNonQuery();
			}
			finally  
			{	
				conn.Close();
			}
		}
		/// <summary>
		/// 删除数据
		/// </summary>
		public void DeleteData(int id)
		{
			// Builds the statement by appending id to the text and passes it to Sql.SqlQuery,
			// instead of opening a connection here as the other methods do. An id with no matching
			// row deletes nothing.
			Sql.SqlQuery("delete from Workflow_Signature where pk_Signature="+id);						
		}
	}
}
