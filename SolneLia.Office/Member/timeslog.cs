/*
 * Holds one Member_TimesLog row: a member, a product, TotalTimes, SurplusTimes, CurrentTimes, a
 * TypeID, and who created the row and when. GetData fills the fields by pk_Log, InsertData adds a
 * row and returns its key, UpdateData overwrites a row by id, and DeleteData removes one. Unlike
 * Times, it has no modify columns and no lookup by member and product.
 */
namespace SolneLia.Office.Member
{
	using System;
    using System.Data;
    using System.Data.SqlClient;

	public class TimesLog
	{
	   
		
		#region Model
		
		/// <summary>
		/// Nine fields mirror the table columns and are used directly by the database methods.
		/// CreateDate stays text whether it is read or written.
		/// </summary>
		private int _pk_Log;
		private int _fk_Member;
		private int _fk_Product;
		private int _TotalTimes;
		private int _SurplusTimes;
		private int _CurrentTimes;
		private int _TypeID;
		private int _CreateUser;
		private string _CreateDate;
		
		public int pk_Log
		{
			get { return _pk_Log; }
			set
			{
				_pk_Log = value;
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
		public int fk_Product
		{
			get { return _fk_Product; }
			set
			{
				_fk_Product = value;
			}
		}
		public int TotalTimes
		{
			get { return _TotalTimes; }
			set
			{
				_TotalTimes = value;
			}
		}
		public int SurplusTimes
		{
			get { return _SurplusTimes; }
			set
			{
				_SurplusTimes = value;
			}
		}
		public int CurrentTimes
		{
			get { return _CurrentTimes; }
			set
			{
				_CurrentTimes = value;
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
				string sql = "select * from Member_TimesLog where pk_Log=@pk_Log";
				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add(new SqlParameter("@pk_Log", SqlDbType.Int));
				cmd.Parameters["@pk_Log"].Value = id;
				SqlDataReader dr = cmd.ExecuteReader();
	      // At most the first row is read, and an unknown id leaves every field unchanged. A NULL
	      // in any integer column throws FormatException, because ToString gives an empty string
	      // that Convert.ToInt32 cannot parse.
	      if (dr.Read())
				{
					_pk_Log = Convert.ToInt32(dr["pk_Log"].ToString());
					_fk_Member = Convert.ToInt32(dr["fk_Member"].ToString());
					_fk_Product = Convert.ToInt32(dr["fk_Product"].ToString());
					_TotalTimes = Convert.ToInt32(dr["TotalTimes"].ToString());
					_SurplusTimes = Convert.ToInt32(dr["SurplusTimes"].ToString());
					_CurrentTimes = Convert.ToInt32(dr["CurrentTimes"].ToString());
					_TypeID = Convert.ToInt32(dr["TypeID"].ToString());
					_CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
					// CreateDate receives the culture-formatted text of the stored value.
					_CreateDate = dr["CreateDate"].ToString();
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
			// All eight data fields are sent, but pk_Log is not. The new key is only returned and
			// is not written back into the object.
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string sql = "insert into Member_TimesLog(fk_Member,fk_Product,TotalTimes,SurplusTimes,CurrentTimes,TypeID,CreateUser,CreateDate) values (@fk_Member,@fk_Product,@TotalTimes,@SurplusTimes,@CurrentTimes,@TypeID,@CreateUser,@CreateDate)";
				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value = _fk_Member;
				cmd.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
				cmd.Parameters["@fk_Product"].Value = _fk_Product;
				cmd.Parameters.Add(new SqlParameter("@TotalTimes", SqlDbType.Int));
				cmd.Parameters["@TotalTimes"].Value = _TotalTimes;
				cmd.Parameters.Add(new SqlParameter("@SurplusTimes", SqlDbType.Int));
				cmd.Parameters["@SurplusTimes"].Value = _SurplusTimes;
				cmd.Parameters.Add(new SqlParameter("@CurrentTimes", SqlDbType.Int));
				cmd.Parameters["@CurrentTimes"].Value = _CurrentTimes;
				cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				// Bound as DateTime, so _CreateDate must convert to a date; otherwise the insert
				// fails and the method returns 0.
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
					    
				cmd.ExecuteNonQuery();
				// This must follow the insert on the same connection, because @@identity reports
				// the last identity value created in this session.
				cmd.CommandText = "select @@identity"; 
				return Convert.ToInt32(cmd.ExecuteScalar());	
			}
			catch
			{
				// Every exception ends here, so 0 is the only failure signal the caller receives.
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
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				// Sets all eight data columns, CreateUser and CreateDate included, on the row
				// whose pk_Log equals id. Loading with GetData before editing keeps the stored
				// values that are not changed.
				string sql = "update Member_TimesLog set fk_Member=@fk_Member,fk_Product=@fk_Product,TotalTimes=@TotalTimes,SurplusTimes=@SurplusTimes,CurrentTimes=@CurrentTimes,TypeID=@TypeID,CreateUser=@CreateUser,CreateDate=@CreateDate where pk_Log=@pk_Log";
				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value = _fk_Member;
				cmd.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
				cmd.Parameters["@fk_Product"].Value = _fk_Product;
				cmd.Parameters.Add(new SqlParameter("@TotalTimes", SqlDbType.Int));
				cmd.Parameters["@TotalTimes"].Value = _TotalTimes;
				cmd.Parameters.Add(new SqlParameter("@SurplusTimes", SqlDbType.Int));
				cmd.Parameters["@SurplusTimes"].Value = _SurplusTimes;
				cmd.Parameters.Add(new SqlParameter("@CurrentTimes", SqlDbType.Int));
				cmd.Parameters["@CurrentTimes"].Value = _CurrentTimes;
				cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				cmd.Parameters["@TypeID"].Value = _TypeID;
				cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new SqlParameter("@pk_Log", SqlDbType.Int));
				cmd.Parameters["@pk_Log"].Value = id;		    
				// Exceptions are not caught here; finally closes the connection and the error
				// reaches the caller.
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
			// Removes a row by key through Sql.SqlQuery, with the id appended as text; for
			// example, 15 gives pk_Log=15.
			Sql.SqlQuery("delete from Member_TimesLog where pk_Log=" + id);			
		}
		
		
		#endregion
	}
}
