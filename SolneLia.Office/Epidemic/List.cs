/*
 * Maps one row of the Epidemic_List table onto an object and reads, inserts, updates and deletes
 * that row. The public properties are plain pass-throughs to private fields. GetData fills the
 * fields from the row whose key matches. InsertData and UpdateData send the fields back as typed
 * SqlClient parameters. Each method opens and closes its own connection, so no connection is held
 * between calls. Because UpdateData writes every column, the usual order to change one row is
 * GetData(id), then set properties, then UpdateData(id).
 */
using System;
using System.Data.SqlClient;
namespace SolneLia.Office.Epidemic
{	
    using String = System.String;
	/// <summary>
	/// Holds the columns of one row as fields. There are no constructors beyond the default one, so
	/// every int, bool and decimal starts at zero or false and every string starts at null until
	/// GetData or the setters fill it.
	/// </summary>
	public class List
	{
		/// <summary>
		/// Filled only by GetData. InsertData returns the new key instead of storing it here, and
		/// UpdateData and DeleteData take the key as an argument, so changing this property does
		/// not pick which row they touch.
		/// </summary>
		private int _pk_Epidemic;
		private int _fk_User;
		private int _fk_Department;
		private int _TypeID;
		private int _StatusID;
		private string _FullName;
		private string _CellPhone;
		private string _IDNumber;
		private string _CarNumber;
		private string _Address;
		private int _Sex;
		private int _Age;
		private decimal _BodyTemp;
		private bool _IsMask;
		private string _MaskRemark;
		private string _WhyOut;
		private string _OutAddress;
		private string _Tracker;
		private string _TouchInfo;
		private string _WhyIn;
		private string _SourceInfo;
		private bool _IsHealth;
		private bool _IsEpidemicArea;
		private string _Remark;
		/// <summary>
		/// InsertData does not send this field: it writes IP.Get() instead. UpdateData does write
		/// this field back.
		/// </summary>
		private string _IPAddress;
		/// <summary>
		/// InsertData always writes an empty string for this column. Only UpdateData sends the
		/// field's value.
		/// </summary>
		private string _Token;
		private string _Handle;
		/// <summary>
		/// This field, CreateDate and ModifyDate hold date text rather than DateTime. GetData
		/// stores the reader's ToString() form, and the write methods pass the text to DateTime
		/// parameters. The text must therefore parse as a date under the current culture when the
		/// command runs.
		/// </summary>
		private string _HandleTime;
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
		public int pk_Epidemic
		{
			get
			{
				return _pk_Epidemic;
			}
			set
			{
				_pk_Epidemic = value;
			}
		}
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
		public string CellPhone
		{
			get
			{
				return _CellPhone;
			}
			set
			{
				_CellPhone = value;
			}
		}
		public string IDNumber
		{
			get
			{
				return _IDNumber;
			}
			set
			{
				_IDNumber = value;
			}
		}
		public string CarNumber
		{
			get
			{
				return _CarNumber;
			}
			set
			{
				_CarNumber = value;
			}
		}
		public string Address
		{
			get
			{
				return _Address;
			}
			set
			{
				_Address = value;
			}
		}
		public int Sex
		{
			get
			{
				return _Sex;
			}
			set
			{
				_Sex = value;
			}
		}
		public int Age
		{
			get
			{
				return _Age;
			}
			set
			{
				_Age = value;
			}
		}
		public decimal BodyTemp
		{
			get
			{
				return _BodyTemp;
			}
			set
			{
				_BodyTemp = value;
			}
		}
		public bool IsMask
		{
			get
			{
				return _IsMask;
			}
			set
			{
				_IsMask = value;
			}
		}
		public string MaskRemark
		{
			get
			{
				return _MaskRemark;
			}
			set
			{
				_MaskRemark = value;
			}
		}
		public string WhyOut
		{
			get
			{
				return _WhyOut;
			}
			set
			{
				_WhyOut = value;
			}
		}
		public string OutAddress
		{
			get
			{
				return _OutAddress;
			}
			set
			{
				_OutAddress = value;
			}
		}
		public string Tracker
		{
			get
			{
				return _Tracker;
			}
			set
			{
				_Tracker = value;
			}
		}
		public string TouchInfo
		{
			get
			{
				return _TouchInfo;
			}
			set
			{
				_TouchInfo = value;
			}
		}
		public string WhyIn
		{
			get
			{
				return _WhyIn;
			}
			set
			{
				_WhyIn = value;
			}
		}
		public string SourceInfo
		{
			get
			{
				return _SourceInfo;
			}
			set
			{
				_SourceInfo = value;
			}
		}
		public bool IsHealth
		{
			get
			{
				return _IsHealth;
			}
			set
			{
				_IsHealth = value;
			}
		}
		public bool IsEpidemicArea
		{
			get
			{
				return _IsEpidemicArea;
			}
			set
			{
				_IsEpidemicArea = value;
			}
		}
		public string Remark
		{
			get
			{
				return _Remark;
			}
			set
			{
				_Remark = value;
			}
		}
		public string IPAddress
		{
			get
			{
				return _IPAddress;
			}
			set
			{
				_IPAddress = value;
			}
		}
		public string Token
		{
			get
			{
				return _Token;
			}
			set
			{
				_Token = value;
			}
		}
		public string Handle
		{
			get
			{
				return _Handle;
			}
			set
			{
				_Handle = value;
			}
		}
		public string HandleTime
		{
			get
			{
				return _HandleTime;
			}
			set
			{
				_HandleTime = value;
			}
		}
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
		/// <summary>
		/// Loads the row whose pk_Epidemic equals id into the fields. If no row matches, Read()
		/// returns false and every field keeps its earlier value, so a missing row gives no error
		/// and no reset. A conversion error or a database error propagates to the caller after the
		/// finally block closes the connection.
		/// </summary>
		public void GetData(int id)
		{
			// Each call builds a new connection from Connection.ConnString(). Nothing is shared
			// between instances or calls.
			SqlConnection dataConnection = new SqlConnection(Connection.ConnString());
			try
			{
				dataConnection.Open();
				string comstr="select * from Epidemic_List where pk_Epidemic=@pk_Epidemic";
				SqlCommand dataCommand=new SqlCommand(comstr,dataConnection);
				// The key is bound as a typed Int parameter rather than joined into the SQL text.
				dataCommand.Parameters.Add(new SqlParameter("@pk_Epidemic",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@pk_Epidemic"].Value=id;
				SqlDataReader dataFilter=dataCommand.ExecuteReader();
				// Only the first row is read. pk_Epidemic is expected to match at most one row.
				if (dataFilter.Read())
				{
					 // Numeric columns go through ToString() and Convert.ToInt32. A NULL in one of
					 // these columns reads as DBNull, whose text is empty, and Convert.ToInt32("")
					 // throws a FormatException. These columns therefore must not be NULL.
					 _pk_Epidemic=Convert.ToInt32(dataFilter["pk_Epidemic"].ToString());
					 _fk_User=Convert.ToInt32(dataFilter["fk_User"].ToString());
					 _fk_Department=Convert.ToInt32(dataFilter["fk_Department"].ToString());
					 _TypeID=Convert.ToInt32(dataFilter["TypeID"].ToString());
					 _StatusID=Convert.ToInt32(dataFilter["StatusID"].ToString());
					 // For string columns, a NULL becomes an empty string here rather than a null
					 // field. That is what lets a loaded object pass through UpdateData without
					 // null parameter values.
					 _FullName=dataFilter["FullName"].ToString();
					 _CellPhone=dataFilter["CellPhone"].ToString();
					 _IDNumber=dataFilter["IDNumber"].ToString();
					 _CarNumber=dataFilter["CarNumber"].ToString();
					 _Address=dataFilter["Address"].ToString();
					 _Sex=Convert.ToInt32(dataFilter["Sex"].ToString());
					 _Age=Convert.ToInt32(dataFilter["Age"].ToString());
					 // The decimal is turned into culture-formatted text and then parsed back in
					 // the same culture. For example, 36.5 round-trips to 36.5. A NULL would
					 // throw, as with the int columns.
					 _BodyTemp=Convert.ToDecimal(dataFilter["BodyTemp"].ToString());
					 // A bit column's value is a bool whose text is "True" or "False", which
					 // Convert.ToBoolean parses. A NULL throws.
					 _IsMask=Convert.ToBoolean(dataFilter["IsMask"].ToString());
					 _MaskRemark=dataFilter["MaskRemark"].ToString();
					 _WhyOut=dataFilter["WhyOut"].ToString();
					 _OutAddress=dataFilter["OutAddress"].ToString();
					 _Tracker=dataFilter["Tracker"].ToString();
					 _TouchInfo=dataFilter["TouchInfo"].ToString();
					 _WhyIn=dataFilter["WhyIn"].ToString();
					 _SourceInfo=dataFilter["SourceInfo"].ToString();
					 _IsHealth=Convert.ToBoolean(dataFilter["IsHealth"].ToString());
					 _IsEpidemicArea=Convert.ToBoolean(dataFilter["IsEpidemicArea"].ToString());
					 _Remark=dataFilter["Remark"].ToString();
					 _IPAddress=dataFilter["IPAddress"].ToString();
					 _Token=dataFilter["Token"].ToString();
					 _Handle=dataFilter["Handle"].ToString();
					 _HandleTime=dataFilter["HandleTime"].ToString();
					 _CreateUser=Convert.ToInt32(dataFilter["CreateUser"].ToString());
					 _CreateDate=dataFilter["CreateDate"].ToString();
					 _ModifyUser=Convert.ToInt32(dataFilter["ModifyUser"].ToString());
					 _ModifyDate=dataFilter["ModifyDate"].ToString();
				}
			}
			finally
			{
				// Runs whether or not the read succeeded, so the connection is released even when
				// a conversion throws partway through the row.
				dataConnection.Close();
			}
		}
		/// <summary>
		/// Inserts the fields as a new row and returns its identity value. Any exception, whether
		/// from opening, conversion or the insert itself, is caught and turned into 0. Callers can
		/// only tell failure apart by a return of 0, not by the reason. pk_Epidemic is not
		/// inserted, so the table must generate it.
		/// </summary>
		public int InsertData()
		{
			SqlConnection dataConnection = new SqlConnection(Connection.ConnString());
			try
			{
				dataConnection.Open();
				// Lists 31 columns. Every column but pk_Epidemic appears, each with a parameter of
				// the same name.
				string comstr="insert into Epidemic_List(fk_User,fk_Department,TypeID,StatusID,FullName,CellPhone,IDNumber,CarNumber,Address,Sex,Age,BodyTemp,IsMask,MaskRemark,WhyOut,OutAddress,Tracker,TouchInfo,WhyIn,SourceInfo,IsHealth,IsEpidemicArea,Remark,IPAddress,Token,Handle,HandleTime,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@FullName,@CellPhone,@IDNumber,@CarNumber,@Address,@Sex,@Age,@BodyTemp,@IsMask,@MaskRemark,@WhyOut,@OutAddress,@Tracker,@TouchInfo,@WhyIn,@SourceInfo,@IsHealth,@IsEpidemicArea,@Remark,@IPAddress,@Token,@Handle,@HandleTime,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand dataCommand=new SqlCommand(comstr,dataConnection);
				dataCommand.Parameters.Add(new SqlParameter("@fk_User",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@fk_User"].Value=_fk_User;
				dataCommand.Parameters.Add(new SqlParameter("@fk_Department",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@fk_Department"].Value=_fk_Department;
				dataCommand.Parameters.Add(new SqlParameter("@TypeID",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@TypeID"].Value=_TypeID;
				dataCommand.Parameters.Add(new SqlParameter("@StatusID",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@StatusID"].Value=_StatusID;
				// The size given to each NVarChar parameter caps the length sent for that column.
				// Each string field must also be non-null: SqlClient treats a null Value as a
				// parameter that was not supplied, not as SQL NULL. In that case the insert fails
				// and this method returns 0.
				dataCommand.Parameters.Add(new SqlParameter("@FullName",System.Data.SqlDbType.NVarChar,50));
				dataCommand.Parameters["@FullName"].Value=_FullName;
				dataCommand.Parameters.Add(new SqlParameter("@CellPhone",System.Data.SqlDbType.NVarChar,50));
				dataCommand.Parameters["@CellPhone"].Value=_CellPhone;
				dataCommand.Parameters.Add(new SqlParameter("@IDNumber",System.Data.SqlDbType.NVarChar,50));
				dataCommand.Parameters["@IDNumber"].Value=_IDNumber;
				dataCommand.Parameters.Add(new SqlParameter("@CarNumber",System.Data.SqlDbType.NVarChar,50));
				dataCommand.Parameters["@CarNumber"].Value=_CarNumber;
				dataCommand.Parameters.Add(new SqlParameter("@Address",System.Data.SqlDbType.NVarChar,200));
				dataCommand.Parameters["@Address"].Value=_Address;
				dataCommand.Parameters.Add(new SqlParameter("@Sex",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@Sex"].Value=_Sex;
				dataCommand.Parameters.Add(new SqlParameter("@Age",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@Age"].Value=_Age;
				dataCommand.Parameters.Add(new SqlParameter("@BodyTemp",System.Data.SqlDbType.Decimal));
				dataCommand.Parameters["@BodyTemp"].Value=_BodyTemp;
				dataCommand.Parameters.Add(new SqlParameter("@IsMask",System.Data.SqlDbType.Bit));
				dataCommand.Parameters["@IsMask"].Value=_IsMask;
				dataCommand.Parameters.Add(new SqlParameter("@MaskRemark",System.Data.SqlDbType.NVarChar,100));
				dataCommand.Parameters["@MaskRemark"].Value=_MaskRemark;
				dataCommand.Parameters.Add(new SqlParameter("@WhyOut",System.Data.SqlDbType.NVarChar,200));
				dataCommand.Parameters["@WhyOut"].Value=_WhyOut;
				dataCommand.Parameters.Add(new SqlParameter("@OutAddress",System.Data.SqlDbType.NVarChar,200));
				dataCommand.Parameters["@OutAddress"].Value=_OutAddress;
				dataCommand.Parameters.Add(new SqlParameter("@Tracker",System.Data.SqlDbType.NVarChar,500));
				dataCommand.Parameters["@Tracker"].Value=_Tracker;
				dataCommand.Parameters.Add(new SqlParameter("@TouchInfo",System.Data.SqlDbType.NVarChar,500));
				dataCommand.Parameters["@TouchInfo"].Value=_TouchInfo;
				dataCommand.Parameters.Add(new SqlParameter("@WhyIn",System.Data.SqlDbType.NVarChar,200));
				dataCommand.Parameters["@WhyIn"].Value=_WhyIn;
				dataCommand.Parameters.Add(new SqlParameter("@SourceInfo",System.Data.SqlDbType.NVarChar,500));
				dataCommand.Parameters["@SourceInfo"].Value=_SourceInfo;
				dataCommand.Parameters.Add(new SqlParameter("@IsHealth",System.Data.SqlDbType.Bit));
				dataCommand.Parameters["@IsHealth"].Value=_IsHealth;
				dataCommand.Parameters.Add(new SqlParameter("@IsEpidemicArea",System.Data.SqlDbType.Bit));
				dataCommand.Parameters["@IsEpidemicArea"].Value=_IsEpidemicArea;
				dataCommand.Parameters.Add(new SqlParameter("@Remark",System.Data.SqlDbType.NVarChar,500));
				dataCommand.Parameters["@Remark"].Value=_Remark;
				dataCommand.Parameters.Add(new SqlParameter("@IPAddress",System.Data.SqlDbType.NVarChar,50));
				// The stored IP address comes from IP.Get() at insert time, not from the IPAddress
				// property.
				dataCommand.Parameters["@IPAddress"].Value=IP.Get();
				dataCommand.Parameters.Add(new SqlParameter("@Token",System.Data.SqlDbType.NVarChar,50));
				// The Token column is always written as an empty string on insert.
				dataCommand.Parameters["@Token"].Value=String.Empty;;
				dataCommand.Parameters.Add(new SqlParameter("@Handle",System.Data.SqlDbType.NVarChar,50));
				dataCommand.Parameters["@Handle"].Value=_Handle;
				dataCommand.Parameters.Add(new SqlParameter("@HandleTime",System.Data.SqlDbType.DateTime));
				// A string is handed to a DateTime parameter. SqlClient converts it when the
				// command runs, and text that does not parse throws, which makes this method
				// return 0.
				dataCommand.Parameters["@HandleTime"].Value=_HandleTime;
				dataCommand.Parameters.Add(new SqlParameter("@CreateUser",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@CreateUser"].Value=_CreateUser;
				dataCommand.Parameters.Add(new SqlParameter("@CreateDate",System.Data.SqlDbType.DateTime));
				dataCommand.Parameters["@CreateDate"].Value=_CreateDate;
				dataCommand.Parameters.Add(new SqlParameter("@ModifyUser",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@ModifyUser"].Value=_ModifyUser;
				dataCommand.Parameters.Add(new SqlParameter("@ModifyDate",System.Data.SqlDbType.DateTime));
				dataCommand.Parameters["@ModifyDate"].Value=_ModifyDate;
				// The insert must finish before the identity query. Both run on the same open
				// connection, so select @@identity reads the identity value this session produced.
				dataCommand.ExecuteNonQuery();
				// The same command object is reused with new text. Its parameters stay attached
				// but are not used by this query.
				dataCommand.CommandText="select @@identity";
				// @@identity comes back as a numeric value, and Convert.ToInt32 narrows it to the
				// int key that is returned.
				return Convert.ToInt32(dataCommand.ExecuteScalar());
			}
			catch
			{
				// Swallows every exception. The finally block still closes the connection before 0
				// reaches the caller.
				return 0;
			}
			finally
			{
				// Runs after the return value is computed on both the success path and the failure
				// path, so the connection never stays open.
				dataConnection.Close();
			}
		}
		/// <summary>
		/// Overwrites every column of the row with key id using the current field values. There is
		/// no catch, so errors propagate after the connection closes. If no row has that key,
		/// nothing changes and no error is raised. Fields never loaded or set are written too:
		/// zero, false, or null strings, where null strings make the command fail. Calling
		/// GetData(id) first keeps unchanged columns at their stored values.
		/// </summary>
		public void UpdateData(int id)
		{
			SqlConnection dataConnection = new SqlConnection(Connection.ConnString());
			try
			{
				dataConnection.Open();
				// Sets all 31 non-key columns, including CreateUser and CreateDate, so an update
				// also rewrites the creation data with whatever the fields hold.
				string comstr="update Epidemic_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,FullName=@FullName,CellPhone=@CellPhone,IDNumber=@IDNumber,CarNumber=@CarNumber,Address=@Address,Sex=@Sex,Age=@Age,BodyTemp=@BodyTemp,IsMask=@IsMask,MaskRemark=@MaskRemark,WhyOut=@WhyOut,OutAddress=@OutAddress,Tracker=@Tracker,TouchInfo=@TouchInfo,WhyIn=@WhyIn,SourceInfo=@SourceInfo,IsHealth=@IsHealth,IsEpidemicArea=@IsEpidemicArea,Remark=@Remark,IPAddress=@IPAddress,Token=@Token,Handle=@Handle,HandleTime=@HandleTime,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Epidemic=@pk_Epidemic";
				SqlCommand dataCommand=new SqlCommand(comstr,dataConnection);
				dataCommand.Parameters.Add(new SqlParameter("@fk_User",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@fk_User"].Value=_fk_User;
				dataCommand.Parameters.Add(new SqlParameter("@fk_Department",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@fk_Department"].Value=_fk_Department;
				dataCommand.Parameters.Add(new SqlParameter("@TypeID",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@TypeID"].Value=_TypeID;
				dataCommand.Parameters.Add(new SqlParameter("@StatusID",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@StatusID"].Value=_StatusID;
				dataCommand.Parameters.Add(new SqlParameter("@FullName",System.Data.SqlDbType.NVarChar,50));
				dataCommand.Parameters["@FullName"].Value=_FullName;
				dataCommand.Parameters.Add(new SqlParameter("@CellPhone",System.Data.SqlDbType.NVarChar,50));
				dataCommand.Parameters["@CellPhone"].Value=_CellPhone;
				dataCommand.Parameters.Add(new SqlParameter("@IDNumber",System.Data.SqlDbType.NVarChar,50));
				dataCommand.Parameters["@IDNumber"].Value=_IDNumber;
				dataCommand.Parameters.Add(new SqlParameter("@CarNumber",System.Data.SqlDbType.NVarChar,50));
				dataCommand.Parameters["@CarNumber"].Value=_CarNumber;
				dataCommand.Parameters.Add(new SqlParameter("@Address",System.Data.SqlDbType.NVarChar,200));
				dataCommand.Parameters["@Address"].Value=_Address;
				dataCommand.Parameters.Add(new SqlParameter("@Sex",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@Sex"].Value=_Sex;
				dataCommand.Parameters.Add(new SqlParameter("@Age",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@Age"].Value=_Age;
				dataCommand.Parameters.Add(new SqlParameter("@BodyTemp",System.Data.SqlDbType.Decimal));
				dataCommand.Parameters["@BodyTemp"].Value=_BodyTemp;
				dataCommand.Parameters.Add(new SqlParameter("@IsMask",System.Data.SqlDbType.Bit));
				dataCommand.Parameters["@IsMask"].Value=_IsMask;
				dataCommand.Parameters.Add(new SqlParameter("@MaskRemark",System.Data.SqlDbType.NVarChar,100));
				dataCommand.Parameters["@MaskRemark"].Value=_MaskRemark;
				dataCommand.Parameters.Add(new SqlParameter("@WhyOut",System.Data.SqlDbType.NVarChar,200));
				dataCommand.Parameters["@WhyOut"].Value=_WhyOut;
				dataCommand.Parameters.Add(new SqlParameter("@OutAddress",System.Data.SqlDbType.NVarChar,200));
				dataCommand.Parameters["@OutAddress"].Value=_OutAddress;
				dataCommand.Parameters.Add(new SqlParameter("@Tracker",System.Data.SqlDbType.NVarChar,500));
				dataCommand.Parameters["@Tracker"].Value=_Tracker;
				dataCommand.Parameters.Add(new SqlParameter("@TouchInfo",System.Data.SqlDbType.NVarChar,500));
				dataCommand.Parameters["@TouchInfo"].Value=_TouchInfo;
				dataCommand.Parameters.Add(new SqlParameter("@WhyIn",System.Data.SqlDbType.NVarChar,200));
				dataCommand.Parameters["@WhyIn"].Value=_WhyIn;
				dataCommand.Parameters.Add(new SqlParameter("@SourceInfo",System.Data.SqlDbType.NVarChar,500));
				dataCommand.Parameters["@SourceInfo"].Value=_SourceInfo;
				dataCommand.Parameters.Add(new SqlParameter("@IsHealth",System.Data.SqlDbType.Bit));
				dataCommand.Parameters["@IsHealth"].Value=_IsHealth;
				dataCommand.Parameters.Add(new SqlParameter("@IsEpidemicArea",System.Data.SqlDbType.Bit));
				dataCommand.Parameters["@IsEpidemicArea"].Value=_IsEpidemicArea;
				dataCommand.Parameters.Add(new SqlParameter("@Remark",System.Data.SqlDbType.NVarChar,500));
				dataCommand.Parameters["@Remark"].Value=_Remark;
				dataCommand.Parameters.Add(new SqlParameter("@IPAddress",System.Data.SqlDbType.NVarChar,50));
				// Unlike InsertData, the update writes the IPAddress and Token fields as they
				// stand. After a GetData, that means the values already stored.
				dataCommand.Parameters["@IPAddress"].Value=_IPAddress;
				dataCommand.Parameters.Add(new SqlParameter("@Token",System.Data.SqlDbType.NVarChar,50));
				dataCommand.Parameters["@Token"].Value=_Token;
				dataCommand.Parameters.Add(new SqlParameter("@Handle",System.Data.SqlDbType.NVarChar,50));
				dataCommand.Parameters["@Handle"].Value=_Handle;
				dataCommand.Parameters.Add(new SqlParameter("@HandleTime",System.Data.SqlDbType.DateTime));
				dataCommand.Parameters["@HandleTime"].Value=_HandleTime;
				dataCommand.Parameters.Add(new SqlParameter("@CreateUser",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@CreateUser"].Value=_CreateUser;
				dataCommand.Parameters.Add(new SqlParameter("@CreateDate",System.Data.SqlDbType.DateTime));
				dataCommand.Parameters["@CreateDate"].Value=_CreateDate;
				dataCommand.Parameters.Add(new SqlParameter("@ModifyUser",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@ModifyUser"].Value=_ModifyUser;
				dataCommand.Parameters.Add(new SqlParameter("@ModifyDate",System.Data.SqlDbType.DateTime));
				dataCommand.Parameters["@ModifyDate"].Value=_ModifyDate;
				// The key comes from the id argument, not from the pk_Epidemic property. Loading
				// one id and updating another copies the first row's values onto the second.
				dataCommand.Parameters.Add(new SqlParameter("@pk_Epidemic",System.Data.SqlDbType.Int));
				dataCommand.Parameters["@pk_Epidemic"].Value=id;
				// The affected-row count is discarded, so the caller cannot tell whether a row
				// matched.
				dataCommand.ExecuteNonQuery();
			}
			finally
			{
				// Closes the connection on both success and exception. Nothing is held between
				// calls.
				dataConnection.Close();
			}
		}
		/// <summary>
		/// Deletes the row whose key equals id. The outcome, including how errors are reported,
		/// depends on Sql.SqlQuery.
		/// </summary>
		public void DeleteData(int id)
		{
			// The int is appended to the SQL text as its decimal digits. For example, id 42 gives
			// "delete from Epidemic_List where pk_Epidemic=42".
			Sql.SqlQuery("delete from Epidemic_List where pk_Epidemic="+id);
		}
	}
}
