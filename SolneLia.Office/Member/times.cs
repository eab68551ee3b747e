/*
 * Holds one Member_Times row in memory and keeps it in step with SQL Server. The row ties a member
 * to a product with TotalTimes, SurplusTimes, an Amount, a status and audit columns. The row can
 * be loaded either by its pk_Times key or by the member and product pair. InsertData and
 * UpdateData send the field values back, and DeleteData removes a row by key. Every method that
 * touches the database opens its own connection and closes it in finally, so no connection is
 * shared between calls.
 */
namespace SolneLia.Office.Member
{
	using System;
    using System.Data;
    using System.Data.SqlClient;

	public class Times
	{
	   
		
		#region Model
		
		/// <summary>
		/// The fields are the only state, and the database methods read and write them directly.
		/// TotalTimes, SurplusTimes and Amount are stored exactly as given: nothing here relates
		/// the two counts or keeps SurplusTimes within TotalTimes.
		/// </summary>
		private int _pk_Times;
		private int _fk_Member;
		private int _fk_Product;
		private int _TotalTimes;
		private int _SurplusTimes;
		private decimal _Amount;
		private string _Remark;
		private int _StatusID;
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
		
		/// <summary>
		/// Each property only stores or returns its field. A value is checked only when the
		/// database receives it through InsertData or UpdateData.
		/// </summary>
		public int pk_Times
		{
			get { return _pk_Times; }
			set
			{
				_pk_Times = value;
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
		public decimal Amount
		{
			get { return _Amount; }
			set
			{
				_Amount = value;
			}
		}
		public string Remark
		{
			get { return _Remark; }
			set
			{
				_Remark = value;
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
			// The connection lives for this one lookup. An exception from the query or from a
			// conversion still reaches the caller once finally has closed the connection.
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string sql = "select * from Member_Times where pk_Times=@pk_Times";
				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add(new SqlParameter("@pk_Times", SqlDbType.Int));
				cmd.Parameters["@pk_Times"].Value = id;
				SqlDataReader dr = cmd.ExecuteReader();
	      if (dr.Read())
				{
					_pk_Times = Convert.ToInt32(dr["pk_Times"].ToString());
					_fk_Member = Convert.ToInt32(dr["fk_Member"].ToString());
					_fk_Product = Convert.ToInt32(dr["fk_Product"].ToString());
					_TotalTimes = Convert.ToInt32(dr["TotalTimes"].ToString());
					_SurplusTimes = Convert.ToInt32(dr["SurplusTimes"].ToString());
					// Amount is turned into text and parsed back, with both steps using the
					// current culture, so the value survives. For example, 12.50 prints as 12,50
					// under a comma-decimal culture and parses back to 12.50. A NULL Amount
					// becomes an empty string and throws.
					_Amount = Convert.ToDecimal(dr["Amount"].ToString());
					_Remark = dr["Remark"].ToString();
					_StatusID = Convert.ToInt32(dr["StatusID"].ToString());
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
        /// Loads the row by the member and product pair instead of the key. The query has no ORDER
        /// BY, so if several rows share the pair, which one comes first is up to the database. If
        /// none match, the fields keep their earlier values, and pk_Times stays 0 on a fresh
        /// object.
        /// </summary>
        public void GetData(int memberId, int productId)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string sql = "select * from Member_Times where fk_Member=@fk_Member and fk_Product=@fk_Product";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
                cmd.Parameters["@fk_Member"].Value = memberId;
                cmd.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
                cmd.Parameters["@fk_Product"].Value = productId;
                SqlDataReader dr = cmd.ExecuteReader();
                // Only the first matching row is copied; any further rows for the same pair are
                // ignored.
                if (dr.Read())
                {
                    _pk_Times = Convert.ToInt32(dr["pk_Times"].ToString());
                    _fk_Member = Convert.ToInt32(dr["fk_Member"].ToString());
                    _fk_Product = Convert.ToInt32(dr["fk_Product"].ToString());
                    _TotalTimes = Convert.ToInt32(dr["TotalTimes"].ToString());
                    _SurplusTimes = Convert.ToInt32(dr["SurplusTimes"].ToString());
                    _Amount = Convert.ToDecimal(dr["Amount"].ToString());
                    _Remark = dr["Remark"].ToString();
                    _StatusID = Convert.ToInt32(dr["StatusID"].ToString());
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
			// Sends every field except _pk_Times. It returns the key the database assigned, or 0
			// on any failure, and leaves _pk_Times as it was.
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string sql = "insert into Member_Times(fk_Member,fk_Product,TotalTimes,SurplusTimes,Amount,Remark,StatusID,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Member,@fk_Product,@TotalTimes,@SurplusTimes,@Amount,@Remark,@StatusID,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value = _fk_Member;
				cmd.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
				cmd.Parameters["@fk_Product"].Value = _fk_Product;
				cmd.Parameters.Add(new SqlParameter("@TotalTimes", SqlDbType.Int));
				cmd.Parameters["@TotalTimes"].Value = _TotalTimes;
				cmd.Parameters.Add(new SqlParameter("@SurplusTimes", SqlDbType.Int));
				cmd.Parameters["@SurplusTimes"].Value = _SurplusTimes;
				cmd.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
				cmd.Parameters["@Amount"].Value = _Amount;
				// Remark is capped at 50 characters, and longer text is cut by the parameter
				// rather than rejected.
				cmd.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 50));
				cmd.Parameters["@Remark"].Value = _Remark;
				cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				// CreateDate and ModifyDate are strings bound to DateTime parameters and converted
				// when the command runs. A string that is not a date throws, and the catch below
				// turns that into a return of 0.
				cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
					    
				cmd.ExecuteNonQuery();
				// @@identity is per session, so the key is read right after the insert on the same
				// open connection and command.
				cmd.CommandText = "select @@identity"; 
				return Convert.ToInt32(cmd.ExecuteScalar());	
			}
			catch
			{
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
			// Rewrites all eleven data columns of the row whose pk_Times equals id. The expected
			// input is therefore an object first filled by one of the GetData overloads and then
			// edited; integer fields never set are written as 0.
			SqlConnection conn = new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				string sql = "update Member_Times set fk_Member=@fk_Member,fk_Product=@fk_Product,TotalTimes=@TotalTimes,SurplusTimes=@SurplusTimes,Amount=@Amount,Remark=@Remark,StatusID=@StatusID,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Times=@pk_Times";
				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
				cmd.Parameters["@fk_Member"].Value = _fk_Member;
				cmd.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
				cmd.Parameters["@fk_Product"].Value = _fk_Product;
				cmd.Parameters.Add(new SqlParameter("@TotalTimes", SqlDbType.Int));
				cmd.Parameters["@TotalTimes"].Value = _TotalTimes;
				cmd.Parameters.Add(new SqlParameter("@SurplusTimes", SqlDbType.Int));
				cmd.Parameters["@SurplusTimes"].Value = _SurplusTimes;
				cmd.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
				cmd.Parameters["@Amount"].Value = _Amount;
				cmd.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 50));
				cmd.Parameters["@Remark"].Value = _Remark;
				cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				cmd.Parameters["@StatusID"].Value = _StatusID;
				cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				cmd.Parameters["@CreateUser"].Value = _CreateUser;
				cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				cmd.Parameters["@CreateDate"].Value = _CreateDate;
				cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
				cmd.Parameters.Add(new SqlParameter("@pk_Times", SqlDbType.Int));
				cmd.Parameters["@pk_Times"].Value = id;		    
				// Errors are not caught here and reach the caller after the connection closes. An
				// id that matches no row changes nothing, and nothing reports it.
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
			// The int id is appended as text; for example, 7 gives delete from Member_Times where
			// pk_Times=7. The statement is run through Sql.SqlQuery, and the fields stay as they
			// were.
			Sql.SqlQuery("delete from Member_Times where pk_Times=" + id);			
		}
		
		
		#endregion
	}
}
