/*
 * Holds one row of the Customer_List table in memory and moves it to and from SQL Server. Each
 * column has a private field with a matching get/set property. GetData fills the fields from the
 * row whose pk_Customer equals the given id, while InsertData and UpdateData send every field
 * except the key back as typed parameters. InsertData returns the new key, or 0 when its work
 * throws, and UpdateData overwrites every column of the chosen row, so an edit normally runs
 * GetData, then the setters, then UpdateData. DeleteData removes a row through the Sql helper
 * instead of its own connection.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using SolneLia.Api;

namespace SolneLia.Office.Customer
{
	/// <summary>
	/// Mutable record: a new instance starts with all strings null, ints 0 and bools false until
	/// GetData or the setters fill it, and no method resets the fields, so one instance can be
	/// reused across several calls.
	/// </summary>
	public class List
	{
		/// <summary>
		/// Key of the loaded row. GetData sets it, but InsertData neither reads nor updates it, so
		/// after an insert the caller has to assign the returned key itself if the instance should
		/// carry it.
		/// </summary>
		private int _pk_Customer;
		private int _fk_User;
		private int _fk_Department;
		private int _TypeID;
		private int _StatusID;
		private string _FullName;
		private string _ShortName;
		private string _CustomerType;
		private string _CustomerLevel;
		private string _CustomerProperty;
		private string _CustomerState;
		private string _CustomerSource;
		private string _Industry;
		private string _Nature;
		private string _EmployeNum;
		private string _License;
		private string _Tags;
		private string _Contact;
		private string _Website;
		private string _Email;
		private string _TEL;
		private string _Mobile;
		private string _Fax;
		private string _Wechat;
		private string _QQ;
		private string _Wangwang;
		private string _Weibo;
		private string _ZipCode;
		private string _Country;
		private string _Province;
		private string _City;
		private string _County;
		private string _Address;
		private string _Remark;
		private string _Description;
		private string _ImagePath;
		private string _FilePath;
		/// <summary>
		/// Dates are kept as text. GetData stores the reader's value through ToString, and a NULL
		/// column becomes an empty string; the writers hand this text to DateTime parameters, so it
		/// has to be text the parameter can convert back to a date.
		/// </summary>
		private string _StartDate;
		private string _EndDate;
		/// <summary>
		/// Read from bit columns through their text form "True" or "False", which Convert.ToBoolean
		/// parses.
		/// </summary>
		private bool _IsStar;
		private bool _IsAlert;
		private string _AlertDate;
		private string _AlertInfo;
		/// <summary>
		/// CreateUser and ModifyUser are plain ints. GetData converts them through text, so a NULL
		/// column gives an empty string that Convert.ToInt32 rejects with a FormatException.
		/// </summary>
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;



		/// <summary>
		/// Setting this property does not choose the row for UpdateData or DeleteData; both take
		/// the key as an argument instead.
		/// </summary>
		public int pk_Customer
		{
			get {return _pk_Customer;}
			set {_pk_Customer = value;}
		}
		public int fk_User
		{
			get {return _fk_User;}
			set {_fk_User = value;}
		}
		public int fk_Department
		{
			get {return _fk_Department;}
			set {_fk_Department = value;}
		}
		public int TypeID
		{
			get {return _TypeID;}
			set {_TypeID = value;}
		}
		public int StatusID
		{
			get {return _StatusID;}
			set {_StatusID = value;}
		}
		public string FullName
		{
			get {return _FullName;}
			set {_FullName = value;}
		}
		public string ShortName
		{
			get {return _ShortName;}
			set {_ShortName = value;}
		}
		public string CustomerType
		{
			get {return _CustomerType;}
			set {_CustomerType = value;}
		}
		public string CustomerLevel
		{
			get {return _CustomerLevel;}
			set {_CustomerLevel = value;}
		}
		public string CustomerProperty
		{
			get {return _CustomerProperty;}
			set {_CustomerProperty = value;}
		}
		public string CustomerState
		{
			get {return _CustomerState;}
			set {_CustomerState = value;}
		}
		public string CustomerSource
		{
			get {return _CustomerSource;}
			set {_CustomerSource = value;}
		}
		public string Industry
		{
			get {return _Industry;}
			set {_Industry = value;}
		}
		public string Nature
		{
			get {return _Nature;}
			set {_Nature = value;}
		}
		public string EmployeNum
		{
			get {return _EmployeNum;}
			set {_EmployeNum = value;}
		}
		public string License
		{
			get {return _License;}
			set {_License = value;}
		}
		public string Tags
		{
			get {return _Tags;}
			set {_Tags = value;}
		}
		public string Contact
		{
			get {return _Contact;}
			set {_Contact = value;}
		}
		public string Website
		{
			get {return _Website;}
			set {_Website = value;}
		}
		public string Email
		{
			get {return _Email;}
			set {_Email = value;}
		}
		public string TEL
		{
			get {return _TEL;}
			set {_TEL = value;}
		}
		public string Mobile
		{
			get {return _Mobile;}
			set {_Mobile = value;}
		}
		public string Fax
		{
			get {return _Fax;}
			set {_Fax = value;}
		}
		public string Wechat
		{
			get {return _Wechat;}
			set {_Wechat = value;}
		}
		public string QQ
		{
			get {return _QQ;}
			set {_QQ = value;}
		}
		public string Wangwang
		{
			get {return _Wangwang;}
			set {_Wangwang = value;}
		}
		public string Weibo
		{
			get {return _Weibo;}
			set {_Weibo = value;}
		}
		public string ZipCode
		{
			get {return _ZipCode;}
			set {_ZipCode = value;}
		}
		public string Country
		{
			get {return _Country;}
			set {_Country = value;}
		}
		public string Province
		{
			get {return _Province;}
			set {_Province = value;}
		}
		public string City
		{
			get {return _City;}
			set {_City = value;}
		}
		public string County
		{
			get {return _County;}
			set {_County = value;}
		}
		public string Address
		{
			get {return _Address;}
			set {_Address = value;}
		}
		public string Remark
		{
			get {return _Remark;}
			set {_Remark = value;}
		}
		public string Description
		{
			get {return _Description;}
			set {_Description = value;}
		}
		public string ImagePath
		{
			get {return _ImagePath;}
			set {_ImagePath = value;}
		}
		public string FilePath
		{
			get {return _FilePath;}
			set {_FilePath = value;}
		}
		public string StartDate
		{
			get {return _StartDate;}
			set {_StartDate = value;}
		}
		public string EndDate
		{
			get {return _EndDate;}
			set {_EndDate = value;}
		}
		public bool IsStar
		{
			get {return _IsStar;}
			set {_IsStar = value;}
		}
		public bool IsAlert
		{
			get {return _IsAlert;}
			set {_IsAlert = value;}
		}
		public string AlertDate
		{
			get {return _AlertDate;}
			set {_AlertDate = value;}
		}
		public string AlertInfo
		{
			get {return _AlertInfo;}
			set {_AlertInfo = value;}
		}
		public int CreateUser
		{
			get {return _CreateUser;}
			set {_CreateUser = value;}
		}
		public string CreateDate
		{
			get {return _CreateDate;}
			set {_CreateDate = value;}
		}
		public int ModifyUser
		{
			get {return _ModifyUser;}
			set {_ModifyUser = value;}
		}
		public string ModifyDate
		{
			get {return _ModifyDate;}
			set {_ModifyDate = value;}
		}



		/// <summary>
		/// Loads the row with the given key into the fields. If no row matches, reader.Read()
		/// returns false and every field keeps its previous value, so a fresh instance shows a miss
		/// only as pk_Customer staying 0. Exceptions propagate to the caller after the finally
		/// block closes the connection.
		/// </summary>
		public void GetData (int id)
		{
			// ConnString is called before the try, so if it throws there is no connection yet and
			// nothing to close.
			SqlConnection connection = new SqlConnection(Connection.ConnString());
			try
			{
				connection.Open();
				string sql;
				sql = "select * from Customer_List where pk_Customer=@pk_Customer";
				SqlCommand command = new SqlCommand(sql, connection);
				// The key is bound as an Int parameter instead of being placed in the statement
				// text.
				command.Parameters.Add(new SqlParameter("@pk_Customer",SqlDbType.Int));
				command.Parameters["@pk_Customer"].Value = id;
				SqlDataReader reader = command.ExecuteReader();
				// Only the first returned row is read, and any further rows are ignored.
				if (reader.Read())
				{
					// Numeric columns go through ToString and then Convert.ToInt32. A NULL column
					// yields DBNull, whose text is empty, and Convert.ToInt32("") throws
					// FormatException, so the fields assigned before that point are already
					// overwritten when the exception leaves.
					_pk_Customer = Convert.ToInt32(reader["pk_Customer"].ToString());
					_fk_User = Convert.ToInt32(reader["fk_User"].ToString());
					_fk_Department = Convert.ToInt32(reader["fk_Department"].ToString());
					_TypeID = Convert.ToInt32(reader["TypeID"].ToString());
					_StatusID = Convert.ToInt32(reader["StatusID"].ToString());
					// String columns use ToString, so a NULL becomes an empty string rather than
					// null, and the properties hold no nulls after a successful load.
					_FullName = reader["FullName"].ToString();
					_ShortName = reader["ShortName"].ToString();
					_CustomerType = reader["CustomerType"].ToString();
					_CustomerLevel = reader["CustomerLevel"].ToString();
					_CustomerProperty = reader["CustomerProperty"].ToString();
					_CustomerState = reader["CustomerState"].ToString();
					_CustomerSource = reader["CustomerSource"].ToString();
					_Industry = reader["Industry"].ToString();
					_Nature = reader["Nature"].ToString();
					_EmployeNum = reader["EmployeNum"].ToString();
					_License = reader["License"].ToString();
					_Tags = reader["Tags"].ToString();
					_Contact = reader["Contact"].ToString();
					_Website = reader["Website"].ToString();
					_Email = reader["Email"].ToString();
					_TEL = reader["TEL"].ToString();
					_Mobile = reader["Mobile"].ToString();
					_Fax = reader["Fax"].ToString();
					_Wechat = reader["Wechat"].ToString();
					_QQ = reader["QQ"].ToString();
					_Wangwang = reader["Wangwang"].ToString();
					_Weibo = reader["Weibo"].ToString();
					_ZipCode = reader["ZipCode"].ToString();
					_Country = reader["Country"].ToString();
					_Province = reader["Province"].ToString();
					_City = reader["City"].ToString();
					_County = reader["County"].ToString();
					_Address = reader["Address"].ToString();
					_Remark = reader["Remark"].ToString();
					_Description = reader["Description"].ToString();
					_ImagePath = reader["ImagePath"].ToString();
					_FilePath = reader["FilePath"].ToString();
					// Date columns are formatted to text by ToString, and an empty string stands
					// for NULL.
					_StartDate = reader["StartDate"].ToString();
					_EndDate = reader["EndDate"].ToString();
					// A NULL bit column gives "", which Convert.ToBoolean cannot parse, so the
					// load stops with a FormatException.
					_IsStar = Convert.ToBoolean(reader["IsStar"].ToString());
					_IsAlert = Convert.ToBoolean(reader["IsAlert"].ToString());
					_AlertDate = reader["AlertDate"].ToString();
					_AlertInfo = reader["AlertInfo"].ToString();
					_CreateUser = Convert.ToInt32(reader["CreateUser"].ToString());
					_CreateDate = reader["CreateDate"].ToString();
					_ModifyUser = Convert.ToInt32(reader["ModifyUser"].ToString());
					_ModifyDate = reader["ModifyDate"].ToString();
				}
			}
			finally
			{
				// Closing the connection also ends the reader, which is not closed separately.
				connection.Close();
			}
		}

		/// <summary>
		/// Inserts a new row from the current field values and returns its identity key. Any
		/// exception inside the try, such as a null string property, date text that cannot be
		/// converted, or a constraint violation, is discarded and turns into 0. pk_Customer is
		/// absent from the column list, so the database supplies the key.
		/// </summary>
		public int InsertData()
		{
			SqlConnection connection = new SqlConnection(Connection.ConnString());
			try
			{
				connection.Open();
				string sql;
				// Parameters are matched by name, not by position, but every @name in this text
				// needs a matching parameter added below, or execution fails.
				sql = "insert into Customer_List(fk_User,fk_Department,TypeID,StatusID,FullName,ShortName,CustomerType,CustomerLevel,CustomerProperty,CustomerState,CustomerSource,Industry,Nature,EmployeNum,License,Tags,Contact,Website,Email,TEL,Mobile,Fax,Wechat,QQ,Wangwang,Weibo,ZipCode,Country,Province,City,County,Address,Remark,Description,ImagePath,FilePath,StartDate,EndDate,IsStar,IsAlert,AlertDate,AlertInfo,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@FullName,@ShortName,@CustomerType,@CustomerLevel,@CustomerProperty,@CustomerState,@CustomerSource,@Industry,@Nature,@EmployeNum,@License,@Tags,@Contact,@Website,@Email,@TEL,@Mobile,@Fax,@Wechat,@QQ,@Wangwang,@Weibo,@ZipCode,@Country,@Province,@City,@County,@Address,@Remark,@Description,@ImagePath,@FilePath,@StartDate,@EndDate,@IsStar,@IsAlert,@AlertDate,@AlertInfo,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand command = new SqlCommand(sql, connection);
				command.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int));
				command.Parameters["@fk_User"].Value = _fk_User;
				command.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int));
				command.Parameters["@fk_Department"].Value = _fk_Department;
				command.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
				command.Parameters["@TypeID"].Value = _TypeID;
				command.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
				command.Parameters["@StatusID"].Value = _StatusID;
				// The size on each NVarChar parameter caps what is sent: SqlClient truncates a
				// longer input value to that many characters, so a 120-character FullName is
				// stored as its first 100 with no error.
				command.Parameters.Add(new SqlParameter("@FullName",SqlDbType.NVarChar,100));
				// A null string leaves the parameter without a value, and SqlClient then rejects
				// the command for a missing parameter. Every string property must therefore be
				// non-null: GetData leaves empty strings, but a new instance still holds nulls.
				command.Parameters["@FullName"].Value = _FullName;
				command.Parameters.Add(new SqlParameter("@ShortName",SqlDbType.NVarChar,50));
				command.Parameters["@ShortName"].Value = _ShortName;
				command.Parameters.Add(new SqlParameter("@CustomerType",SqlDbType.NVarChar,50));
				command.Parameters["@CustomerType"].Value = _CustomerType;
				// Only 10 characters survive here. For example, "ABCDEFGHIJKL" is sent as
				// "ABCDEFGHIJ".
				command.Parameters.Add(new SqlParameter("@CustomerLevel",SqlDbType.NVarChar,10));
				command.Parameters["@CustomerLevel"].Value = _CustomerLevel;
				command.Parameters.Add(new SqlParameter("@CustomerProperty",SqlDbType.NVarChar,50));
				command.Parameters["@CustomerProperty"].Value = _CustomerProperty;
				command.Parameters.Add(new SqlParameter("@CustomerState",SqlDbType.NVarChar,50));
				command.Parameters["@CustomerState"].Value = _CustomerState;
				command.Parameters.Add(new SqlParameter("@CustomerSource",SqlDbType.NVarChar,50));
				command.Parameters["@CustomerSource"].Value = _CustomerSource;
				command.Parameters.Add(new SqlParameter("@Industry",SqlDbType.NVarChar,50));
				command.Parameters["@Industry"].Value = _Industry;
				command.Parameters.Add(new SqlParameter("@Nature",SqlDbType.NVarChar,50));
				command.Parameters["@Nature"].Value = _Nature;
				command.Parameters.Add(new SqlParameter("@EmployeNum",SqlDbType.NVarChar,50));
				command.Parameters["@EmployeNum"].Value = _EmployeNum;
				command.Parameters.Add(new SqlParameter("@License",SqlDbType.NVarChar,100));
				command.Parameters["@License"].Value = _License;
				command.Parameters.Add(new SqlParameter("@Tags",SqlDbType.NVarChar,200));
				command.Parameters["@Tags"].Value = _Tags;
				command.Parameters.Add(new SqlParameter("@Contact",SqlDbType.NVarChar,50));
				command.Parameters["@Contact"].Value = _Contact;
				command.Parameters.Add(new SqlParameter("@Website",SqlDbType.NVarChar,100));
				command.Parameters["@Website"].Value = _Website;
				command.Parameters.Add(new SqlParameter("@Email",SqlDbType.NVarChar,100));
				command.Parameters["@Email"].Value = _Email;
				command.Parameters.Add(new SqlParameter("@TEL",SqlDbType.NVarChar,50));
				command.Parameters["@TEL"].Value = _TEL;
				command.Parameters.Add(new SqlParameter("@Mobile",SqlDbType.NVarChar,50));
				command.Parameters["@Mobile"].Value = _Mobile;
				command.Parameters.Add(new SqlParameter("@Fax",SqlDbType.NVarChar,50));
				command.Parameters["@Fax"].Value = _Fax;
				command.Parameters.Add(new SqlParameter("@Wechat",SqlDbType.NVarChar,50));
				command.Parameters["@Wechat"].Value = _Wechat;
				command.Parameters.Add(new SqlParameter("@QQ",SqlDbType.NVarChar,50));
				command.Parameters["@QQ"].Value = _QQ;
				command.Parameters.Add(new SqlParameter("@Wangwang",SqlDbType.NVarChar,50));
				command.Parameters["@Wangwang"].Value = _Wangwang;
				command.Parameters.Add(new SqlParameter("@Weibo",SqlDbType.NVarChar,50));
				command.Parameters["@Weibo"].Value = _Weibo;
				command.Parameters.Add(new SqlParameter("@ZipCode",SqlDbType.NVarChar,50));
				command.Parameters["@ZipCode"].Value = _ZipCode;
				command.Parameters.Add(new SqlParameter("@Country",SqlDbType.NVarChar,50));
				command.Parameters["@Country"].Value = _Country;
				command.Parameters.Add(new SqlParameter("@Province",SqlDbType.NVarChar,50));
				command.Parameters["@Province"].Value = _Province;
				command.Parameters.Add(new SqlParameter("@City",SqlDbType.NVarChar,50));
				command.Parameters["@City"].Value = _City;
				command.Parameters.Add(new SqlParameter("@County",SqlDbType.NVarChar,50));
				command.Parameters["@County"].Value = _County;
				command.Parameters.Add(new SqlParameter("@Address",SqlDbType.NVarChar,500));
				command.Parameters["@Address"].Value = _Address;
				command.Parameters.Add(new SqlParameter("@Remark",SqlDbType.NVarChar,500));
				command.Parameters["@Remark"].Value = _Remark;
				// A size of -1 marks nvarchar(max), so Description is sent without truncation.
				command.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,-1));
				command.Parameters["@Description"].Value = _Description;
				command.Parameters.Add(new SqlParameter("@ImagePath",SqlDbType.NVarChar,200));
				command.Parameters["@ImagePath"].Value = _ImagePath;
				command.Parameters.Add(new SqlParameter("@FilePath",SqlDbType.NVarChar,200));
				command.Parameters["@FilePath"].Value = _FilePath;
				// The text in _StartDate is handed to a DateTime parameter. An empty string cannot
				// be converted, so the command fails and the method returns 0.
				command.Parameters.Add(new SqlParameter("@StartDate",SqlDbType.DateTime));
				command.Parameters["@StartDate"].Value = _StartDate;
				command.Parameters.Add(new SqlParameter("@EndDate",SqlDbType.DateTime));
				command.Parameters["@EndDate"].Value = _EndDate;
				// Bool fields map directly to bit parameters.
				command.Parameters.Add(new SqlParameter("@IsStar",SqlDbType.Bit));
				command.Parameters["@IsStar"].Value = _IsStar;
				command.Parameters.Add(new SqlParameter("@IsAlert",SqlDbType.Bit));
				command.Parameters["@IsAlert"].Value = _IsAlert;
				command.Parameters.Add(new SqlParameter("@AlertDate",SqlDbType.DateTime));
				command.Parameters["@AlertDate"].Value = _AlertDate;
				command.Parameters.Add(new SqlParameter("@AlertInfo",SqlDbType.NVarChar,500));
				command.Parameters["@AlertInfo"].Value = _AlertInfo;
				command.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
				command.Parameters["@CreateUser"].Value = _CreateUser;
				command.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
				command.Parameters["@CreateDate"].Value = _CreateDate;
				command.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
				command.Parameters["@ModifyUser"].Value = _ModifyUser;
				command.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
				command.Parameters["@ModifyDate"].Value = _ModifyDate;
				// Runs the insert. The affected-row count is not checked; a failure shows up only
				// as an exception.
				command.ExecuteNonQuery();
				// Reusing the same command and the still-open connection matters, because
				// @@identity reports the last identity value produced in this session, including
				// any produced by triggers. The old parameters stay attached but are not
				// referenced by the new text.
				command.CommandText = "select @@identity";
				// ExecuteScalar returns the identity as a numeric object, and Convert.ToInt32
				// narrows it to the int key.
				Int32 id = Convert.ToInt32(command.ExecuteScalar());
				return id;
			}
			catch
			{
				// Every failure from Open onward ends here, so callers must treat 0 as "not
				// inserted"; the exception detail is lost.
				return 0;
			}
			finally
			{
				// Runs after the return in try and after the return in catch alike, so the
				// connection is closed on every path.
				connection.Close();
			}
		}

		/// <summary>
		/// Writes every field except pk_Customer to the row whose key is id, including CreateUser
		/// and CreateDate, so every property must hold the value to keep. Loading the row with
		/// GetData first preserves the columns left unchanged. There is no catch here: a null
		/// string property or date text that cannot be converted reaches the caller after the
		/// connection closes.
		/// </summary>
		public void UpdateData (int id)
		{
			SqlConnection connection = new SqlConnection(Connection.ConnString());
			try
			{
				connection.Open();
				string sql;
				sql = "update Customer_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,FullName=@FullName,ShortName=@ShortName,CustomerType=@CustomerType,CustomerLevel=@CustomerLevel,CustomerProperty=@CustomerProperty,CustomerState=@CustomerState,CustomerSource=@CustomerSource,Industry=@Industry,Nature=@Nature,EmployeNum=@EmployeNum,License=@License,Tags=@Tags,Contact=@Contact,Website=@Website,Email=@Email,TEL=@TEL,Mobile=@Mobile,Fax=@Fax,Wechat=@Wechat,QQ=@QQ,Wangwang=@Wangwang,Weibo=@Weibo,ZipCode=@ZipCode,Country=@Country,Province=@Province,City=@City,County=@County,Address=@Address,Remark=@Remark,Description=@Description,ImagePath=@ImagePath,FilePath=@FilePath,StartDate=@StartDate,EndDate=@EndDate,IsStar=@IsStar,IsAlert=@IsAlert,AlertDate=@AlertDate,AlertInfo=@AlertInfo,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Customer=@pk_Customer";
				SqlCommand command = new SqlCommand(sql, connection);
				command.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int));
				command.Parameters["@fk_User"].Value = _fk_User;
				command.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int));
				command.Parameters["@fk_Department"].Value = _fk_Department;
				command.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
				command.Parameters["@TypeID"].Value = _TypeID;
				command.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
				command.Parameters["@StatusID"].Value = _StatusID;
				// The same sizes as in InsertData apply, so a value longer than its size is
				// truncated here too.
				command.Parameters.Add(new SqlParameter("@FullName",SqlDbType.NVarChar,100));
				command.Parameters["@FullName"].Value = _FullName;
				command.Parameters.Add(new SqlParameter("@ShortName",SqlDbType.NVarChar,50));
				command.Parameters["@ShortName"].Value = _ShortName;
				command.Parameters.Add(new SqlParameter("@CustomerType",SqlDbType.NVarChar,50));
				command.Parameters["@CustomerType"].Value = _CustomerType;
				command.Parameters.Add(new SqlParameter("@CustomerLevel",SqlDbType.NVarChar,10));
				command.Parameters["@CustomerLevel"].Value = _CustomerLevel;
				command.Parameters.Add(new SqlParameter("@CustomerProperty",SqlDbType.NVarChar,50));
				command.Parameters["@CustomerProperty"].Value = _CustomerProperty;
				command.Parameters.Add(new SqlParameter("@CustomerState",SqlDbType.NVarChar,50));
				command.Parameters["@CustomerState"].Value = _CustomerState;
				command.Parameters.Add(new SqlParameter("@CustomerSource",SqlDbType.NVarChar,50));
				command.Parameters["@CustomerSource"].Value = _CustomerSource;
				command.Parameters.Add(new SqlParameter("@Industry",SqlDbType.NVarChar,50));
				command.Parameters["@Industry"].Value = _Industry;
				command.Parameters.Add(new SqlParameter("@Nature",SqlDbType.NVarChar,50));
				command.Parameters["@Nature"].Value = _Nature;
				command.Parameters.Add(new SqlParameter("@EmployeNum",SqlDbType.NVarChar,50));
				command.Parameters["@EmployeNum"].Value = _EmployeNum;
				command.Parameters.Add(new SqlParameter("@License",SqlDbType.NVarChar,100));
				command.Parameters["@License"].Value = _License;
				command.Parameters.Add(new SqlParameter("@Tags",SqlDbType.NVarChar,200));
				command.Parameters["@Tags"].Value = _Tags;
				command.Parameters.Add(new SqlParameter("@Contact",SqlDbType.NVarChar,50));
				command.Parameters["@Contact"].Value = _Contact;
				command.Parameters.Add(new SqlParameter("@Website",SqlDbType.NVarChar,100));
				command.Parameters["@Website"].Value = _Website;
				command.Parameters.Add(new SqlParameter("@Email",SqlDbType.NVarChar,100));
				command.Parameters["@Email"].Value = _Email;
				command.Parameters.Add(new SqlParameter("@TEL",SqlDbType.NVarChar,50));
				command.Parameters["@TEL"].Value = _TEL;
				command.Parameters.Add(new SqlParameter("@Mobile",SqlDbType.NVarChar,50));
				command.Parameters["@Mobile"].Value = _Mobile;
				command.Parameters.Add(new SqlParameter("@Fax",SqlDbType.NVarChar,50));
				command.Parameters["@Fax"].Value = _Fax;
				command.Parameters.Add(new SqlParameter("@Wechat",SqlDbType.NVarChar,50));
				command.Parameters["@Wechat"].Value = _Wechat;
				command.Parameters.Add(new SqlParameter("@QQ",SqlDbType.NVarChar,50));
				command.Parameters["@QQ"].Value = _QQ;
				command.Parameters.Add(new SqlParameter("@Wangwang",SqlDbType.NVarChar,50));
				command.Parameters["@Wangwang"].Value = _Wangwang;
				command.Parameters.Add(new SqlParameter("@Weibo",SqlDbType.NVarChar,50));
				command.Parameters["@Weibo"].Value = _Weibo;
				command.Parameters.Add(new SqlParameter("@ZipCode",SqlDbType.NVarChar,50));
				command.Parameters["@ZipCode"].Value = _ZipCode;
				command.Parameters.Add(new SqlParameter("@Country",SqlDbType.NVarChar,50));
				command.Parameters["@Country"].Value = _Country;
				command.Parameters.Add(new SqlParameter("@Province",SqlDbType.NVarChar,50));
				command.Parameters["@Province"].Value = _Province;
				command.Parameters.Add(new SqlParameter("@City",SqlDbType.NVarChar,50));
				command.Parameters["@City"].Value = _City;
				command.Parameters.Add(new SqlParameter("@County",SqlDbType.NVarChar,50));
				command.Parameters["@County"].Value = _County;
				command.Parameters.Add(new SqlParameter("@Address",SqlDbType.NVarChar,500));
				command.Parameters["@Address"].Value = _Address;
				command.Parameters.Add(new SqlParameter("@Remark",SqlDbType.NVarChar,500));
				command.Parameters["@Remark"].Value = _Remark;
				command.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,-1));
				command.Parameters["@Description"].Value = _Description;
				command.Parameters.Add(new SqlParameter("@ImagePath",SqlDbType.NVarChar,200));
				command.Parameters["@ImagePath"].Value = _ImagePath;
				command.Parameters.Add(new SqlParameter("@FilePath",SqlDbType.NVarChar,200));
				command.Parameters["@FilePath"].Value = _FilePath;
				command.Parameters.Add(new SqlParameter("@StartDate",SqlDbType.DateTime));
				command.Parameters["@StartDate"].Value = _StartDate;
				command.Parameters.Add(new SqlParameter("@EndDate",SqlDbType.DateTime));
				command.Parameters["@EndDate"].Value = _EndDate;
				command.Parameters.Add(new SqlParameter("@IsStar",SqlDbType.Bit));
				command.Parameters["@IsStar"].Value = _IsStar;
				command.Parameters.Add(new SqlParameter("@IsAlert",SqlDbType.Bit));
				command.Parameters["@IsAlert"].Value = _IsAlert;
				command.Parameters.Add(new SqlParameter("@AlertDate",SqlDbType.DateTime));
				command.Parameters["@AlertDate"].Value = _AlertDate;
				command.Parameters.Add(new SqlParameter("@AlertInfo",SqlDbType.NVarChar,500));
				command.Parameters["@AlertInfo"].Value = _AlertInfo;
				command.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
				command.Parameters["@CreateUser"].Value = _CreateUser;
				command.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
				command.Parameters["@CreateDate"].Value = _CreateDate;
				command.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
				command.Parameters["@ModifyUser"].Value = _ModifyUser;
				command.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
				command.Parameters["@ModifyDate"].Value = _ModifyDate;
				// The key comes from the argument, not from _pk_Customer, so an instance loaded
				// from one row can write its values over another.
				command.Parameters.Add(new SqlParameter("@pk_Customer",SqlDbType.Int));
				command.Parameters["@pk_Customer"].Value = id;
				// The affected-row count is discarded, so an id that matches no row changes
				// nothing and raises no error.
				command.ExecuteNonQuery();
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Deletes the row with this key through the Sql helper. The int is appended to the
		/// statement in decimal form, so an id of 42 gives "delete from Customer_List where
		/// pk_Customer=42". An id with no row removes nothing, and the instance's fields are not
		/// cleared.
		/// </summary>
		public void DeleteData (int id)
		{
			Sql.SqlQuery("delete from Customer_List where pk_Customer="+id);
		}
	}
}
