/*
 * Maps one row of the Supplier_Follow table onto private fields exposed as plain properties, and
 * moves that row to and from SQL Server with ADO.NET. GetData fills the fields from the row whose
 * pk_Follow matches the given id. InsertData and UpdateData write all fields back as parameters:
 * the first adds a row and returns its new key, the second overwrites the row with the given key.
 * DeleteData removes a row by key. Each database method works on its own connection, and nothing
 * but the fields is kept between calls.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using SolneLia.Api;

namespace SolneLia.Office.Supplier
{
	/// <summary>
	/// 类Follow 供应商跟进信息表。
	/// </summary>
	public class Follow
	{
		#region 字段
		/// <summary>
		/// Only GetData sets the key; InsertData returns the new key without storing it here, so
		/// assign pk_Follow yourself if this object should keep it.
		/// </summary>
		private int _pk_Follow;
		private int _fk_Supplier;
		private int _fk_User;
		private int _fk_Department;
		private int _TypeID;
		private int _StatusID;
		private string _Title;
		private string _Description;
		/// <summary>
		/// Dates are kept as text: GetData fills them from the reader's ToString, which formats a
		/// DateTime in the current culture, and the insert and update send the same text as
		/// DateTime parameter values.
		/// </summary>
		private string _FollowDate;
		private string _NextFollow;
		private string _Remark;
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
		#endregion
		#region 属性
		public int pk_Follow
		{
			get{return _pk_Follow;}
			set{_pk_Follow=value;}
		}
		public int fk_Supplier
		{
			get{return _fk_Supplier;}
			set{_fk_Supplier=value;}
		}
		public int fk_User
		{
			get{return _fk_User;}
			set{_fk_User=value;}
		}
		public int fk_Department
		{
			get{return _fk_Department;}
			set{_fk_Department=value;}
		}
		public int TypeID
		{
			get{return _TypeID;}
			set{_TypeID=value;}
		}
		public int StatusID
		{
			get{return _StatusID;}
			set{_StatusID=value;}
		}
		public string Title
		{
			get{return _Title;}
			set{_Title=value;}
		}
		public string Description
		{
			get{return _Description;}
			set{_Description=value;}
		}
		public string FollowDate
		{
			get{return _FollowDate;}
			set{_FollowDate=value;}
		}
		public string NextFollow
		{
			get{return _NextFollow;}
			set{_NextFollow=value;}
		}
		public string Remark
		{
			get{return _Remark;}
			set{_Remark=value;}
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
		#endregion
		#region 方法
		/// <summary>
		/// 获取单条数据
		/// </summary>
		public void GetData(int id)
		{
			// A new connection is made per call, and the finally below closes it even when the
			// query throws.
			SqlConnection conn=new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string sql="select * from Supplier_Follow where pk_Follow=@pk_Follow";
				SqlCommand command=new SqlCommand(sql,conn);
				command.Parameters.Add(new SqlParameter("@pk_Follow",SqlDbType.Int,4));
				command.Parameters["@pk_Follow"].Value=id;
				SqlDataReader dr=command.ExecuteReader();
				// Only the first matching row is read; if no row has this key, every field keeps
				// the value it had before the call.
				if (dr.Read())
				{
					// Integer columns are read as text and then converted, so a NULL in any of
					// them becomes an empty string and Convert.ToInt32 throws, leaving the fields
					// already assigned above changed.
					_pk_Follow=Convert.ToInt32(dr["pk_Follow"].ToString());
					_fk_Supplier=Convert.ToInt32(dr["fk_Supplier"].ToString());
					_fk_User=Convert.ToInt32(dr["fk_User"].ToString());
					_fk_Department=Convert.ToInt32(dr["fk_Department"].ToString());
					_TypeID=Convert.ToInt32(dr["TypeID"].ToString());
					_StatusID=Convert.ToInt32(dr["StatusID"].ToString());
					// String columns turn a NULL into an empty string rather than null.
					_Title=dr["Title"].ToString();
					_Description=dr["Description"].ToString();
					_FollowDate=dr["FollowDate"].ToString();
					_NextFollow=dr["NextFollow"].ToString();
					_Remark=dr["Remark"].ToString();
					_CreateUser=Convert.ToInt32(dr["CreateUser"].ToString());
					_CreateDate=dr["CreateDate"].ToString();
					_ModifyUser=Convert.ToInt32(dr["ModifyUser"].ToString());
					_ModifyDate=dr["ModifyDate"].ToString();
				}
			}
			finally
			{
				conn.Close();
			}
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int InsertData()
		{
			SqlConnection conn=new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				// The key is left out of the column list and read back afterwards through
				// @@identity, so the table generates it.
				string sql="insert into Supplier_Follow(fk_Supplier,fk_User,fk_Department,TypeID,StatusID,Title,Description,FollowDate,NextFollow,Remark,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Supplier,@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@FollowDate,@NextFollow,@Remark,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand command=new SqlCommand(sql,conn);
				command.Parameters.Add(new SqlParameter("@fk_Supplier",SqlDbType.Int,4));
				command.Parameters["@fk_Supplier"].Value=_fk_Supplier;
				command.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int,4));
				command.Parameters["@fk_User"].Value=_fk_User;
				command.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int,4));
				command.Parameters["@fk_Department"].Value=_fk_Department;
				command.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int,4));
				command.Parameters["@TypeID"].Value=_TypeID;
				command.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int,4));
				command.Parameters["@StatusID"].Value=_StatusID;
				command.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
				command.Parameters["@Title"].Value=_Title;
				// Size -1 declares nvarchar(max), so Description has no length cap on the
				// parameter, unlike Title (100) and Remark (500).
				command.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,-1));
				command.Parameters["@Description"].Value=_Description;
				command.Parameters.Add(new SqlParameter("@FollowDate",SqlDbType.DateTime,8));
				command.Parameters["@FollowDate"].Value=_FollowDate;
				command.Parameters.Add(new SqlParameter("@NextFollow",SqlDbType.DateTime,8));
				command.Parameters["@NextFollow"].Value=_NextFollow;
				command.Parameters.Add(new SqlParameter("@Remark",SqlDbType.NVarChar,500));
				command.Parameters["@Remark"].Value=_Remark;
				command.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int,4));
				command.Parameters["@CreateUser"].Value=_CreateUser;
				command.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime,8));
				command.Parameters["@CreateDate"].Value=_CreateDate;
				command.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int,4));
				command.Parameters["@ModifyUser"].Value=_ModifyUser;
				command.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime,8));
				command.Parameters["@ModifyDate"].Value=_ModifyDate;
				command.ExecuteNonQuery();
				// The same command and open connection are reused so that @@identity, which is
				// scoped to the session, returns the key made by the insert above; the parameters
				// still attached are unused by this text.
				command.CommandText="select @@identity";
				// @@identity comes back as a decimal and is converted to int here; for example, a
				// new row with key 57 returns 57.
				return Convert.ToInt32(command.ExecuteScalar());
			}
			catch 
			{
				// Any failure in opening, inserting or reading the key returns 0, so 0 signals
				// that no key was obtained, and the exception itself is lost.
				return 0;
			}
			finally
			{
				conn.Close();
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void UpdateData(int id)
		{
			SqlConnection conn=new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				// Every column except the key is overwritten from the current fields, including
				// CreateUser and CreateDate, so load the row with GetData before changing fields,
				// or unset values are written too.
				string sql="update Supplier_Follow set fk_Supplier=@fk_Supplier,fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,FollowDate=@FollowDate,NextFollow=@NextFollow,Remark=@Remark,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Follow=@pk_Follow";
				SqlCommand command=new SqlCommand(sql,conn);
				command.Parameters.Add(new SqlParameter("@fk_Supplier",SqlDbType.Int,4));
				command.Parameters["@fk_Supplier"].Value=_fk_Supplier;
				command.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int,4));
				command.Parameters["@fk_User"].Value=_fk_User;
				command.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int,4));
				command.Parameters["@fk_Department"].Value=_fk_Department;
				command.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int,4));
				command.Parameters["@TypeID"].Value=_TypeID;
				command.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int,4));
				command.Parameters["@StatusID"].Value=_StatusID;
				command.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
				command.Parameters["@Title"].Value=_Title;
				command.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,-1));
				command.Parameters["@Description"].Value=_Description;
				command.Parameters.Add(new SqlParameter("@FollowDate",SqlDbType.DateTime,8));
				command.Parameters["@FollowDate"].Value=_FollowDate;
				command.Parameters.Add(new SqlParameter("@NextFollow",SqlDbType.DateTime,8));
				command.Parameters["@NextFollow"].Value=_NextFollow;
				command.Parameters.Add(new SqlParameter("@Remark",SqlDbType.NVarChar,500));
				command.Parameters["@Remark"].Value=_Remark;
				command.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int,4));
				command.Parameters["@CreateUser"].Value=_CreateUser;
				command.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime,8));
				command.Parameters["@CreateDate"].Value=_CreateDate;
				command.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int,4));
				command.Parameters["@ModifyUser"].Value=_ModifyUser;
				command.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime,8));
				command.Parameters["@ModifyDate"].Value=_ModifyDate;
				command.Parameters.Add(new SqlParameter("@pk_Follow",SqlDbType.Int,4));
				command.Parameters["@pk_Follow"].Value=id;
				// There is no catch here: errors reach the caller after the finally closes the
				// connection, and a key that matches no row updates nothing and raises no error.
				command.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void DeleteData(int id)
		{
			// The statement is built by appending the integer id to the text and is handed to
			// Sql.SqlQuery; this method opens no connection of its own.
			Sql.SqlQuery("delete from Supplier_Follow where pk_Follow="+id);
		}
		#endregion
	}
}
