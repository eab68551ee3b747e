/*
 * Maps one row of the SMS_List table to an object and moves it to and from SQL Server. Each column
 * has a private field behind a plain get/set property. GetData fills the fields from the row whose
 * pk_SMS matches, InsertData writes the fields as a new row and returns the new identity,
 * UpdateData writes them over an existing row, and DeleteData removes a row by id. Every call
 * opens its own connection from Connection.ConnString() and closes it before returning, so nothing
 * is held open between calls. Callers decide the order, typically GetData, then property changes,
 * then UpdateData.
 */
using SolneLia.Api;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace SolneLia.Office.SMS
{
    using String = System.String;
	#region Object.SMS_List

	/// <summary>
	/// Holds one row's values in fields that the data methods read and write directly, so a
	/// property set before InsertData or UpdateData is exactly what gets stored.
	/// </summary>
	public class List
	{
		/// <summary>
		/// Identity key, set only by GetData; InsertData returns the new key without storing it
		/// here, and UpdateData targets its id argument rather than this field.
		/// </summary>
		private int _pk_SMS;
		private int _TypeID;
		private int _StatusID;
		private String _Title;
		private String _Description;
		private String _FormUrl;
		private String _FormData;
		private String _AppKey;
		private String _SecretKey;
		private String _TemplateId;
		private String _UserName;
		private String _Password;
		private int _SortID;
		private int _CreateUser;
		/// <summary>
		/// Dates are kept as text: GetData fills them with the DateTime's ToString() text, and the
		/// write methods hand the string to a DateTime parameter, so the text must be parseable as
		/// a date.
		/// </summary>
		private String _CreateDate;
		private int _ModifyUser;
		private String _ModifyDate;

        /// <summary>
        /// 主键ID(自动递增)
        /// </summary>
        public int pk_SMS
		{

			get { return _pk_SMS; }


			set { _pk_SMS = value; }

		}
        /// <summary>
        /// 提供商类型
        /// </summary>
        public int TypeID
		{

			get { return _TypeID; }


			set { _TypeID = value; }

		}
        /// <summary>
        /// 状态
        /// </summary>
        public int StatusID
		{

			get { return _StatusID; }


			set { _StatusID = value; }

		}
        /// <summary>
        /// 标题
        /// </summary>
        public String Title
		{

			get { return _Title; }


			set { _Title = value; }

		}
        /// <summary>
        /// 备注
        /// </summary>
        public String Description
		{

			get { return _Description; }


			set { _Description = value; }

		}
        /// <summary>
        /// 提交地址
        /// </summary>
        public String FormUrl
		{

			get { return _FormUrl; }


			set { _FormUrl = value; }

		}
        /// <summary>
        /// 提交表单
        /// </summary>
        public String FormData
		{

			get { return _FormData; }


			set { _FormData = value; }

		}
        /// <summary>
        /// KEY
        /// </summary>
        public String AppKey
		{

			get { return _AppKey; }


			set { _AppKey = value; }

		}
        /// <summary>
        /// SecretKey
        /// </summary>
        public String SecretKey
		{

			get { return _SecretKey; }


			set { _SecretKey = value; }

		}
        /// <summary>
        /// TemplateId
        /// </summary>
        public String TemplateId
		{

			get { return _TemplateId; }


			set { _TemplateId = value; }

		}
        /// <summary>
        /// 提交账号
        /// </summary>
        public String UserName
		{

			get { return _UserName; }


			set { _UserName = value; }

		}
        /// <summary>
        /// 提交密码
        /// </summary>
        public String Password
		{

			get { return _Password; }


			set { _Password = value; }

		}
        /// <summary>
        /// 排序
        /// </summary>
        public int SortID
		{

			get { return _SortID; }


			set { _SortID = value; }

		}
        /// <summary>
        /// 创建人
        /// </summary>
        public int CreateUser
		{

			get { return _CreateUser; }


			set { _CreateUser = value; }

		}
        /// <summary>
        /// 创建时间
        /// </summary>
        public String CreateDate
		{

			get { return _CreateDate; }


			set { _CreateDate = value; }

		}
        /// <summary>
        /// 修改人
        /// </summary>
        public int ModifyUser
		{

			get { return _ModifyUser; }


			set { _ModifyUser = value; }

		}
        /// <summary>
        /// 修改时间
        /// </summary>
        public String ModifyDate
		{

			get { return _ModifyDate; }


			set { _ModifyDate = value; }

		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public List()
		{
		}

		/// <summary>
		/// 根据ID得到一个对象实体
		/// </summary>
		public void GetData(int id)
		{
			// A fresh connection per call; the finally block below closes it whether the read
			// succeeds or throws.
			var conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				// The id goes in as a typed Int parameter, so the statement text never changes
				// with the value.
				var sqlstr = "select * from SMS_List where pk_SMS=@pk_SMS";
				var cmd = new SqlCommand(sqlstr, conn);
				cmd.Parameters.Add(new SqlParameter("@pk_SMS", SqlDbType.Int));
				cmd.Parameters["@pk_SMS"].Value = id;
				var rdr = cmd.ExecuteReader();
				// Only the first row is read; if no row matches, every field keeps whatever value
				// it had before the call, so a fresh object stays at 0 and null.
				if (rdr.Read())
				{
					// Integer columns are read as text and then parsed; a NULL column gives an
					// empty string, which makes Convert.ToInt32 throw FormatException out of
					// GetData.
					_pk_SMS = Convert.ToInt32(rdr["pk_SMS"].ToString());
					_TypeID = Convert.ToInt32(rdr["TypeID"].ToString());
					_StatusID = Convert.ToInt32(rdr["StatusID"].ToString());
					_Title = rdr["Title"].ToString();
					_Description = rdr["Description"].ToString();
					_FormUrl = rdr["FormUrl"].ToString();
					_FormData = rdr["FormData"].ToString();
					_AppKey = rdr["AppKey"].ToString();
					_SecretKey = rdr["SecretKey"].ToString();
					_TemplateId = rdr["TemplateId"].ToString();
					_UserName = rdr["UserName"].ToString();
					_Password = rdr["Password"].ToString();
					_SortID = Convert.ToInt32(rdr["SortID"].ToString());
					_CreateUser = Convert.ToInt32(rdr["CreateUser"].ToString());
					// The date text follows the current culture's DateTime format, e.g. the same
					// value can read differently on servers with different regional settings.
					_CreateDate = rdr["CreateDate"].ToString();
					_ModifyUser = Convert.ToInt32(rdr["ModifyUser"].ToString());
					_ModifyDate = rdr["ModifyDate"].ToString();
				}
			}
			finally
			{
				// Any exception from Open, the query or parsing still reaches the caller; this
				// only guarantees the connection is closed.
				conn.Close();
			}
		}

		/// <summary>
		/// 插入数据并返回自增ID
		/// </summary>
		public int InsertData()
		{
			// Writes every field except _pk_SMS as a new row and returns its identity, or 0 if
			// anything in the try block throws.
			var conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				// pk_SMS is left out of the column list so the database assigns it.
				var sqlstr = "insert into SMS_List(TypeID,StatusID,Title,Description,FormUrl,FormData,AppKey,SecretKey,TemplateId,UserName,Password,SortID,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@TypeID,@StatusID,@Title,@Description,@FormUrl,@FormData,@AppKey,@SecretKey,@TemplateId,@UserName,@Password,@SortID,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				var cmd = new SqlCommand(sqlstr, conn);
				cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				// The NVarChar sizes set how many characters each parameter sends, e.g. Title at
				// most 100 and FormData at most 500.
				cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				cmd.Parameters["@Title"].Value = _Title;
				cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200));
				cmd.Parameters["@Description"].Value = _Description;
				cmd.Parameters.Add(new SqlParameter("@FormUrl", SqlDbType.NVarChar, 200));
				cmd.Parameters["@FormUrl"].Value = _FormUrl;
				cmd.Parameters.Add(new SqlParameter("@FormData", SqlDbType.NVarChar, 500));
				cmd.Parameters["@FormData"].Value = _FormData;
				cmd.Parameters.Add(new SqlParameter("@AppKey", SqlDbType.NVarChar, 50));
				cmd.Parameters["@AppKey"].Value = _AppKey;
				cmd.Parameters.Add(new SqlParameter("@SecretKey", SqlDbType.NVarChar, 50));
				cmd.Parameters["@SecretKey"].Value = _SecretKey;
				cmd.Parameters.Add(new SqlParameter("@TemplateId", SqlDbType.NVarChar, 50));
				cmd.Parameters["@TemplateId"].Value = _TemplateId;
				cmd.Parameters.Add(new SqlParameter("@UserName", SqlDbType.NVarChar, 50));
				cmd.Parameters["@UserName"].Value = _UserName;
				cmd.Parameters.Add(new SqlParameter("@Password", SqlDbType.NVarChar, 50));
				// A string field left null means the parameter carries no value, so the insert
				// fails and the method returns 0 instead of writing the row.
				cmd.Parameters["@Password"].Value = _Password;
				cmd.Parameters.Add(new SqlParameter("@SortID", SqlDbType.Int));
				cmd.Parameters["@SortID"].Value = _SortID;
				cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				// _CreateDate is a string bound to a DateTime parameter, so it is converted when
				// the command runs; text that is not a valid date fails here and ends in the
				// catch.
				cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
				cmd.ExecuteNonQuery();
				// The same command and the same open connection are reused so the identity query
				// runs in the session that did the insert; the parameters still attached are
				// ignored by this text.
				cmd.CommandText = "select @@identity";
				// ExecuteScalar returns the identity as a numeric object, which Convert.ToInt32
				// narrows to int, e.g. a new row with key 42 returns 42.
				int newID = Convert.ToInt32(cmd.ExecuteScalar());
				return newID;
			}
			catch
			{
				// Every failure, whether connecting, converting or executing, ends as a return of
				// 0, so callers can only tell success from failure by comparing against 0.
				return 0;
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// 更新数据
		/// </summary>
		public void UpdateData(int id)
		{
			// Overwrites all writable columns of the row keyed by id with the current fields;
			// unlike InsertData it has no catch, so errors reach the caller.
			var conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				// CreateUser and CreateDate are rewritten too, so the fields must first be loaded
				// with GetData or set by hand, or 0 and empty values will be stored over them.
				var sqlstr = "update SMS_List set TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,FormUrl=@FormUrl,FormData=@FormData,AppKey=@AppKey,SecretKey=@SecretKey,TemplateId=@TemplateId,UserName=@UserName,Password=@Password,SortID=@SortID,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_SMS=@pk_SMS";
				var cmd = new SqlCommand(sqlstr, conn);
				cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				cmd.Parameters["@Title"].Value = _Title;
				cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200));
				cmd.Parameters["@Description"].Value = _Description;
				cmd.Parameters.Add(new SqlParameter("@FormUrl", SqlDbType.NVarChar, 200));
				cmd.Parameters["@FormUrl"].Value = _FormUrl;
				cmd.Parameters.Add(new SqlParameter("@FormData", SqlDbType.NVarChar, 500));
				cmd.Parameters["@FormData"].Value = _FormData;
				cmd.Parameters.Add(new SqlParameter("@AppKey", SqlDbType.NVarChar, 50));
				cmd.Parameters["@AppKey"].Value = _AppKey;
				cmd.Parameters.Add(new SqlParameter("@SecretKey", SqlDbType.NVarChar, 50));
				cmd.Parameters["@SecretKey"].Value = _SecretKey;
				cmd.Parameters.Add(new SqlParameter("@TemplateId", SqlDbType.NVarChar, 50));
				cmd.Parameters["@TemplateId"].Value = _TemplateId;
				cmd.Parameters.Add(new SqlParameter("@UserName", SqlDbType.NVarChar, 50));
				cmd.Parameters["@UserName"].Value = _UserName;
				cmd.Parameters.Add(new SqlParameter("@Password", SqlDbType.NVarChar, 50));
				cmd.Parameters["@Password"].Value = _Password;
				cmd.Parameters.Add(new SqlParameter("@SortID", SqlDbType.Int));
				cmd.Parameters["@SortID"].Value = _SortID;
				cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
				cmd.Parameters.Add(new SqlParameter("@pk_SMS", SqlDbType.Int));
				// The key comes from the argument, not from _pk_SMS, so one object's values can be
				// written over any row.
				cmd.Parameters["@pk_SMS"].Value = id;
				// The affected-row count is discarded: an id that matches no row finishes without
				// any signal.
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
			// The int id is appended as digits to build the statement, e.g. id 7 gives "delete
			// from SMS_List where pk_SMS=7", which Sql.SqlQuery then runs.
			Sql.SqlQuery("delete from SMS_List where pk_SMS=" + id);
		}
	}

	#endregion
}
