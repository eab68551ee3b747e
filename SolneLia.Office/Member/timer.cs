/*
 * Keeps one Member_Timer row in memory and moves it to and from SQL Server. The private fields are
 * the only state: the properties store and return them without checks, and each database method
 * reads or writes them directly. GetData fills the fields from the row whose pk_Timer matches.
 * InsertData and UpdateData send the fields back, so an edit is usually GetData, then property
 * sets, then UpdateData. Each method that opens a connection also closes it in a finally block.
 */
namespace SolneLia.Office.Member
{
	using System;
    using System.Data;
    using System.Data.SqlClient;

	public class Timer
	{
	   
		
		#region Model
		
		/// <summary>
		/// The fields map one to one onto the Member_Timer columns. The four date values are held
		/// as strings, so StartTime, EndTime, CreateDate and ModifyDate carry whatever text a read
		/// produced or a caller set.
		/// </summary>
		private int _pk_Timer;
		private int _fk_Member;
		private string _Number;
		private int _TypeID;
		private int _StatusID;
		private string _Title;
		private string _Description;
		private string _StartTime;
		private string _EndTime;
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
		
		public int pk_Timer
		{
			get { return _pk_Timer; }
			set
			{
				_pk_Timer = value;
			}
		}
		public int fk_Member
		{
			get { return _fk_Member; }
			set
			{
				_fk_Member = value;
			}
		}
		public string Number
		{
			get { return _Number; }
			set
			{
				_Number = value;
			}
		}
		public int TypeID
		{
			get { return _TypeID; }
			set
			{
				_TypeID = value;
			}
		}
		public int StatusID
		{
			get { return _StatusID; }
			set
			{
				_StatusID = value;
			}
		}
		public string Title
		{
			get { return _Title; }
			set
			{
				_Title = value;
			}
		}
		public string Description
		{
			get { return _Description; }
			set
			{
				_Description = value;
			}
		}
		public string StartTime
		{
			get { return _StartTime; }
			set
			{
				_StartTime = value;
			}
		}
		public string EndTime
		{
			get { return _EndTime; }
			set
			{
				_EndTime = value;
			}
		}
		public int CreateUser
		{
			get { return _CreateUser; }
			set
			{
				_CreateUser = value;
			}
		}
		public string CreateDate
		{
			get { return _CreateDate; }
			set
			{
				_CreateDate = value;
			}
		}
		public int ModifyUser
		{
			get { return _ModifyUser; }
			set
			{
				_ModifyUser = value;
			}
		}
		public string ModifyDate
		{
			get { return _ModifyDate; }
			set
			{
				_ModifyDate = value;
			}
		}
		
		#endregion
	
		#region 成员实现
		
		/// <summary>
		/// 获取单个对象实体
		/// </summary>
		/// <param name="id"></param>
		public void GetData(int id)
		{
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string sql = "select * from Member_Timer where pk_Timer=@pk_Timer";
				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add(new SqlParameter("@pk_Timer", SqlDbType.Int));
				cmd.Parameters["@pk_Timer"].Value = id;
				SqlDataReader dr = cmd.ExecuteReader();
	      // Only the first row is read. If no row has this id, every field keeps its earlier
	      // value; for example, a new object still reports pk_Timer 0.
	      if (dr.Read())
				{
					// Integer columns are turned into text and then parsed. A NULL column becomes
					// an empty string, which makes Convert.ToInt32 throw FormatException; the
					// finally block still closes the connection.
					_pk_Timer = Convert.ToInt32(dr["pk_Timer"].ToString());
					_fk_Member = Convert.ToInt32(dr["fk_Member"].ToString());
					_Number = dr["Number"].ToString();
					_TypeID = Convert.ToInt32(dr["TypeID"].ToString());
					_StatusID = Convert.ToInt32(dr["StatusID"].ToString());
					_Title = dr["Title"].ToString();
					_Description = dr["Description"].ToString();
					// Date values become text through ToString, so the format of the stored string
					// follows the culture of the current thread.
					_StartTime = dr["StartTime"].ToString();
					_EndTime = dr["EndTime"].ToString();
					_CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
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
		/// 添加
		/// 返回:成功:int>0
		///      失败:int=0
		/// </summary>
		public int InsertData()
		{
			// Every field except _pk_Timer is written, because the database assigns the key. The
			// new key is returned but never copied into _pk_Timer.
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string sql = "insert into Member_Timer(fk_Member,Number,TypeID,StatusID,Title,Description,StartTime,EndTime,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Member,@Number,@TypeID,@StatusID,@Title,@Description,@StartTime,@EndTime,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value = _fk_Member;
				// With a size of 20, at most 20 characters of Number are sent and longer text is
				// cut rather than rejected. Title and Description are capped the same way at 100
				// and 1000 characters.
				cmd.Parameters.Add(new SqlParameter("@Number", SqlDbType.VarChar, 20));
				cmd.Parameters["@Number"].Value = _Number;
				cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				cmd.Parameters["@Title"].Value = _Title;
				cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 1000));
				cmd.Parameters["@Description"].Value = _Description;
				cmd.Parameters.Add(new SqlParameter("@StartTime", SqlDbType.DateTime));
				cmd.Parameters["@StartTime"].Value = _StartTime;
				cmd.Parameters.Add(new SqlParameter("@EndTime", SqlDbType.DateTime));
				cmd.Parameters["@EndTime"].Value = _EndTime;
				cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
					    
				cmd.ExecuteNonQuery();
				// This runs on the same command and the same open connection as the insert,
				// because @@identity is scoped to the session. The parameters added above stay
				// attached, but this text does not use them.
				cmd.CommandText = "select @@identity"; 
				return Convert.ToInt32(cmd.ExecuteScalar());	
			}
			catch
			{
				// Any failure is reported as 0, from opening the connection to a bad date string
				// to converting the identity, and the cause is dropped.
				return 0;	
			}
			finally
			{
				conn.Close();
			}
		}
		
		/// <summary>
		/// 更新
		/// </summary>
		/// <param name="id"></param>
		public void UpdateData(int id)
		{
			// Every column is overwritten, CreateUser and CreateDate included, in the row chosen
			// by id rather than by _pk_Timer. Integer fields that were never set are written as 0.
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string sql = "update Member_Timer set fk_Member=@fk_Member,Number=@Number,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,StartTime=@StartTime,EndTime=@EndTime,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Timer=@pk_Timer";
				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value = _fk_Member;
				cmd.Parameters.Add(new SqlParameter("@Number", SqlDbType.VarChar, 20));
				cmd.Parameters["@Number"].Value = _Number;
				cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				cmd.Parameters["@Title"].Value = _Title;
				cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 1000));
				cmd.Parameters["@Description"].Value = _Description;
				cmd.Parameters.Add(new SqlParameter("@StartTime", SqlDbType.DateTime));
				cmd.Parameters["@StartTime"].Value = _StartTime;
				cmd.Parameters.Add(new SqlParameter("@EndTime", SqlDbType.DateTime));
				cmd.Parameters["@EndTime"].Value = _EndTime;
				cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
				cmd.Parameters.Add(new SqlParameter("@pk_Timer", SqlDbType.Int));
				cmd.Parameters["@pk_Timer"].Value = id;		    
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}
		
		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="id"></param>
		public void DeleteData(int id)
		{					
			// The int id is appended as decimal text; for example, 42 gives delete from
			// Member_Timer where pk_Timer=42. The statement is handed to Sql.SqlQuery, and the
			// fields of this object are left unchanged.
			Sql.SqlQuery("delete from Member_Timer where pk_Timer=" + id);			
		}
		
		
		#endregion
	}
}
