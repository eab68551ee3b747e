/*
 * Maps one row of the SMS_Log table, a record of a single message with recipient, contents and
 * result, to an object with one field and property per column. GetData loads a row by pk_Log,
 * InsertData adds the fields as a new row and returns its identity or 0 on failure, UpdateData
 * overwrites a row by id, and DeleteData removes one. Each method opens and closes its own
 * connection, and the data flow and edge cases match the SMS_List class in the same namespace.
 */
using SolneLia.Api;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace SolneLia.Office.SMS
{
    using String = System.String;
	#region Object.SMS_Log

	/// <summary>
	/// The data methods read and write the private fields directly, so whatever is set through the
	/// properties is what the next insert or update stores.
	/// </summary>
	public class Log
	{
		private int _pk_Log;
		/// <summary>
		/// An integer stored in the fk_SMS column; nothing here checks that a matching SMS_List row
		/// exists.
		/// </summary>
		private int _fk_SMS;
		private int _TypeID;
		private int _StatusID;
		private String _Title;
		private String _Description;
		private String _FullName;
		private String _Phone;
		private String _Contents;
		private String _Result;
		/// <summary>
		/// Date kept as text, filled from the DateTime's ToString() in GetData and converted back
		/// through a DateTime parameter when written.
		/// </summary>
		private String _CreateDate;
		private int _CreateUserID;

        /// <summary>
        /// 主键ID(自动递增)
        /// </summary>
        public int pk_Log
		{

			get { return _pk_Log; }


			set { _pk_Log = value; }

		}
        /// <summary>
        /// 短信发送ID
        /// </summary>
        public int fk_SMS
		{

			get { return _fk_SMS; }


			set { _fk_SMS = value; }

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
        /// 发送人
        /// </summary>
        public String FullName
		{

			get { return _FullName; }


			set { _FullName = value; }

		}
        /// <summary>
        /// 手机号码
        /// </summary>
        public String Phone
		{

			get { return _Phone; }


			set { _Phone = value; }

		}
        /// <summary>
        /// 短信内容
        /// </summary>
        public String Contents
		{

			get { return _Contents; }


			set { _Contents = value; }

		}
        /// <summary>
        /// 结果
        /// </summary>
        public String Result
		{

			get { return _Result; }


			set { _Result = value; }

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
        /// 创建者ID
        /// </summary>
        public int CreateUserID
		{

			get { return _CreateUserID; }


			set { _CreateUserID = value; }

		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public Log()
		{
		}

		/// <summary>
		/// 根据ID得到一个对象实体
		/// </summary>
		public void GetData(int id)
		{
			// Same pattern as the SMS_List reader: a new connection per call, closed in finally,
			// with exceptions passed to the caller.
			var conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				var sqlstr = "select * from SMS_Log where pk_Log=@pk_Log";
				var cmd = new SqlCommand(sqlstr, conn);
				cmd.Parameters.Add(new SqlParameter("@pk_Log", SqlDbType.Int));
				cmd.Parameters["@pk_Log"].Value = id;
				var rdr = cmd.ExecuteReader();
				// If no row has this pk_Log the fields are left untouched, so the caller cannot
				// tell a missing row from an unchanged object.
				if (rdr.Read())
				{
					_pk_Log = Convert.ToInt32(rdr["pk_Log"].ToString());
					// A NULL in fk_SMS or any other integer column becomes an empty string and
					// makes Convert.ToInt32 throw FormatException.
					_fk_SMS = Convert.ToInt32(rdr["fk_SMS"].ToString());
					_TypeID = Convert.ToInt32(rdr["TypeID"].ToString());
					_StatusID = Convert.ToInt32(rdr["StatusID"].ToString());
					_Title = rdr["Title"].ToString();
					_Description = rdr["Description"].ToString();
					_FullName = rdr["FullName"].ToString();
					_Phone = rdr["Phone"].ToString();
					_Contents = rdr["Contents"].ToString();
					_Result = rdr["Result"].ToString();
					_CreateDate = rdr["CreateDate"].ToString();
					_CreateUserID = Convert.ToInt32(rdr["CreateUserID"].ToString());
				}
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// 插入数据并返回自增ID
		/// </summary>
		public int InsertData()
		{
			var conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				// pk_Log is left out so the database assigns it; the method returns that value
				// rather than storing it in _pk_Log.
				var sqlstr = "insert into SMS_Log(fk_SMS,TypeID,StatusID,Title,Description,FullName,Phone,Contents,Result,CreateDate,CreateUserID) values (@fk_SMS,@TypeID,@StatusID,@Title,@Description,@FullName,@Phone,@Contents,@Result,@CreateDate,@CreateUserID)";
				var cmd = new SqlCommand(sqlstr, conn);
				cmd.Parameters.Add(new SqlParameter("@fk_SMS", SqlDbType.Int));
				cmd.Parameters["@fk_SMS"].Value = _fk_SMS;
				cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				cmd.Parameters["@Title"].Value = _Title;
				cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200));
				cmd.Parameters["@Description"].Value = _Description;
				// FullName sends at most 10 characters and Phone at most 20, far shorter than the
				// 500 allowed for Contents and Result.
				cmd.Parameters.Add(new SqlParameter("@FullName", SqlDbType.NVarChar, 10));
				cmd.Parameters["@FullName"].Value = _FullName;
				cmd.Parameters.Add(new SqlParameter("@Phone", SqlDbType.NVarChar, 20));
				cmd.Parameters["@Phone"].Value = _Phone;
				cmd.Parameters.Add(new SqlParameter("@Contents", SqlDbType.NVarChar, 500));
				cmd.Parameters["@Contents"].Value = _Contents;
				cmd.Parameters.Add(new SqlParameter("@Result", SqlDbType.NVarChar, 500));
				cmd.Parameters["@Result"].Value = _Result;
				// A null or unparsable _CreateDate fails when the command runs, and the catch
				// below turns that into a return of 0.
				cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new SqlParameter("@CreateUserID", SqlDbType.Int));
				cmd.Parameters["@CreateUserID"].Value = _CreateUserID;
				cmd.ExecuteNonQuery();
				// Reuses the command on the still-open connection so the identity query sees the
				// insert just made in this session.
				cmd.CommandText = "select @@identity";
				int newID = Convert.ToInt32(cmd.ExecuteScalar());
				return newID;
			}
			catch
			{
				// All failures collapse to 0, so callers check for 0 to detect that nothing was
				// logged.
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
			var conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				// Every writable column is replaced, including CreateDate and CreateUserID, so
				// load the row with GetData first unless every field is being set.
				var sqlstr = "update SMS_Log set fk_SMS=@fk_SMS,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,FullName=@FullName,Phone=@Phone,Contents=@Contents,Result=@Result,CreateDate=@CreateDate,CreateUserID=@CreateUserID where pk_Log=@pk_Log";
				var cmd = new SqlCommand(sqlstr, conn);
				cmd.Parameters.Add(new SqlParameter("@fk_SMS", SqlDbType.Int));
				cmd.Parameters["@fk_SMS"].Value = _fk_SMS;
				cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				cmd.Parameters["@Title"].Value = _Title;
				cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200));
				cmd.Parameters["@Description"].Value = _Description;
				cmd.Parameters.Add(new SqlParameter("@FullName", SqlDbType.NVarChar, 10));
				cmd.Parameters["@FullName"].Value = _FullName;
				cmd.Parameters.Add(new SqlParameter("@Phone", SqlDbType.NVarChar, 20));
				cmd.Parameters["@Phone"].Value = _Phone;
				cmd.Parameters.Add(new SqlParameter("@Contents", SqlDbType.NVarChar, 500));
				cmd.Parameters["@Contents"].Value = _Contents;
				cmd.Parameters.Add(new SqlParameter("@Result", SqlDbType.NVarChar, 500));
				cmd.Parameters["@Result"].Value = _Result;
				cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new SqlParameter("@CreateUserID", SqlDbType.Int));
				cmd.Parameters["@CreateUserID"].Value = _CreateUserID;
				cmd.Parameters.Add(new SqlParameter("@pk_Log", SqlDbType.Int));
				// The row is chosen by the id argument, not by _pk_Log.
				cmd.Parameters["@pk_Log"].Value = id;
				// The affected-row count is ignored, so an unknown id finishes without any signal,
				// and errors propagate since there is no catch.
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
			// Builds the statement by appending the int id as digits, e.g. id 15 gives "delete
			// from SMS_Log where pk_Log=15", and runs it through Sql.SqlQuery.
			Sql.SqlQuery("delete from SMS_Log where pk_Log=" + id);
		}
	}

	#endregion
}
