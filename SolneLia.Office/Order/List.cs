/*
 * Maps one row of the Order_List table onto an object and back again. GetData copies each column
 * of the row with a given key into the private fields, and the public properties expose those
 * fields for reading and editing. InsertData and UpdateData send the same fields back as typed
 * command parameters, and DeleteData removes a row by its key. The fields are the only state these
 * methods share, so a typical edit calls GetData, changes properties, then calls UpdateData with
 * the same key. GetData, InsertData and UpdateData each open their own connection from
 * Connection.ConnString() and close it in a finally block, while DeleteData passes its statement
 * to Sql.SqlQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace SolneLia.Office.Order
{
	/// <summary>
	/// Holds one order row; each instance starts with zero, false or null in every field until
	/// GetData or the setters fill it.
	/// </summary>
	public class List
	{
		/// <summary>
		/// Each field stands for the Order_List column of the same name, which GetData reads and
		/// InsertData and UpdateData write. _pk_Order is the one exception on the write side:
		/// GetData fills it, but neither InsertData nor UpdateData reads it.
		/// </summary>
		private int _pk_Order;
		/// <summary>
		/// The fk_ fields are plain ints sent as SqlDbType.Int; this class does not check that they
		/// refer to existing rows, so 0 is written as 0.
		/// </summary>
		private int _fk_Customer;
		private int _fk_Express;
		private int _fk_Contract;
		private int _fk_Invoice;
		private int _fk_User;
		private int _fk_Department;
		private int _TypeID;
		private int _StatusID;
		private string _OrderNumber;
		private string _TrackingNumber;
		private string _CustomerName;
		private int _CustomerSex;
		private string _CustomerPhone1;
		private string _CustomerPhone2;
		private string _CustomerQQ;
		private string _CustomerEmail;
		private string _CustomerWX;
		private string _CustomerWW;
		private string _ZipCode;
		private string _Country;
		private string _Province;
		private string _City;
		private string _County;
		private string _Address;
		private string _Title;
		private string _Description;
		private string _Remark;
		private string _Note;
		/// <summary>
		/// Freight, Premium, Amount and Gross are loaded through decimal text and sent as
		/// SqlDbType.Decimal; no relation between them is computed or enforced in this class.
		/// </summary>
		private decimal _Freight;
		private decimal _Premium;
		private decimal _Amount;
		private decimal _Gross;
		private int _Currency;
		private int _fk_Account;
		/// <summary>
		/// Loaded by parsing the reader's text form of the column, so a stored 1 arrives as "True"
		/// and becomes true.
		/// </summary>
		private bool _IsPay;
		/// <summary>
		/// PayDate, ShipmentDate, EndDate, CreateDate and ModifyDate hold dates as text. GetData
		/// stores the column's ToString() form, and the write methods hand that text to DateTime
		/// parameters, so it must convert to a date when the command runs.
		/// </summary>
		private string _PayDate;
		private string _ShipmentDate;
		private string _ShipperCode;
		private string _LogisticCode;
		private string _LogisticInfo;
		private string _Comments;
		private bool _IsAssess;
		private string _EndDate;
		/// <summary>
		/// CreateUser and ModifyUser are ints written straight to their columns; nothing here fills
		/// them automatically.
		/// </summary>
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
		/// <summary>
		/// Setting this does not choose the row for UpdateData or DeleteData, which take the key as
		/// an argument. InsertData also leaves it unchanged and returns the new key instead.
		/// </summary>
		public int pk_Order
		{
			get {return _pk_Order;}
			set {_pk_Order=value;}
		}
		public int fk_Customer
		{
			get {return _fk_Customer;}
			set {_fk_Customer=value;}
		}
		public int fk_Express
		{
			get {return _fk_Express;}
			set {_fk_Express=value;}
		}
		public int fk_Contract
		{
			get {return _fk_Contract;}
			set {_fk_Contract=value;}
		}
		public int fk_Invoice
		{
			get {return _fk_Invoice;}
			set {_fk_Invoice=value;}
		}
		public int fk_User
		{
			get {return _fk_User;}
			set {_fk_User=value;}
		}
		public int fk_Department
		{
			get {return _fk_Department;}
			set {_fk_Department=value;}
		}
		public int TypeID
		{
			get {return _TypeID;}
			set {_TypeID=value;}
		}
		public int StatusID
		{
			get {return _StatusID;}
			set {_StatusID=value;}
		}
		public string OrderNumber
		{
			get {return _OrderNumber;}
			set {_OrderNumber=value;}
		}
		public string TrackingNumber
		{
			get {return _TrackingNumber;}
			set {_TrackingNumber=value;}
		}
		public string CustomerName
		{
			get {return _CustomerName;}
			set {_CustomerName=value;}
		}
		/// <summary>
		/// An int column; this class attaches no meaning to its values and passes them through
		/// unchanged.
		/// </summary>
		public int CustomerSex
		{
			get {return _CustomerSex;}
			set {_CustomerSex=value;}
		}
		public string CustomerPhone1
		{
			get {return _CustomerPhone1;}
			set {_CustomerPhone1=value;}
		}
		public string CustomerPhone2
		{
			get {return _CustomerPhone2;}
			set {_CustomerPhone2=value;}
		}
		public string CustomerQQ
		{
			get {return _CustomerQQ;}
			set {_CustomerQQ=value;}
		}
		public string CustomerEmail
		{
			get {return _CustomerEmail;}
			set {_CustomerEmail=value;}
		}
		public string CustomerWX
		{
			get {return _CustomerWX;}
			set {_CustomerWX=value;}
		}
		public string CustomerWW
		{
			get {return _CustomerWW;}
			set {_CustomerWW=value;}
		}
		public string ZipCode
		{
			get {return _ZipCode;}
			set {_ZipCode=value;}
		}
		public string Country
		{
			get {return _Country;}
			set {_Country=value;}
		}
		public string Province
		{
			get {return _Province;}
			set {_Province=value;}
		}
		public string City
		{
			get {return _City;}
			set {_City=value;}
		}
		public string County
		{
			get {return _County;}
			set {_County=value;}
		}
		public string Address
		{
			get {return _Address;}
			set {_Address=value;}
		}
		public string Title
		{
			get {return _Title;}
			set {_Title=value;}
		}
		public string Description
		{
			get {return _Description;}
			set {_Description=value;}
		}
		public string Remark
		{
			get {return _Remark;}
			set {_Remark=value;}
		}
		public string Note
		{
			get {return _Note;}
			set {_Note=value;}
		}
		/// <summary>
		/// Any decimal is accepted here; the write methods send it without a declared precision or
		/// scale.
		/// </summary>
		public decimal Freight
		{
			get {return _Freight;}
			set {_Freight=value;}
		}
		public decimal Premium
		{
			get {return _Premium;}
			set {_Premium=value;}
		}
		public decimal Amount
		{
			get {return _Amount;}
			set {_Amount=value;}
		}
		public decimal Gross
		{
			get {return _Gross;}
			set {_Gross=value;}
		}
		public int Currency
		{
			get {return _Currency;}
			set {_Currency=value;}
		}
		public int fk_Account
		{
			get {return _fk_Account;}
			set {_fk_Account=value;}
		}
		/// <summary>
		/// Round-trips through a bit column: false is written as 0 and true as 1.
		/// </summary>
		public bool IsPay
		{
			get {return _IsPay;}
			set {_IsPay=value;}
		}
		/// <summary>
		/// Any text may be set; it is only checked when InsertData or UpdateData converts it for a
		/// DateTime parameter, and a failure there surfaces differently in each method.
		/// </summary>
		public string PayDate
		{
			get {return _PayDate;}
			set {_PayDate=value;}
		}
		public string ShipmentDate
		{
			get {return _ShipmentDate;}
			set {_ShipmentDate=value;}
		}
		/// <summary>
		/// Written through a VarChar(20) parameter, unlike the NVarChar text columns, so it is sent
		/// as non-Unicode text.
		/// </summary>
		public string ShipperCode
		{
			get {return _ShipperCode;}
			set {_ShipperCode=value;}
		}
		public string LogisticCode
		{
			get {return _LogisticCode;}
			set {_LogisticCode=value;}
		}
		public string LogisticInfo
		{
			get {return _LogisticInfo;}
			set {_LogisticInfo=value;}
		}
		public string Comments
		{
			get {return _Comments;}
			set {_Comments=value;}
		}
		public bool IsAssess
		{
			get {return _IsAssess;}
			set {_IsAssess=value;}
		}
		public string EndDate
		{
			get {return _EndDate;}
			set {_EndDate=value;}
		}
		/// <summary>
		/// UpdateData writes CreateUser and CreateDate back as well, so values loaded by GetData
		/// must be kept to preserve the row's creation data.
		/// </summary>
		public int CreateUser
		{
			get {return _CreateUser;}
			set {_CreateUser=value;}
		}
		public string CreateDate
		{
			get {return _CreateDate;}
			set {_CreateDate=value;}
		}
		public int ModifyUser
		{
			get {return _ModifyUser;}
			set {_ModifyUser=value;}
		}
		/// <summary>
		/// Nothing in this class stamps ModifyUser or ModifyDate; set them before UpdateData if
		/// they should change.
		/// </summary>
		public string ModifyDate
		{
			get {return _ModifyDate;}
			set {_ModifyDate=value;}
		}
		/// <summary>
		/// Loads the row whose pk_Order equals id into every field, or leaves all fields as they
		/// were if no such row exists. Conversion or connection errors are not caught and reach the
		/// caller.
		/// </summary>
		public void GetData(int id)
		{
			// The connection is local to this call, so one instance can call its methods
			// repeatedly without sharing an open connection.
			var sqlConnection=new SqlConnection(Connection.ConnString());
			try
			{
				sqlConnection.Open();
				string sqlCmd;
				// The key is bound as a typed Int parameter rather than placed in the text; at
				// most one row is expected, since only the first is read.
				sqlCmd="select * from Order_List where pk_Order=@pk_Order";
				var sqlCommand=new SqlCommand(sqlCmd,sqlConnection);
				sqlCommand.Parameters.Add(new SqlParameter("@pk_Order",SqlDbType.Int));
				sqlCommand.Parameters["@pk_Order"].Value=id;
				SqlDataReader myDataReader;
				myDataReader=sqlCommand.ExecuteReader();
				// Read returns false when no row matches, and the method then returns without any
				// sign that nothing was found, so callers must check a field such as pk_Order
				// themselves.
				if(myDataReader.Read())
				{
					// Numeric columns are turned into text and parsed back. A NULL column gives an
					// empty string, which Convert.ToInt32 rejects with a FormatException, so each
					// int, decimal and bit column read here must hold a value.
					_pk_Order=Convert.ToInt32(myDataReader["pk_Order"].ToString());
					_fk_Customer=Convert.ToInt32(myDataReader["fk_Customer"].ToString());
					_fk_Express=Convert.ToInt32(myDataReader["fk_Express"].ToString());
					_fk_Contract=Convert.ToInt32(myDataReader["fk_Contract"].ToString());
					_fk_Invoice=Convert.ToInt32(myDataReader["fk_Invoice"].ToString());
					_fk_User=Convert.ToInt32(myDataReader["fk_User"].ToString());
					_fk_Department=Convert.ToInt32(myDataReader["fk_Department"].ToString());
					_TypeID=Convert.ToInt32(myDataReader["TypeID"].ToString());
					_StatusID=Convert.ToInt32(myDataReader["StatusID"].ToString());
					// Text columns are copied by ToString(), so a NULL column becomes an empty
					// string rather than null.
					_OrderNumber=myDataReader["OrderNumber"].ToString();
					_TrackingNumber=myDataReader["TrackingNumber"].ToString();
					_CustomerName=myDataReader["CustomerName"].ToString();
					_CustomerSex=Convert.ToInt32(myDataReader["CustomerSex"].ToString());
					_CustomerPhone1=myDataReader["CustomerPhone1"].ToString();
					_CustomerPhone2=myDataReader["CustomerPhone2"].ToString();
					_CustomerQQ=myDataReader["CustomerQQ"].ToString();
					_CustomerEmail=myDataReader["CustomerEmail"].ToString();
					_CustomerWX=myDataReader["CustomerWX"].ToString();
					_CustomerWW=myDataReader["CustomerWW"].ToString();
					_ZipCode=myDataReader["ZipCode"].ToString();
					_Country=myDataReader["Country"].ToString();
					_Province=myDataReader["Province"].ToString();
					_City=myDataReader["City"].ToString();
					_County=myDataReader["County"].ToString();
					_Address=myDataReader["Address"].ToString();
					_Title=myDataReader["Title"].ToString();
					_Description=myDataReader["Description"].ToString();
					_Remark=myDataReader["Remark"].ToString();
					_Note=myDataReader["Note"].ToString();
					// The decimal is formatted and parsed in the same current culture, so a stored
					// 12.50 becomes "12.50" and then 12.50m again.
					_Freight=Convert.ToDecimal(myDataReader["Freight"].ToString());
					_Premium=Convert.ToDecimal(myDataReader["Premium"].ToString());
					_Amount=Convert.ToDecimal(myDataReader["Amount"].ToString());
					_Gross=Convert.ToDecimal(myDataReader["Gross"].ToString());
					_Currency=Convert.ToInt32(myDataReader["Currency"].ToString());
					_fk_Account=Convert.ToInt32(myDataReader["fk_Account"].ToString());
					// Convert.ToBoolean accepts the "True" or "False" text that a bit column
					// produces; the same rule applies to IsAssess below.
					_IsPay=Convert.ToBoolean(myDataReader["IsPay"].ToString());
					// Dates become whatever text DateTime.ToString() yields in the current
					// culture, and a NULL date becomes an empty string.
					_PayDate=myDataReader["PayDate"].ToString();
					_ShipmentDate=myDataReader["ShipmentDate"].ToString();
					_ShipperCode=myDataReader["ShipperCode"].ToString();
					_LogisticCode=myDataReader["LogisticCode"].ToString();
					_LogisticInfo=myDataReader["LogisticInfo"].ToString();
					_Comments=myDataReader["Comments"].ToString();
					_IsAssess=Convert.ToBoolean(myDataReader["IsAssess"].ToString());
					_EndDate=myDataReader["EndDate"].ToString();
					_CreateUser=Convert.ToInt32(myDataReader["CreateUser"].ToString());
					_CreateDate=myDataReader["CreateDate"].ToString();
					_ModifyUser=Convert.ToInt32(myDataReader["ModifyUser"].ToString());
					_ModifyDate=myDataReader["ModifyDate"].ToString();
				}
			}
			finally
			{
				// Runs on every outcome, including a failed Open or a conversion exception, so
				// this method does not leave the connection open.
				sqlConnection.Close();
			}
		}
		/// <summary>
		/// Inserts the current fields as a new row and returns the database-assigned pk_Order, or 0
		/// if any step throws. The key is only returned, not stored in _pk_Order.
		/// </summary>
		public int InsertData()
		{
			// Created outside the try so that the finally block can close it even when Open
			// throws.
			var sqlConnection=new SqlConnection(Connection.ConnString());
			try
			{
				sqlConnection.Open();
				string sqlCmd;
				// pk_Order is left out of the column list, so the database assigns it; every other
				// field is sent, matched to its column by parameter name.
				sqlCmd="insert into Order_List(fk_Customer,fk_Express,fk_Contract,fk_Invoice,fk_User,fk_Department,TypeID,StatusID,OrderNumber,TrackingNumber,CustomerName,CustomerSex,CustomerPhone1,CustomerPhone2,CustomerQQ,CustomerEmail,CustomerWX,CustomerWW,ZipCode,Country,Province,City,County,Address,Title,Description,Remark,Note,Freight,Premium,Amount,Gross,Currency,fk_Account,IsPay,PayDate,ShipmentDate,ShipperCode,LogisticCode,LogisticInfo,Comments,IsAssess,EndDate,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Customer,@fk_Express,@fk_Contract,@fk_Invoice,@fk_User,@fk_Department,@TypeID,@StatusID,@OrderNumber,@TrackingNumber,@CustomerName,@CustomerSex,@CustomerPhone1,@CustomerPhone2,@CustomerQQ,@CustomerEmail,@CustomerWX,@CustomerWW,@ZipCode,@Country,@Province,@City,@County,@Address,@Title,@Description,@Remark,@Note,@Freight,@Premium,@Amount,@Gross,@Currency,@fk_Account,@IsPay,@PayDate,@ShipmentDate,@ShipperCode,@LogisticCode,@LogisticInfo,@Comments,@IsAssess,@EndDate,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				var sqlCommand=new SqlCommand(sqlCmd,sqlConnection);
				// Each parameter is added with an explicit SqlDbType and then given its value by
				// name, so the order of these pairs does not matter, but each name must match a
				// placeholder in the statement.
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Customer",SqlDbType.Int));
				sqlCommand.Parameters["@fk_Customer"].Value=_fk_Customer;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Express",SqlDbType.Int));
				sqlCommand.Parameters["@fk_Express"].Value=_fk_Express;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Contract",SqlDbType.Int));
				sqlCommand.Parameters["@fk_Contract"].Value=_fk_Contract;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Invoice",SqlDbType.Int));
				sqlCommand.Parameters["@fk_Invoice"].Value=_fk_Invoice;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int));
				sqlCommand.Parameters["@fk_User"].Value=_fk_User;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int));
				sqlCommand.Parameters["@fk_Department"].Value=_fk_Department;
				sqlCommand.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
				sqlCommand.Parameters["@TypeID"].Value=_TypeID;
				sqlCommand.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
				sqlCommand.Parameters["@StatusID"].Value=_StatusID;
				// The sizes passed with NVarChar parameters bound the text length each value is
				// sent with; for example, CustomerName is declared as 50 characters and Address as
				// 500.
				sqlCommand.Parameters.Add(new SqlParameter("@OrderNumber",SqlDbType.NVarChar,100));
				sqlCommand.Parameters["@OrderNumber"].Value=_OrderNumber;
				sqlCommand.Parameters.Add(new SqlParameter("@TrackingNumber",SqlDbType.NVarChar,100));
				sqlCommand.Parameters["@TrackingNumber"].Value=_TrackingNumber;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerName",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@CustomerName"].Value=_CustomerName;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerSex",SqlDbType.Int));
				sqlCommand.Parameters["@CustomerSex"].Value=_CustomerSex;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerPhone1",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@CustomerPhone1"].Value=_CustomerPhone1;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerPhone2",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@CustomerPhone2"].Value=_CustomerPhone2;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerQQ",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@CustomerQQ"].Value=_CustomerQQ;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerEmail",SqlDbType.NVarChar,100));
				sqlCommand.Parameters["@CustomerEmail"].Value=_CustomerEmail;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerWX",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@CustomerWX"].Value=_CustomerWX;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerWW",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@CustomerWW"].Value=_CustomerWW;
				sqlCommand.Parameters.Add(new SqlParameter("@ZipCode",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@ZipCode"].Value=_ZipCode;
				sqlCommand.Parameters.Add(new SqlParameter("@Country",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@Country"].Value=_Country;
				sqlCommand.Parameters.Add(new SqlParameter("@Province",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@Province"].Value=_Province;
				sqlCommand.Parameters.Add(new SqlParameter("@City",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@City"].Value=_City;
				sqlCommand.Parameters.Add(new SqlParameter("@County",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@County"].Value=_County;
				sqlCommand.Parameters.Add(new SqlParameter("@Address",SqlDbType.NVarChar,500));
				sqlCommand.Parameters["@Address"].Value=_Address;
				sqlCommand.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
				sqlCommand.Parameters["@Title"].Value=_Title;
				// A size of -1 declares NVarChar(max), so Description, LogisticInfo and Comments
				// carry text without a fixed length limit.
				sqlCommand.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,(-1)));
				sqlCommand.Parameters["@Description"].Value=_Description;
				sqlCommand.Parameters.Add(new SqlParameter("@Remark",SqlDbType.NVarChar,500));
				sqlCommand.Parameters["@Remark"].Value=_Remark;
				sqlCommand.Parameters.Add(new SqlParameter("@Note",SqlDbType.NVarChar,500));
				sqlCommand.Parameters["@Note"].Value=_Note;
				// No precision or scale is given, so the provider derives them from each decimal
				// value sent.
				sqlCommand.Parameters.Add(new SqlParameter("@Freight",SqlDbType.Decimal));
				sqlCommand.Parameters["@Freight"].Value=_Freight;
				sqlCommand.Parameters.Add(new SqlParameter("@Premium",SqlDbType.Decimal));
				sqlCommand.Parameters["@Premium"].Value=_Premium;
				sqlCommand.Parameters.Add(new SqlParameter("@Amount",SqlDbType.Decimal));
				sqlCommand.Parameters["@Amount"].Value=_Amount;
				sqlCommand.Parameters.Add(new SqlParameter("@Gross",SqlDbType.Decimal));
				sqlCommand.Parameters["@Gross"].Value=_Gross;
				sqlCommand.Parameters.Add(new SqlParameter("@Currency",SqlDbType.Int));
				sqlCommand.Parameters["@Currency"].Value=_Currency;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Account",SqlDbType.Int));
				sqlCommand.Parameters["@fk_Account"].Value=_fk_Account;
				sqlCommand.Parameters.Add(new SqlParameter("@IsPay",SqlDbType.Bit));
				sqlCommand.Parameters["@IsPay"].Value=_IsPay;
				// The string field is given to a DateTime parameter, so it is converted when the
				// command executes. Text that does not convert throws, and the catch below turns
				// that into a return of 0.
				sqlCommand.Parameters.Add(new SqlParameter("@PayDate",SqlDbType.DateTime));
				sqlCommand.Parameters["@PayDate"].Value=_PayDate;
				sqlCommand.Parameters.Add(new SqlParameter("@ShipmentDate",SqlDbType.DateTime));
				sqlCommand.Parameters["@ShipmentDate"].Value=_ShipmentDate;
				sqlCommand.Parameters.Add(new SqlParameter("@ShipperCode",SqlDbType.VarChar,20));
				sqlCommand.Parameters["@ShipperCode"].Value=_ShipperCode;
				sqlCommand.Parameters.Add(new SqlParameter("@LogisticCode",SqlDbType.NVarChar,100));
				sqlCommand.Parameters["@LogisticCode"].Value=_LogisticCode;
				sqlCommand.Parameters.Add(new SqlParameter("@LogisticInfo",SqlDbType.NVarChar,(-1)));
				sqlCommand.Parameters["@LogisticInfo"].Value=_LogisticInfo;
				sqlCommand.Parameters.Add(new SqlParameter("@Comments",SqlDbType.NVarChar,(-1)));
				sqlCommand.Parameters["@Comments"].Value=_Comments;
				sqlCommand.Parameters.Add(new SqlParameter("@IsAssess",SqlDbType.Bit));
				sqlCommand.Parameters["@IsAssess"].Value=_IsAssess;
				sqlCommand.Parameters.Add(new SqlParameter("@EndDate",SqlDbType.DateTime));
				sqlCommand.Parameters["@EndDate"].Value=_EndDate;
				sqlCommand.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
				sqlCommand.Parameters["@CreateUser"].Value=_CreateUser;
				sqlCommand.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
				sqlCommand.Parameters["@CreateDate"].Value=_CreateDate;
				sqlCommand.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
				sqlCommand.Parameters["@ModifyUser"].Value=_ModifyUser;
				sqlCommand.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
				sqlCommand.Parameters["@ModifyDate"].Value=_ModifyDate;
				// The insert must finish before the identity query below; the returned row count
				// is not checked.
				sqlCommand.ExecuteNonQuery();
				// The same command object and the same open connection are reused, so the identity
				// query runs in the session that just inserted the row. For example, if the new
				// row receives key 1025, the next line returns 1025.
				sqlCommand.CommandText="select @@identity";
				// ExecuteScalar returns the identity as a numeric object, and Convert.ToInt32
				// narrows it to the int used for keys.
				return Convert.ToInt32(sqlCommand.ExecuteScalar());
			}
			catch
			{
				// Any exception, whether from Open, a date conversion, a database error or the
				// identity read, ends here. The caller can tell success from failure only by
				// checking whether the return value is 0.
				return 0;
			}
			finally
			{
				// Runs after either return above, so the connection is closed on both the success
				// and failure paths.
				sqlConnection.Close();
			}
		}
		/// <summary>
		/// Overwrites every non-key column of the row whose pk_Order equals id with the current
		/// field values. Unlike InsertData, it does not catch exceptions, so conversion and
		/// database errors reach the caller after the connection is closed.
		/// </summary>
		public void UpdateData(int id)
		{
			var sqlConnection=new SqlConnection(Connection.ConnString());
			try
			{
				sqlConnection.Open();
				string sqlCmd;
				// Every column is assigned, including CreateUser and CreateDate, so a field that
				// was never loaded or set is written as its default. Calling GetData(id) first
				// keeps unchanged columns as they were.
				sqlCmd="update Order_List set fk_Customer=@fk_Customer,fk_Express=@fk_Express,fk_Contract=@fk_Contract,fk_Invoice=@fk_Invoice,fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,OrderNumber=@OrderNumber,TrackingNumber=@TrackingNumber,CustomerName=@CustomerName,CustomerSex=@CustomerSex,CustomerPhone1=@CustomerPhone1,CustomerPhone2=@CustomerPhone2,CustomerQQ=@CustomerQQ,CustomerEmail=@CustomerEmail,CustomerWX=@CustomerWX,CustomerWW=@CustomerWW,ZipCode=@ZipCode,Country=@Country,Province=@Province,City=@City,County=@County,Address=@Address,Title=@Title,Description=@Description,Remark=@Remark,Note=@Note,Freight=@Freight,Premium=@Premium,Amount=@Amount,Gross=@Gross,Currency=@Currency,fk_Account=@fk_Account,IsPay=@IsPay,PayDate=@PayDate,ShipmentDate=@ShipmentDate,ShipperCode=@ShipperCode,LogisticCode=@LogisticCode,LogisticInfo=@LogisticInfo,Comments=@Comments,IsAssess=@IsAssess,EndDate=@EndDate,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Order=@pk_Order";
				var sqlCommand=new SqlCommand(sqlCmd,sqlConnection);
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Customer",SqlDbType.Int));
				sqlCommand.Parameters["@fk_Customer"].Value=_fk_Customer;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Express",SqlDbType.Int));
				sqlCommand.Parameters["@fk_Express"].Value=_fk_Express;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Contract",SqlDbType.Int));
				sqlCommand.Parameters["@fk_Contract"].Value=_fk_Contract;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Invoice",SqlDbType.Int));
				sqlCommand.Parameters["@fk_Invoice"].Value=_fk_Invoice;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int));
				sqlCommand.Parameters["@fk_User"].Value=_fk_User;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int));
				sqlCommand.Parameters["@fk_Department"].Value=_fk_Department;
				sqlCommand.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
				sqlCommand.Parameters["@TypeID"].Value=_TypeID;
				sqlCommand.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
				sqlCommand.Parameters["@StatusID"].Value=_StatusID;
				sqlCommand.Parameters.Add(new SqlParameter("@OrderNumber",SqlDbType.NVarChar,100));
				sqlCommand.Parameters["@OrderNumber"].Value=_OrderNumber;
				sqlCommand.Parameters.Add(new SqlParameter("@TrackingNumber",SqlDbType.NVarChar,100));
				sqlCommand.Parameters["@TrackingNumber"].Value=_TrackingNumber;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerName",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@CustomerName"].Value=_CustomerName;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerSex",SqlDbType.Int));
				sqlCommand.Parameters["@CustomerSex"].Value=_CustomerSex;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerPhone1",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@CustomerPhone1"].Value=_CustomerPhone1;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerPhone2",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@CustomerPhone2"].Value=_CustomerPhone2;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerQQ",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@CustomerQQ"].Value=_CustomerQQ;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerEmail",SqlDbType.NVarChar,100));
				sqlCommand.Parameters["@CustomerEmail"].Value=_CustomerEmail;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerWX",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@CustomerWX"].Value=_CustomerWX;
				sqlCommand.Parameters.Add(new SqlParameter("@CustomerWW",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@CustomerWW"].Value=_CustomerWW;
				sqlCommand.Parameters.Add(new SqlParameter("@ZipCode",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@ZipCode"].Value=_ZipCode;
				sqlCommand.Parameters.Add(new SqlParameter("@Country",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@Country"].Value=_Country;
				sqlCommand.Parameters.Add(new SqlParameter("@Province",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@Province"].Value=_Province;
				sqlCommand.Parameters.Add(new SqlParameter("@City",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@City"].Value=_City;
				sqlCommand.Parameters.Add(new SqlParameter("@County",SqlDbType.NVarChar,50));
				sqlCommand.Parameters["@County"].Value=_County;
				sqlCommand.Parameters.Add(new SqlParameter("@Address",SqlDbType.NVarChar,500));
				sqlCommand.Parameters["@Address"].Value=_Address;
				sqlCommand.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
				sqlCommand.Parameters["@Title"].Value=_Title;
				sqlCommand.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,(-1)));
				sqlCommand.Parameters["@Description"].Value=_Description;
				sqlCommand.Parameters.Add(new SqlParameter("@Remark",SqlDbType.NVarChar,500));
				sqlCommand.Parameters["@Remark"].Value=_Remark;
				sqlCommand.Parameters.Add(new SqlParameter("@Note",SqlDbType.NVarChar,500));
				sqlCommand.Parameters["@Note"].Value=_Note;
				sqlCommand.Parameters.Add(new SqlParameter("@Freight",SqlDbType.Decimal));
				sqlCommand.Parameters["@Freight"].Value=_Freight;
				sqlCommand.Parameters.Add(new SqlParameter("@Premium",SqlDbType.Decimal));
				sqlCommand.Parameters["@Premium"].Value=_Premium;
				sqlCommand.Parameters.Add(new SqlParameter("@Amount",SqlDbType.Decimal));
				sqlCommand.Parameters["@Amount"].Value=_Amount;
				sqlCommand.Parameters.Add(new SqlParameter("@Gross",SqlDbType.Decimal));
				sqlCommand.Parameters["@Gross"].Value=_Gross;
				sqlCommand.Parameters.Add(new SqlParameter("@Currency",SqlDbType.Int));
				sqlCommand.Parameters["@Currency"].Value=_Currency;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Account",SqlDbType.Int));
				sqlCommand.Parameters["@fk_Account"].Value=_fk_Account;
				sqlCommand.Parameters.Add(new SqlParameter("@IsPay",SqlDbType.Bit));
				sqlCommand.Parameters["@IsPay"].Value=_IsPay;
				// As in InsertData, the date strings must convert to DateTime when the command
				// runs; here a failure throws to the caller instead of being swallowed.
				sqlCommand.Parameters.Add(new SqlParameter("@PayDate",SqlDbType.DateTime));
				sqlCommand.Parameters["@PayDate"].Value=_PayDate;
				sqlCommand.Parameters.Add(new SqlParameter("@ShipmentDate",SqlDbType.DateTime));
				sqlCommand.Parameters["@ShipmentDate"].Value=_ShipmentDate;
				sqlCommand.Parameters.Add(new SqlParameter("@ShipperCode",SqlDbType.VarChar,20));
				sqlCommand.Parameters["@ShipperCode"].Value=_ShipperCode;
				sqlCommand.Parameters.Add(new SqlParameter("@LogisticCode",SqlDbType.NVarChar,100));
				sqlCommand.Parameters["@LogisticCode"].Value=_LogisticCode;
				sqlCommand.Parameters.Add(new SqlParameter("@LogisticInfo",SqlDbType.NVarChar,(-1)));
				sqlCommand.Parameters["@LogisticInfo"].Value=_LogisticInfo;
				sqlCommand.Parameters.Add(new SqlParameter("@Comments",SqlDbType.NVarChar,(-1)));
				sqlCommand.Parameters["@Comments"].Value=_Comments;
				sqlCommand.Parameters.Add(new SqlParameter("@IsAssess",SqlDbType.Bit));
				sqlCommand.Parameters["@IsAssess"].Value=_IsAssess;
				sqlCommand.Parameters.Add(new SqlParameter("@EndDate",SqlDbType.DateTime));
				sqlCommand.Parameters["@EndDate"].Value=_EndDate;
				sqlCommand.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
				sqlCommand.Parameters["@CreateUser"].Value=_CreateUser;
				sqlCommand.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
				sqlCommand.Parameters["@CreateDate"].Value=_CreateDate;
				sqlCommand.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
				sqlCommand.Parameters["@ModifyUser"].Value=_ModifyUser;
				sqlCommand.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
				sqlCommand.Parameters["@ModifyDate"].Value=_ModifyDate;
				// The key comes from the id argument, not _pk_Order, so an object loaded with
				// GetData(7) and then passed to UpdateData(8) copies row 7's values onto row 8.
				sqlCommand.Parameters.Add(new SqlParameter("@pk_Order",SqlDbType.Int));
				sqlCommand.Parameters["@pk_Order"].Value=id;
				// If no row has that key, the statement affects zero rows and the method returns
				// normally, because the count is not checked.
				sqlCommand.ExecuteNonQuery();
			}
			finally
			{
				// Closes the connection whether the update succeeded or threw.
				sqlConnection.Close();
			}
		}
		/// <summary>
		/// Deletes the row with the given key and leaves this object's fields untouched, so a
		/// loaded instance still holds the old values afterwards.
		/// </summary>
		public void DeleteData(int id)
		{
			// The int key is formatted into the statement text and passed to Sql.SqlQuery; this
			// method opens no connection of its own and returns nothing about how many rows were
			// removed.
			Sql.SqlQuery("delete from Order_List where pk_Order="+id);
		}
	}
}
