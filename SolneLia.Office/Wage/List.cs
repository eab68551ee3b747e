/*
 * Holds one row of the Wage_List table in private fields, exposed through plain get/set
 * properties, and moves that row between the object and the database. GetData fills the fields
 * from the row with a given key. InsertData writes the fields as a new row and returns the
 * generated key, UpdateData writes every field back over the row with a given key, and DeleteData
 * removes a row by key. GetData, InsertData and UpdateData each open their own connection from
 * Connection.ConnString() and close it in a finally block, so the fields are the only state
 * carried between calls. Editing a record means calling GetData, changing properties, then calling
 * UpdateData, because the update rewrites every column.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace SolneLia.Office.Wage
{
	/// <summary>
	/// 员工工资
	/// </summary>
	public class List
	{

		#region 字段定义

        /// <summary>
        /// Set by GetData from the row it reads; InsertData never sends it, and neither does
        /// UpdateData, which targets the row given by its id argument instead.
        /// </summary>
        private int _pk_Wage;
        private int _fk_User;
        private int _fk_Department;
		private int _TypeID;
		private int _StatusID;
		/// <summary>
		/// String fields read back as an empty string when the column is NULL, because GetData
		/// calls ToString on the reader value and DBNull gives an empty string.
		/// </summary>
		private string _FullName;
		private string _DepartmentName;
		private string _TitleName;
		private string _Title;
		private string _Description;
		/// <summary>
		/// Dates are kept as text: GetData stores DateTime.ToString output, and the write methods
		/// pass the string to a DateTime parameter, so a round trip only works if that text parses
		/// back as a date.
		/// </summary>
		private string _StartDate;
		private string _EndDate;
		/// <summary>
		/// Money and day counts are decimals; GetData parses each one from its string form, so a
		/// NULL column makes Convert.ToDecimal throw a FormatException rather than give zero.
		/// </summary>
		private decimal _BaseWage;
		private decimal _WorkDays;
		private decimal _OTWage;
		private decimal _OTDays;
		private decimal _LevelWage;
		private decimal _PerformanceWage;
		private decimal _ReissueWage;
		private decimal _Commission;
		private decimal _Bonus;
		private decimal _Subsidy;
		private decimal _SocialSecurity;
		private decimal _AccumulationFund;
		private decimal _IncomeTax;
		private decimal _Deductions;
		private decimal _Other;
		private string _OtherRemark;
		/// <summary>
		/// Nothing in this class adds up the other amounts into TotalWage; it is stored and written
		/// exactly as the caller sets it.
		/// </summary>
		private decimal _TotalWage;
		/// <summary>
		/// The audit fields are written by both InsertData and UpdateData, so an update sends
		/// whatever values are currently held, including the creation values.
		/// </summary>
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;

		#endregion

		#region 属性定义
		
		/// <summary>
		/// 主键
		/// </summary>
		public int pk_Wage
		{
			get
			{
				return _pk_Wage;
			}
			set
			{
				_pk_Wage = value;
			}
		}

        /// <summary>
		/// 员工主键
		/// </summary>
		public int fk_User
		{
			get
			{
                return _fk_User;
			}
			set
			{
                _fk_User = value;
			}
		}
        
        /// <summary>
		/// 部门主键
		/// </summary>
		public int fk_Department
		{
			get
			{
                return _fk_Department;
			}
			set
			{
                _fk_Department = value;
			}
		}

        /// <summary>
		/// 员工类型
		/// </summary>
		public int TypeID
		{
			get
			{
				return _TypeID;
			}
			set
			{
				_TypeID = value;
			}
		}
        
        /// <summary>
		/// 工资类型
		/// </summary>
		public int StatusID
		{
			get
			{
				return _StatusID;
			}
			set
			{
				_StatusID = value;
			}
		}
        
        /// <summary>
		/// 姓名
		/// </summary>
		public string FullName
		{
			get
			{
				return _FullName;
			}
			set
			{
				_FullName = value;
			}
		}
        
        /// <summary>
		/// 部门
		/// </summary>
		public string DepartmentName
		{
			get
			{
				return _DepartmentName;
			}
			set
			{
				_DepartmentName = value;
			}
		}
        
        /// <summary>
		/// 职位
		/// </summary>
		public string TitleName
		{
			get
			{
				return _TitleName;
			}
			set
			{
				_TitleName = value;
			}
		}
        
        /// <summary>
		/// 职务
		/// </summary>
		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				_Title = value;
			}
		}
        
        /// <summary>
		/// 工作内容
		/// </summary>
		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
			}
		}
        
        /// <summary>
		/// 支付开始日
		/// </summary>
		public string StartDate
		{
			get
			{
				return _StartDate;
			}
			set
			{
				_StartDate = value;
			}
		}
        
        /// <summary>
		/// 支付结束日
		/// </summary>
		public string EndDate
		{
			get
			{
				return _EndDate;
			}
			set
			{
				_EndDate = value;
			}
		}
        
        /// <summary>
		/// 月基础工资
		/// </summary>
		public decimal BaseWage
		{
			get
			{
				return _BaseWage;
			}
			set
			{
				_BaseWage = value;
			}
		}
        
        /// <summary>
		/// 本月天数
		/// </summary>
		public decimal WorkDays
		{
			get
			{
				return _WorkDays;
			}
			set
			{
				_WorkDays = value;
			}
		}
        
        /// <summary>
		/// 月加班工资
		/// </summary>
		public decimal OTWage
		{
			get
			{
				return _OTWage;
			}
			set
			{
				_OTWage = value;
			}
		}
        
        /// <summary>
		/// 加班天数
		/// </summary>
		public decimal OTDays
		{
			get
			{
				return _OTDays;
			}
			set
			{
				_OTDays = value;
			}
		}
        
        /// <summary>
		/// 级别工资
		/// </summary>
		public decimal LevelWage
		{
			get
			{
				return _LevelWage;
			}
			set
			{
				_LevelWage = value;
			}
		}
        
        /// <summary>
		/// 绩效工资
		/// </summary>
		public decimal PerformanceWage
		{
			get
			{
				return _PerformanceWage;
			}
			set
			{
				_PerformanceWage = value;
			}
		}
        
        /// <summary>
		/// 补发工资
		/// </summary>
		public decimal ReissueWage
		{
			get
			{
				return _ReissueWage;
			}
			set
			{
				_ReissueWage = value;
			}
		}
        
        /// <summary>
		/// 佣金/提成/油补
		/// </summary>
		public decimal Commission
		{
			get
			{
				return _Commission;
			}
			set
			{
				_Commission = value;
			}
		}
        
        /// <summary>
		/// 奖金
		/// </summary>
		public decimal Bonus
		{
			get
			{
				return _Bonus;
			}
			set
			{
				_Bonus = value;
			}
		}
        
        /// <summary>
		/// 补贴
		/// </summary>
		public decimal Subsidy
		{
			get
			{
				return _Subsidy;
			}
			set
			{
				_Subsidy = value;
			}
		}
        
        /// <summary>
		/// 社保
		/// </summary>
		public decimal SocialSecurity
		{
			get
			{
				return _SocialSecurity;
			}
			set
			{
				_SocialSecurity = value;
			}
		}
        
        /// <summary>
		/// 住房公积金
		/// </summary>
		public decimal AccumulationFund
		{
			get
			{
				return _AccumulationFund;
			}
			set
			{
				_AccumulationFund = value;
			}
		}
        
        /// <summary>
		/// 所得税
		/// </summary>
		public decimal IncomeTax
		{
			get
			{
				return _IncomeTax;
			}
			set
			{
				_IncomeTax = value;
			}
		}
        
        /// <summary>
		/// 其它扣款
		/// </summary>
		public decimal Deductions
		{
			get
			{
				return _Deductions;
			}
			set
			{
				_Deductions = value;
			}
		}
        
        /// <summary>
		/// 其它
		/// </summary>
		public decimal Other
		{
			get
			{
				return _Other;
			}
			set
			{
				_Other = value;
			}
		}
        
        /// <summary>
		/// 备注
		/// </summary>
		public string OtherRemark
		{
			get
			{
				return _OtherRemark;
			}
			set
			{
				_OtherRemark = value;
			}
		}
        
        /// <summary>
		/// 总计
		/// </summary>
		public decimal TotalWage
		{
			get
			{
				return _TotalWage;
			}
			set
			{
				_TotalWage = value;
			}
		}
        
        /// <summary>
		/// 创建人(User_List.pk_User)
		/// </summary>
		public int CreateUser
		{
			get
			{
				return _CreateUser;
			}
			set
			{
				_CreateUser = value;
			}
		}
        
        /// <summary>
		/// 创建时间
		/// </summary>
		public string CreateDate
		{
			get
			{
				return _CreateDate;
			}
			set
			{
				_CreateDate = value;
			}
		}
        
        /// <summary>
		/// 修改人(User_List.pk_User)
		/// </summary>
		public int ModifyUser
		{
			get
			{
				return _ModifyUser;
			}
			set
			{
				_ModifyUser = value;
			}
		}
        
        /// <summary>
		/// 修改时间
		/// </summary>
		public string ModifyDate
		{
			get
			{
				return _ModifyDate;
			}
			set
			{
				_ModifyDate = value;
			}
		}

		#endregion

		#region 类方法

		/// <summary>
		/// 赋值
		/// </summary>
		public void GetData(int id)
		{
			// Each call builds a new connection, so GetData can be called again to reload the same
			// object from another row.
			SqlConnection conn=new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				// The key is passed as a typed Int parameter rather than joined into the SQL text.
				string sql="select * from Wage_List where pk_Wage=@pk_Wage";
				SqlCommand cmd=new SqlCommand(sql,conn);
				cmd.Parameters.Add(new SqlParameter("@pk_Wage",SqlDbType.Int));
				cmd.Parameters["@pk_Wage"].Value=id;
				SqlDataReader dr=cmd.ExecuteReader();
				// Only the first row is read; when no row matches, Read returns false and every
				// field keeps its earlier value, so a missing key is not reported to the caller.
				if(dr.Read())
				{
					// Each column goes through ToString and then Convert, so a NULL in any int
					// column becomes an empty string and makes Convert.ToInt32 throw. The
					// exception leaves the fields after this point unassigned and passes to the
					// caller once the finally block has run.
					_pk_Wage=Convert.ToInt32(dr["pk_Wage"].ToString());
					_fk_User=Convert.ToInt32(dr["fk_User"].ToString());
					_fk_Department=Convert.ToInt32(dr["fk_Department"].ToString());
					_TypeID=Convert.ToInt32(dr["TypeID"].ToString());
					_StatusID=Convert.ToInt32(dr["StatusID"].ToString());
					// Text columns need no conversion; they are copied as strings, and NULL
					// becomes an empty string.
					_FullName=dr["FullName"].ToString();
					_DepartmentName=dr["DepartmentName"].ToString();
					_TitleName=dr["TitleName"].ToString();
					_Title=dr["Title"].ToString();
					_Description=dr["Description"].ToString();
					// The date column becomes text in the current culture's format, for example a
					// stored 2024-03-01 turns into that culture's date-and-time string. The write
					// methods later parse this text back.
					_StartDate=dr["StartDate"].ToString();
					_EndDate=dr["EndDate"].ToString();
					// A stored 4500.00 becomes the string "4500.00", which Convert.ToDecimal
					// parses back to 4500.00 under the current culture.
					_BaseWage=Convert.ToDecimal(dr["BaseWage"].ToString());
					_WorkDays=Convert.ToDecimal(dr["WorkDays"].ToString());
					_OTWage=Convert.ToDecimal(dr["OTWage"].ToString());
					_OTDays=Convert.ToDecimal(dr["OTDays"].ToString());
					_LevelWage=Convert.ToDecimal(dr["LevelWage"].ToString());
					_PerformanceWage=Convert.ToDecimal(dr["PerformanceWage"].ToString());
					_ReissueWage=Convert.ToDecimal(dr["ReissueWage"].ToString());
					_Commission=Convert.ToDecimal(dr["Commission"].ToString());
					_Bonus=Convert.ToDecimal(dr["Bonus"].ToString());
					_Subsidy=Convert.ToDecimal(dr["Subsidy"].ToString());
					_SocialSecurity=Convert.ToDecimal(dr["SocialSecurity"].ToString());
					_AccumulationFund=Convert.ToDecimal(dr["AccumulationFund"].ToString());
					_IncomeTax=Convert.ToDecimal(dr["IncomeTax"].ToString());
					_Deductions=Convert.ToDecimal(dr["Deductions"].ToString());
					_Other=Convert.ToDecimal(dr["Other"].ToString());
					_OtherRemark=dr["OtherRemark"].ToString();
					_TotalWage=Convert.ToDecimal(dr["TotalWage"].ToString());
					_CreateUser=Convert.ToInt32(dr["CreateUser"].ToString());
					_CreateDate=dr["CreateDate"].ToString();
					_ModifyUser=Convert.ToInt32(dr["ModifyUser"].ToString());
					_ModifyDate=dr["ModifyDate"].ToString();
				}
			}
			finally
			{
				// The connection is closed on success, on a conversion failure and when no row is
				// found, which also closes the open reader.
				conn.Close();
			}
		}

		/// <summary>
		/// 插入
		/// </summary>
		public int InsertData()
		{
			// Unlike GetData and UpdateData, this method catches its own failures and reports them
			// through the return value.
			SqlConnection conn=new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				// pk_Wage is left out of the column list, so the database assigns the key; the
				// method reads it back afterwards.
				string sql="insert into Wage_List(fk_User,fk_Department,TypeID,StatusID,FullName,DepartmentName,TitleName,Title,Description,StartDate,EndDate,BaseWage,WorkDays,OTWage,OTDays,LevelWage,PerformanceWage,ReissueWage,Commission,Bonus,Subsidy,SocialSecurity,AccumulationFund,IncomeTax,Deductions,Other,OtherRemark,TotalWage,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@FullName,@DepartmentName,@TitleName,@Title,@Description,@StartDate,@EndDate,@BaseWage,@WorkDays,@OTWage,@OTDays,@LevelWage,@PerformanceWage,@ReissueWage,@Commission,@Bonus,@Subsidy,@SocialSecurity,@AccumulationFund,@IncomeTax,@Deductions,@Other,@OtherRemark,@TotalWage,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand cmd=new SqlCommand(sql,conn);
                // Parameters are added and then assigned by name one at a time; the names must
                // match the placeholders in the SQL text exactly, or execution fails.
                cmd.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value=_fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value=_fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value=_TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value=_StatusID;
                // The size caps the text sent. SqlClient cuts a longer input string to this
                // length, so a 12-character name is stored as its first 10 characters. The same
                // holds for the other NVarChar sizes: 20, 10, 100, 1000 and 100.
                cmd.Parameters.Add(new SqlParameter("@FullName",SqlDbType.NVarChar,10));
                cmd.Parameters["@FullName"].Value=_FullName;
                cmd.Parameters.Add(new SqlParameter("@DepartmentName",SqlDbType.NVarChar,20));
                cmd.Parameters["@DepartmentName"].Value=_DepartmentName;
                cmd.Parameters.Add(new SqlParameter("@TitleName",SqlDbType.NVarChar,10));
                cmd.Parameters["@TitleName"].Value=_TitleName;
                cmd.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
                cmd.Parameters["@Title"].Value=_Title;
                cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,1000));
                cmd.Parameters["@Description"].Value=_Description;
                // The value is a string while the parameter type is DateTime. SqlClient converts
                // it when the command runs, and text that does not parse as a date makes the
                // insert throw, which the catch below turns into 0.
                cmd.Parameters.Add(new SqlParameter("@StartDate",SqlDbType.DateTime));
                cmd.Parameters["@StartDate"].Value=_StartDate;
                cmd.Parameters.Add(new SqlParameter("@EndDate",SqlDbType.DateTime));
                cmd.Parameters["@EndDate"].Value=_EndDate;
                // No precision or scale is set on the decimal parameters, so SqlClient derives
                // them from each value it sends.
                cmd.Parameters.Add(new SqlParameter("@BaseWage",SqlDbType.Decimal));
                cmd.Parameters["@BaseWage"].Value=_BaseWage;
                cmd.Parameters.Add(new SqlParameter("@WorkDays",SqlDbType.Decimal));
                cmd.Parameters["@WorkDays"].Value=_WorkDays;
                cmd.Parameters.Add(new SqlParameter("@OTWage",SqlDbType.Decimal));
                cmd.Parameters["@OTWage"].Value=_OTWage;
                cmd.Parameters.Add(new SqlParameter("@OTDays",SqlDbType.Decimal));
                cmd.Parameters["@OTDays"].Value=_OTDays;
                cmd.Parameters.Add(new SqlParameter("@LevelWage",SqlDbType.Decimal));
                cmd.Parameters["@LevelWage"].Value=_LevelWage;
                cmd.Parameters.Add(new SqlParameter("@PerformanceWage",SqlDbType.Decimal));
                cmd.Parameters["@PerformanceWage"].Value=_PerformanceWage;
                cmd.Parameters.Add(new SqlParameter("@ReissueWage",SqlDbType.Decimal));
                cmd.Parameters["@ReissueWage"].Value=_ReissueWage;
                cmd.Parameters.Add(new SqlParameter("@Commission",SqlDbType.Decimal));
                cmd.Parameters["@Commission"].Value=_Commission;
                cmd.Parameters.Add(new SqlParameter("@Bonus",SqlDbType.Decimal));
                cmd.Parameters["@Bonus"].Value=_Bonus;
                cmd.Parameters.Add(new SqlParameter("@Subsidy",SqlDbType.Decimal));
                cmd.Parameters["@Subsidy"].Value=_Subsidy;
                cmd.Parameters.Add(new SqlParameter("@SocialSecurity",SqlDbType.Decimal));
                cmd.Parameters["@SocialSecurity"].Value=_SocialSecurity;
                cmd.Parameters.Add(new SqlParameter("@AccumulationFund",SqlDbType.Decimal));
                cmd.Parameters["@AccumulationFund"].Value=_AccumulationFund;
                cmd.Parameters.Add(new SqlParameter("@IncomeTax",SqlDbType.Decimal));
                cmd.Parameters["@IncomeTax"].Value=_IncomeTax;
                cmd.Parameters.Add(new SqlParameter("@Deductions",SqlDbType.Decimal));
                cmd.Parameters["@Deductions"].Value=_Deductions;
                cmd.Parameters.Add(new SqlParameter("@Other",SqlDbType.Decimal));
                cmd.Parameters["@Other"].Value=_Other;
                cmd.Parameters.Add(new SqlParameter("@OtherRemark",SqlDbType.NVarChar,100));
                cmd.Parameters["@OtherRemark"].Value=_OtherRemark;
                cmd.Parameters.Add(new SqlParameter("@TotalWage",SqlDbType.Decimal));
                cmd.Parameters["@TotalWage"].Value=_TotalWage;
                cmd.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
                cmd.Parameters["@CreateUser"].Value=_CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value=_CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value=_ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value=_ModifyDate;
				// The insert and the identity query below run on the same open connection, which
				// is what lets the second query see the key produced by the first.
				cmd.ExecuteNonQuery();
				// The same command object is reused with new text; the parameters left attached
				// are not referenced by this query. @@identity gives the last identity value
				// generated on this connection.
				cmd.CommandText="select @@identity";
				// The identity comes back as a numeric value and is narrowed to int; for example,
				// a new row with key 57 returns 57.
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
			catch
			{
				// Any exception, whether from opening the connection, the insert or the identity
				// query, yields 0. Callers treat 0 as failure, since it is never returned on
				// success here.
				return 0;
			}
			finally
			{
				// Runs after either return above, so the connection is closed whether the method
				// returns a key or 0.
				conn.Close();
			}
		}
        
		/// <summary>
		/// 更新
		/// </summary>
		public void UpdateData(int id)
		{
			// No catch here: any failure passes to the caller after the connection is closed, in
			// contrast to InsertData, which returns 0 instead.
			SqlConnection conn=new SqlConnection(Connection.ConnString());
			try
			{
				conn.Open();
				// Every column except the key is overwritten, including CreateUser and CreateDate.
				// An object that was not first loaded with GetData therefore replaces them with 0
				// and whatever is in the string fields.
				string sql="update Wage_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,FullName=@FullName,DepartmentName=@DepartmentName,TitleName=@TitleName,Title=@Title,Description=@Description,StartDate=@StartDate,EndDate=@EndDate,BaseWage=@BaseWage,WorkDays=@WorkDays,OTWage=@OTWage,OTDays=@OTDays,LevelWage=@LevelWage,PerformanceWage=@PerformanceWage,ReissueWage=@ReissueWage,Commission=@Commission,Bonus=@Bonus,Subsidy=@Subsidy,SocialSecurity=@SocialSecurity,AccumulationFund=@AccumulationFund,IncomeTax=@IncomeTax,Deductions=@Deductions,Other=@Other,OtherRemark=@OtherRemark,TotalWage=@TotalWage,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Wage=@pk_Wage";
				SqlCommand cmd=new SqlCommand(sql,conn);
                cmd.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value=_fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value=_fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value=_TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value=_StatusID;
                cmd.Parameters.Add(new SqlParameter("@FullName",SqlDbType.NVarChar,10));
                cmd.Parameters["@FullName"].Value=_FullName;
                cmd.Parameters.Add(new SqlParameter("@DepartmentName",SqlDbType.NVarChar,20));
                cmd.Parameters["@DepartmentName"].Value=_DepartmentName;
                cmd.Parameters.Add(new SqlParameter("@TitleName",SqlDbType.NVarChar,10));
                cmd.Parameters["@TitleName"].Value=_TitleName;
                cmd.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
                cmd.Parameters["@Title"].Value=_Title;
                cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,1000));
                cmd.Parameters["@Description"].Value=_Description;
                cmd.Parameters.Add(new SqlParameter("@StartDate",SqlDbType.DateTime));
                cmd.Parameters["@StartDate"].Value=_StartDate;
                cmd.Parameters.Add(new SqlParameter("@EndDate",SqlDbType.DateTime));
                cmd.Parameters["@EndDate"].Value=_EndDate;
                cmd.Parameters.Add(new SqlParameter("@BaseWage",SqlDbType.Decimal));
                cmd.Parameters["@BaseWage"].Value=_BaseWage;
                cmd.Parameters.Add(new SqlParameter("@WorkDays",SqlDbType.Decimal));
                cmd.Parameters["@WorkDays"].Value=_WorkDays;
                cmd.Parameters.Add(new SqlParameter("@OTWage",SqlDbType.Decimal));
                cmd.Parameters["@OTWage"].Value=_OTWage;
                cmd.Parameters.Add(new SqlParameter("@OTDays",SqlDbType.Decimal));
                cmd.Parameters["@OTDays"].Value=_OTDays;
                cmd.Parameters.Add(new SqlParameter("@LevelWage",SqlDbType.Decimal));
                cmd.Parameters["@LevelWage"].Value=_LevelWage;
                cmd.Parameters.Add(new SqlParameter("@PerformanceWage",SqlDbType.Decimal));
                cmd.Parameters["@PerformanceWage"].Value=_PerformanceWage;
                cmd.Parameters.Add(new SqlParameter("@ReissueWage",SqlDbType.Decimal));
                cmd.Parameters["@ReissueWage"].Value=_ReissueWage;
                cmd.Parameters.Add(new SqlParameter("@Commission",SqlDbType.Decimal));
                cmd.Parameters["@Commission"].Value=_Commission;
                cmd.Parameters.Add(new SqlParameter("@Bonus",SqlDbType.Decimal));
                cmd.Parameters["@Bonus"].Value=_Bonus;
                cmd.Parameters.Add(new SqlParameter("@Subsidy",SqlDbType.Decimal));
                cmd.Parameters["@Subsidy"].Value=_Subsidy;
                cmd.Parameters.Add(new SqlParameter("@SocialSecurity",SqlDbType.Decimal));
                cmd.Parameters["@SocialSecurity"].Value=_SocialSecurity;
                cmd.Parameters.Add(new SqlParameter("@AccumulationFund",SqlDbType.Decimal));
                cmd.Parameters["@AccumulationFund"].Value=_AccumulationFund;
                cmd.Parameters.Add(new SqlParameter("@IncomeTax",SqlDbType.Decimal));
                cmd.Parameters["@IncomeTax"].Value=_IncomeTax;
                cmd.Parameters.Add(new SqlParameter("@Deductions",SqlDbType.Decimal));
                cmd.Parameters["@Deductions"].Value=_Deductions;
                cmd.Parameters.Add(new SqlParameter("@Other",SqlDbType.Decimal));
                cmd.Parameters["@Other"].Value=_Other;
                cmd.Parameters.Add(new SqlParameter("@OtherRemark",SqlDbType.NVarChar,100));
                cmd.Parameters["@OtherRemark"].Value=_OtherRemark;
                cmd.Parameters.Add(new SqlParameter("@TotalWage",SqlDbType.Decimal));
                cmd.Parameters["@TotalWage"].Value=_TotalWage;
                cmd.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
                cmd.Parameters["@CreateUser"].Value=_CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value=_CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value=_ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value=_ModifyDate;
				// The target row comes from the id argument, not from _pk_Wage, so a loaded object
				// can be written over a different row by passing another id.
				cmd.Parameters.Add(new SqlParameter("@pk_Wage",SqlDbType.Int));
				cmd.Parameters["@pk_Wage"].Value=id;
				// If no row has this key, the statement changes nothing and no error is raised;
				// the affected-row count is not checked.
				cmd.ExecuteNonQuery();
			}
			finally
			{
				// Closes the connection both after a normal update and when execution throws.
				conn.Close();
			}
		}
        
		/// <summary>
		/// 删除
		/// </summary>
		public void DeleteData(int id)
		{
			// The integer key is joined into the SQL text, and the statement is handed to
			// Sql.SqlQuery, which handles its own connection. The instance fields are neither used
			// nor cleared.
			Sql.SqlQuery("delete from Wage_List where pk_Wage="+id+"");
		}

		#endregion

	}
}
