/*
 * Maps one row of the Workflow_Template table onto an object: each column has a private field and
 * a pass-through property, and the four methods move those fields to and from SQL Server. GetData
 * fills the fields from the row whose key matches, InsertData and UpdateData write all the fields
 * back through parameterized commands, and DeleteData removes a row by key. GetData, InsertData
 * and UpdateData each open their own connection from Connection.ConnString() and close it in a
 * finally block, so no connection is held between calls. The fields are the only state the methods
 * share, so an insert or update writes whatever the object holds at that moment.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Workflow
{
	/// <summary>
	/// Template 的摘要说明。
	/// </summary>
	public class Template
	{   private int _pk_Template;
		/// <summary>
		/// Sent as nvarchar of length 100 on insert and update.
		/// </summary>
		private string _TemplateName;
		/// <summary>
		/// UserList, DepartmentList and RoleList are each kept as one string and sent as nvarchar
		/// of length 1000; this class never splits them.
		/// </summary>
		private string _UserList;
		private string _DepartmentList;
		private string _RoleList;
		private string _Description;
		private int _ParentID;
		private int _SortID;
		private bool _Visible;
		private int _fk_Company;
		private bool _IsStepFree;
		private int _CreateUser;
		/// <summary>
		/// Both dates are held as text: GetData fills them with the reader value's ToString, and
		/// the writes pass that text to a DateTime parameter, so it must be in a form SQL Server
		/// can convert.
		/// </summary>
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
		public int pk_Template
		{
			get{return _pk_Template;}
			set{_pk_Template=value;}
		}
		public string TemplateName
		{
			get{return _TemplateName;}
			set{_TemplateName=value;}
		}
		public string UserList
		{
			get{return _UserList;}
			set{_UserList=value;}
		}
		public string DepartmentList
		{
			get{return _DepartmentList;}
			set{_DepartmentList=value;}
		}
		public string RoleList
		{
			get{return _RoleList;}
			set{_RoleList=value;}
		}
		public string Description
		{
			get{return _Description;}
			set{_Description=value;}
		}
		public int ParentID
		{
			get{return _ParentID;}
			set{_ParentID=value;}
		}
		public int SortID
		{
			get{return _SortID;}
			set{_SortID=value;}
		}
		public bool Visible
		{
			get{return _Visible;}
			set{_Visible=value;}
		}
		public int fk_Company
		{
			get{return _fk_Company;}
			set{_fk_Company=value;}
		}
		public bool IsStepFree
		{
			get{return _IsStepFree;}
			set{_IsStepFree=value;}
		}
		public int CreateUser
		{
			get{return _CreateUser;}
			set{_CreateUser=value;}
		}
		public string CreateDate
		{
			get{return _CreateDate;}
			set{_CreateDate=value;}
		}
		public int ModifyUser
		{
			get{return _ModifyUser;}
			set{_ModifyUser=value;}
		}
		public string ModifyDate
		{
			get{return _ModifyDate;}
			set{_ModifyDate=value;}
		}
		public void GetData(int id)
		{
			SqlConnection myConn=new SqlConnection(Connection.ConnString());
			try
			{
				myConn.Open();
				string strSql="select * from Workflow_Template where pk_Template=@pk_Template";
				SqlCommand cmd=new SqlCommand(strSql,myConn);
				cmd.Parameters.Add(new SqlParameter("@pk_Template",SqlDbType.Int));
				cmd.Parameters["@pk_Template"].Value=id;
				SqlDataReader dr=cmd.ExecuteReader();
				// Only the first matching row is read; if no row matches, every field keeps its
				// previous value and no error is raised.
				if(dr.Read())
				{
					// Each value goes through ToString first, so a NULL column becomes an empty
					// string; Convert.ToInt32 and Convert.ToBoolean throw FormatException on that,
					// while the string fields simply take the empty string.
					_pk_Template=Convert.ToInt32(dr["pk_Template"].ToString());
					_TemplateName=dr["TemplateName"].ToString();
					_UserList=dr["UserList"].ToString();
					_DepartmentList=dr["DepartmentList"].ToString();
					_RoleList=dr["RoleList"].ToString();
					_Description=dr["Description"].ToString();
					_ParentID=Convert.ToInt32(dr["ParentID"].ToString());
					_SortID=Convert.ToInt32(dr["SortID"].ToString());
					// A bit column reads as a bool whose ToString is "True" or "False", which
					// Convert.ToBoolean turns back into true or false.
					_Visible=Convert.ToBoolean(dr["Visible"].ToString());
					_fk_Company=Convert.ToInt32(dr["fk_Company"].ToString());
					_IsStepFree=Convert.ToBoolean(dr["IsStepFree"].ToString());
					_CreateUser=Convert.ToInt32(dr["CreateUser"].ToString());
					_CreateDate=dr["CreateDate"].ToString();
					_ModifyUser=Convert.ToInt32(dr["ModifyUser"].ToString());
					_ModifyDate=dr["ModifyDate"].ToString();
				}
			}
			finally{myConn.Close();}
		}
		/// <summary>
		/// Inserts the fields as a new row, leaving pk_Template to the database, and returns the
		/// new key; the object's own _pk_Template is not updated.
		/// </summary>
		public int InsertData()
		{
			 SqlConnection myConn=new SqlConnection(Connection.ConnString());
			 try
			 {
				 myConn.Open();
				 string strSql="insert into Workflow_Template(TemplateName,UserList,DepartmentList,RoleList,Description,ParentID,SortID,Visible,fk_Company,IsStepFree,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@TemplateName,@UserList,@DepartmentList,@RoleList,@Description,@ParentID,@SortID,@Visible,@fk_Company,@IsStepFree,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				 SqlCommand cmd=new SqlCommand(strSql,myConn);
				 cmd.Parameters.Add(new SqlParameter("@TemplateName",SqlDbType.NVarChar,100));
				 cmd.Parameters["@TemplateName"].Value=_TemplateName;
				 cmd.Parameters.Add(new SqlParameter("@UserList",SqlDbType.NVarChar,1000));
				 cmd.Parameters["@UserList"].Value=_UserList;
				 cmd.Parameters.Add(new SqlParameter("@DepartmentList",SqlDbType.NVarChar,1000));
				 cmd.Parameters["@DepartmentList"].Value=_DepartmentList;
				 cmd.Parameters.Add(new SqlParameter("@RoleList",SqlDbType.NVarChar,1000));
				 cmd.Parameters["@RoleList"].Value=_RoleList;
				 // Size -1 makes this parameter nvarchar(max).
				 cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,-1));
				 cmd.Parameters["@Description"].Value=_Description;
				 cmd.Parameters.Add(new SqlParameter("@ParentID",SqlDbType.Int));
				 cmd.Parameters["@ParentID"].Value=_ParentID;
				 cmd.Parameters.Add(new SqlParameter("@SortID",SqlDbType.Int));
				 cmd.Parameters["@SortID"].Value=_SortID;
				 cmd.Parameters.Add(new SqlParameter("@Visible",SqlDbType.Bit));
				 cmd.Parameters["@Visible"].Value=_Visible;
				 cmd.Parameters.Add(new SqlParameter("@fk_Company",SqlDbType.Int));
				 cmd.Parameters["@fk_Company"].Value=_fk_Company;
				 cmd.Parameters.Add(new SqlParameter("@IsStepFree",SqlDbType.Bit));
				 cmd.Parameters["@IsStepFree"].Value=_IsStepFree;
				 cmd.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
				 cmd.Parameters["@CreateUser"].Value=_CreateUser;
				 cmd.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
				 cmd.Parameters["@CreateDate"].Value=_CreateDate;
				 cmd.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
				 cmd.Parameters["@ModifyUser"].Value=_ModifyUser;
				 cmd.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
				 cmd.Parameters["@ModifyDate"].Value=_ModifyDate;
				 cmd.ExecuteNonQuery();
				 // The same command and open connection are reused to read @@identity, the last
				 // identity value created on this connection; the parameters stay attached but
				 // this query ignores them. If the insert produced key 42, ExecuteScalar returns
				 // it as a decimal and Convert.ToInt32 gives 42.
				 cmd.CommandText="select @@identity";
				 return Convert.ToInt32(cmd.ExecuteScalar());
			 }
			 catch{return 0;}
			 finally{myConn.Close();}
		}
		/// <summary>
		/// Overwrites every column of the row with key id, CreateUser and CreateDate included, so
		/// the fields should first be loaded with GetData or set in full; the key comes from id,
		/// not from _pk_Template. If no row has that key, nothing changes and no error is raised;
		/// other exceptions propagate after the connection is closed.
		/// </summary>
		public void UpdateData(int id)
		{
			SqlConnection myConn=new SqlConnection(Connection.ConnString());
			try
			{
				myConn.Open();
				string strSql="update Workflow_Template set TemplateName=@TemplateName,UserList=@UserList,DepartmentList=@DepartmentList,RoleList=@RoleList,Description=@Description,ParentID=@ParentID,SortID=@SortID,Visible=@Visible,fk_Company=@fk_Company,IsStepFree=@IsStepFree,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Template=@pk_Template";
				SqlCommand cmd=new SqlCommand(strSql,myConn);
				cmd.Parameters.Add(new SqlParameter("@TemplateName",SqlDbType.NVarChar,100));
				cmd.Parameters["@TemplateName"].Value=_TemplateName;
				cmd.Parameters.Add(new SqlParameter("@UserList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@UserList"].Value=_UserList;
				cmd.Parameters.Add(new SqlParameter("@DepartmentList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@DepartmentList"].Value=_DepartmentList;
				cmd.Parameters.Add(new SqlParameter("@RoleList",SqlDbType.NVarChar,1000));
				cmd.Parameters["@RoleList"].Value=_RoleList;
				cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,-1));
				cmd.Parameters["@Description"].Value=_Description;
				cmd.Parameters.Add(new SqlParameter("@ParentID",SqlDbType.Int));
				cmd.Parameters["@ParentID"].Value=_ParentID;
				cmd.Parameters.Add(new SqlParameter("@SortID",SqlDbType.Int));
				cmd.Parameters["@SortID"].Value=_SortID;
				cmd.Parameters.Add(new SqlParameter("@Visible",SqlDbType.Bit));
				cmd.Parameters["@Visible"].Value=_Visible;
				cmd.Parameters.Add(new SqlParameter("@fk_Company",SqlDbType.Int));
				cmd.Parameters["@fk_Company"].Value=_fk_Company;
				cmd.Parameters.Add(new SqlParameter("@IsStepFree",SqlDbType.Bit));
				cmd.Parameters["@IsStepFree"].Value=_IsStepFree;
				cmd.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value=_CreateUser;
				cmd.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value=_CreateDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value=_ModifyUser;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value=_ModifyDate;
				cmd.Parameters.Add(new SqlParameter("@pk_Template",SqlDbType.Int));
				cmd.Parameters["@pk_Template"].Value=id;
				cmd.ExecuteNonQuery();
			}
			finally{myConn.Close();}
		}
		/// <summary>
		/// The integer id is appended to the statement text and handed to Sql.SqlQuery; unlike the
		/// other methods, no connection is opened here.
		/// </summary>
		public void DeleteData(int id)
		{
			Sql.SqlQuery("delete from Workflow_Template where pk_Template="+id);
		}
	}
}
