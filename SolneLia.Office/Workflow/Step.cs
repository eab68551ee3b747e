/*
 * Maps one row of the Workflow_Step table, which holds a template reference, a SortID, an
 * IsCounterSign flag and create/modify stamps, onto private fields exposed as properties, and
 * moves that row to and from SQL Server. GetData loads the row for a given pk_Step. InsertData and
 * UpdateData write every field except pk_Step as typed parameters, and DeleteData removes a row by
 * id. Each database method opens and closes its own connection, so calls share no state except the
 * fields. UpdateData rewrites every column, so the object should be loaded with GetData before its
 * properties are changed.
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
	/// 审批步骤
	/// </summary>
	public class Step
	{
		/// <summary>
		/// Row id, filled only by GetData. InsertData returns the new id rather than storing it
		/// here, and UpdateData and DeleteData use their id argument instead.
		/// </summary>
		private int _pk_Step;
		//模板编号
		private int _fk_Template;
		//用户
		private string _UserList;
		//部门
		private string _DepartmentList;
		//角色
		private string _RoleList;
		//审批步骤
		private string _Title;
		//步骤描述
		private string _Description;
		//排序
		private int _SortID;
		//会签
		private bool _IsCounterSign;
		private int _fk_Company;
		//操作用户
		private int _CreateUser;
		//操作时间
		private string _CreateDate;
		//最后修改用户
		private int _ModifyUser;
		//最后修改时间
		private string _ModifyDate;
		public int pk_Step
		{
			set
			{
				_pk_Step = value;
			}
			get
			{
				return _pk_Step;
			}
		}
		/// <summary>
		/// 模板编号
		/// </summary>
		public int fk_Template
		{
			set
			{
				_fk_Template = value;
			}
			get
			{
				return _fk_Template;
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
		/// 审批步骤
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
		/// 步骤描述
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
		/// 排序
		/// </summary>
		public int SortID
		{
			set
			{
				_SortID = value;
			}
			get
			{
				return _SortID;
			}
		}
		/// <summary>
		/// 会签
		/// </summary>
		public bool IsCounterSign
		{
			set
			{
				_IsCounterSign = value;
			}
			get
			{
				return _IsCounterSign;
			}
		}
		public int fk_Company
		{
			set
			{
				_fk_Company = value;
			}
			get
			{
				return _fk_Company;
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
		/// 最后修改用户
		/// </summary>
		public int ModifyUser
		{
			set
			{
				_ModifyUser = value;
			}
			get
			{
				return _ModifyUser;
			}
		}
		/// <summary>
		/// 最后修改时间
		/// </summary>
		public string ModifyDate
		{
			set
			{
				_ModifyDate = value;
			}
			get
			{
				return _ModifyDate;
			}
		}
		/// <summary>
		/// 取得数据
		/// </summary>
		public void GetData(int id)
		{
			// A fresh connection is made per call; the finally block closes it whether the read
			// succeeds or throws.
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try  
			{  
				conn.Open();
				String s;
				s="select * from Workflow_Step where pk_Step=@pk_Step"; 
				SqlCommand cmd=new SqlCommand(s,conn);
				cmd.Parameters.Add(new SqlParameter("@pk_Step",SqlDbType.Int));
				cmd.Parameters["@pk_Step"].Value=id;
				SqlDataReader reader = cmd.ExecuteReader();
				// Only the first matching row is used. When no row matches, the fields keep
				// whatever they held before and no error is raised.
				if(reader.Read())
				{
					// Integer columns are converted through their text form, so a NULL in
					// fk_Template, SortID, fk_Company, CreateUser or ModifyUser becomes an empty
					// string and throws FormatException to the caller.
					_pk_Step=Convert.ToInt32(reader["pk_Step"].ToString());
					_fk_Template=Convert.ToInt32(reader["fk_Template"].ToString());
					_UserList=reader["UserList"].ToString();
					_DepartmentList=reader["DepartmentList"].ToString();
					_RoleList=reader["RoleList"].ToString();
					_Title=reader["Title"].ToString();
					_Description=reader["Description"].ToString();
					_SortID=Convert.ToInt32(reader["SortID"].ToString());
					// A bit column reads back as the text True or False, which Convert.ToBoolean
					// parses. A NULL gives an empty string and throws instead.
					_IsCounterSign=Convert.ToBoolean(reader["IsCounterSign"].ToString());
					_fk_Company=Convert.ToInt32(reader["fk_Company"].ToString());
					_CreateUser=Convert.ToInt32(reader["CreateUser"].ToString());
					_CreateDate=reader["CreateDate"].ToString();
					_ModifyUser=Convert.ToInt32(reader["ModifyUser"].ToString());
					// ModifyDate, like CreateDate, is kept as culture-formatted text and is sent
					// back later as a DateTime parameter.
					_ModifyDate=reader["ModifyDate"].ToString();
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
				// Every column except pk_Step is written. ModifyUser and ModifyDate are stored at
				// insert time with whatever the fields hold, for example 0 for a ModifyUser that
				// was never set.
				s="insert into Workflow_Step(fk_Template,UserList,DepartmentList,RoleList,Title,Description,SortID,IsCounterSign,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Template,@UserList,@DepartmentList,@RoleList,@Title,@Description,@SortID,@IsCounterSign,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)"; 
				SqlCommand cmd=new SqlCommand(s,conn);
				cmd.Parameters.Add(new SqlParameter("@fk_Template",SqlDbType.Int));
				cmd.Parameters["@fk_Template"].Value=_fk_Template;
				cmd.Parameters.Add(new SqlParameter("@UserList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@UserList"].Value=_UserList;
				cmd.Parameters.Add(new SqlParameter("@DepartmentList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@DepartmentList"].Value=_DepartmentList;
				cmd.Parameters.Add(new SqlParameter("@RoleList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@RoleList"].Value=_RoleList;
				cmd.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
				cmd.Parameters["@Title"].Value=_Title;
				cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,500));
				cmd.Parameters["@Description"].Value=_Description;
				cmd.Parameters.Add(new SqlParameter("@SortID",SqlDbType.Int));
				cmd.Parameters["@SortID"].Value=_SortID;
				// The bool is given directly to a Bit parameter, so true is stored as 1 and false
				// as 0.
				cmd.Parameters.Add(new SqlParameter("@IsCounterSign",SqlDbType.Bit));
				cmd.Parameters["@IsCounterSign"].Value=_IsCounterSign;
				cmd.Parameters.Add(new SqlParameter("@fk_Company",SqlDbType.Int));
				cmd.Parameters["@fk_Company"].Value=_fk_Company;
				cmd.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value=_CreateUser;
				// The date fields are strings, so each must be text the provider can convert to a
				// date. A null string field is treated as a missing parameter, and the insert then
				// returns 0.
				cmd.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value=_CreateDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value=_ModifyUser;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value=_ModifyDate;
				cmd.ExecuteNonQuery();
				// This query runs on the same open connection right after the insert, so
				// @@identity returns the identity value that the insert generated.
				cmd.CommandText="select @@identity";
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
			catch 
			{  
				// Any exception from the insert or the id lookup is turned into a return of 0
				// instead of propagating.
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
				// Every column except pk_Step is replaced from the fields, including CreateUser
				// and CreateDate. Nothing here stamps ModifyUser or ModifyDate, so the caller must
				// set them before calling.
				s="update Workflow_Step set fk_Template=@fk_Template,UserList=@UserList,DepartmentList=@DepartmentList,RoleList=@RoleList,Title=@Title,Description=@Description,SortID=@SortID,IsCounterSign=@IsCounterSign,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Step=@pk_Step"; 
				SqlCommand cmd=new SqlCommand(s,conn);
				cmd.Parameters.Add(new SqlParameter("@fk_Template",SqlDbType.Int));
				cmd.Parameters["@fk_Template"].Value=_fk_Template;
				cmd.Parameters.Add(new SqlParameter("@UserList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@UserList"].Value=_UserList;
				cmd.Parameters.Add(new SqlParameter("@DepartmentList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@DepartmentList"].Value=_DepartmentList;
				cmd.Parameters.Add(new SqlParameter("@RoleList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@RoleList"].Value=_RoleList;
				cmd.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
				cmd.Parameters["@Title"].Value=_Title;
				cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,500));
				cmd.Parameters["@Description"].Value=_Description;
				cmd.Parameters.Add(new SqlParameter("@SortID",SqlDbType.Int));
				cmd.Parameters["@SortID"].Value=_SortID;
				cmd.Parameters.Add(new SqlParameter("@IsCounterSign",SqlDbType.Bit));
				cmd.Parameters["@IsCounterSign"].Value=_IsCounterSign;
				cmd.Parameters.Add(new SqlParameter("@fk_Company",SqlDbType.Int));
				cmd.Parameters["@fk_Company"].Value=_fk_Company;
				cmd.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value=_CreateUser;
				cmd.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value=_CreateDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value=_ModifyUser;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value=_ModifyDate;
				cmd.Parameters.Add(new SqlParameter("@pk_Step",SqlDbType.Int));
				// The id argument selects the row, not _pk_Step. An id with no matching row
				// updates nothing and raises no error.
				cmd.Parameters["@pk_Step"].Value=id;
				// There is no catch here, so errors from the update propagate to the caller after
				// the connection is closed.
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
			// The statement is built by appending id to the text and handed to Sql.SqlQuery,
			// rather than opening a connection here as the other methods do.
			Sql.SqlQuery("delete from Workflow_Step where pk_Step="+id);						
		}
	}
}
