/*
 * Maps one row of the Chance_List table onto an object. Private fields hold the columns, public
 * properties expose them one to one, and four methods move a row between the object and the
 * database. GetData fills the fields from the row with a given pk_Chance. InsertData and
 * UpdateData send the current field values as parameters of an insert or an update, and DeleteData
 * removes a row by key. GetData, InsertData and UpdateData each open their own connection and
 * close it in a finally block, and the instance fields are the only state these methods share.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Chance
{
	/// <summary>
	/// One instance stands for one Chance_List row. A typical edit loads it with GetData, changes
	/// properties and writes it back with UpdateData. A new row is built by setting properties and
	/// calling InsertData.
	/// </summary>
	public class List
	{
		#region Attributes
		
		/// <summary>
		/// Only GetData fills this field. InsertData and UpdateData never read it: the key comes
		/// from the database on insert and from the id argument on update.
		/// </summary>
		private int _pk_Chance;
		private int _fk_Customer;
		private int _fk_Product;
		private int _fk_User;
		private int _fk_Department;
		/// <summary>
		/// These ids are copied to and from their columns as plain ints, with no range or lookup
		/// check in this class.
		/// </summary>
		private int _TypeID;
		private int _StatusID;
		private int _LevelID;
		private string _Title;
		private string _Description;
		private string _Contact;
		private string _ContactPhone;
		private string _ProductName;
		/// <summary>
		/// In GetData this field is read back through Convert.ToDecimal on the column's string
		/// form.
		/// </summary>
		private decimal _Amount;
		private string _Advantage;
		private string _State;
		private string _Source;
		private string _ImagePath;
		private string _FilePath;
		/// <summary>
		/// The two flags travel as SQL bit values. In GetData they come back as the strings "True"
		/// or "False", which Convert.ToBoolean parses.
		/// </summary>
		private bool _IsStar;
		private bool _IsAlert;
		/// <summary>
		/// The date fields are held as strings. GetData stores the text form of the column value,
		/// and InsertData and UpdateData hand the string to a DateTime parameter, which turns it
		/// back into a date when the command runs.
		/// </summary>
		private string _AlertDate;
		private string _AlertInfo;
		/// <summary>
		/// CreateUser and ModifyUser are written by both InsertData and UpdateData, so an update
		/// overwrites them with whatever this object holds.
		/// </summary>
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
		
		#endregion

		#region Properties
		
		/// <summary>
		/// Each property below passes straight through to its field with no validation, so a value
		/// set here reaches the SQL parameters unchanged.
		/// </summary>
		public int pk_Chance
        {
			get { return _pk_Chance; }
			set { _pk_Chance = value; }
		}

		public int fk_Customer
        {
			get { return _fk_Customer; }
			set { _fk_Customer = value; }
		}

		public int fk_Product
        {
			get { return _fk_Product; }
			set { _fk_Product = value; }
		}

		public int fk_User
        {
			get { return _fk_User; }
			set { _fk_User = value; }
		}

		public int fk_Department
        {
			get { return _fk_Department; }
			set { _fk_Department = value; }
		}

		public int TypeID
        {
			get { return _TypeID; }
			set { _TypeID = value; }
		}

		public int StatusID
        {
			get { return _StatusID; }
			set { _StatusID = value; }
		}

		public int LevelID
        {
			get { return _LevelID; }
			set { _LevelID = value; }
		}

		public string Title
        {
			get { return _Title; }
			set { _Title = value; }
		}

		public string Description
        {
			get { return _Description; }
			set { _Description = value; }
		}

		public string Contact
        {
			get { return _Contact; }
			set { _Contact = value; }
		}

		public string ContactPhone
        {
			get { return _ContactPhone; }
			set { _ContactPhone = value; }
		}

		public string ProductName
        {
			get { return _ProductName; }
			set { _ProductName = value; }
		}

		public decimal Amount
        {
			get { return _Amount; }
			set { _Amount = value; }
		}

		public string Advantage
        {
			get { return _Advantage; }
			set { _Advantage = value; }
		}

		public string State
        {
			get { return _State; }
			set { _State = value; }
		}

		public string Source
        {
			get { return _Source; }
			set { _Source = value; }
		}

		public string ImagePath
        {
			get { return _ImagePath; }
			set { _ImagePath = value; }
		}

		public string FilePath
        {
			get { return _FilePath; }
			set { _FilePath = value; }
		}

		public bool IsStar
        {
			get { return _IsStar; }
			set { _IsStar = value; }
		}

		public bool IsAlert
        {
			get { return _IsAlert; }
			set { _IsAlert = value; }
		}

		public string AlertDate
        {
			get { return _AlertDate; }
			set { _AlertDate = value; }
		}

		public string AlertInfo
        {
			get { return _AlertInfo; }
			set { _AlertInfo = value; }
		}

		public int CreateUser
        {
			get { return _CreateUser; }
			set { _CreateUser = value; }
		}

		public string CreateDate
        {
			get { return _CreateDate; }
			set { _CreateDate = value; }
		}

		public int ModifyUser
        {
			get { return _ModifyUser; }
			set { _ModifyUser = value; }
		}

		public string ModifyDate
        {
			get { return _ModifyDate; }
			set { _ModifyDate = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Loads the row whose pk_Chance equals id into the fields. If no row matches, Read returns
		/// false and every field keeps its previous value, so callers cannot tell a miss from a hit
		/// by the return alone.
		/// </summary>
		public void GetData(int id)
		{
			SqlConnection _SqlConn = new SqlConnection(Connection.ConnString());
			try
			{
				_SqlConn.Open();
				// The key is bound as an Int parameter rather than joined into the text.
				string _SqlClause="select * from Chance_List where pk_Chance=@pk_Chance";
				SqlCommand _SqlCmd=new SqlCommand(_SqlClause, _SqlConn);
				_SqlCmd.Parameters.Add(new SqlParameter("@pk_Chance", SqlDbType.Int));
				_SqlCmd.Parameters["@pk_Chance"].Value=id;
				SqlDataReader _SqlReader=_SqlCmd.ExecuteReader();
				// Only the first row is read, since pk_Chance selects at most one.
				if(_SqlReader.Read())
				{
					// Numeric columns are turned into strings and parsed back. A NULL column gives
					// an empty string, and Convert.ToInt32("") throws a FormatException, so these
					// columns need values for the load to finish.
					_pk_Chance	= Convert.ToInt32(_SqlReader["pk_Chance"].ToString());
					_fk_Customer	= Convert.ToInt32(_SqlReader["fk_Customer"].ToString());
					_fk_Product	= Convert.ToInt32(_SqlReader["fk_Product"].ToString());
					_fk_User	= Convert.ToInt32(_SqlReader["fk_User"].ToString());
					_fk_Department	= Convert.ToInt32(_SqlReader["fk_Department"].ToString());
					_TypeID	= Convert.ToInt32(_SqlReader["TypeID"].ToString());
					_StatusID	= Convert.ToInt32(_SqlReader["StatusID"].ToString());
					_LevelID	= Convert.ToInt32(_SqlReader["LevelID"].ToString());
					// Text columns use ToString directly, so a NULL arrives as an empty string,
					// not null.
					_Title	= _SqlReader["Title"].ToString();
					_Description	= _SqlReader["Description"].ToString();
					_Contact	= _SqlReader["Contact"].ToString();
					_ContactPhone	= _SqlReader["ContactPhone"].ToString();
					_ProductName	= _SqlReader["ProductName"].ToString();
					// Amount follows the same string round trip. For example, 1500.50 becomes
					// "1500.50", which parses back to 1500.50m under a culture that uses '.' as
					// the decimal separator.
					_Amount	= Convert.ToDecimal(_SqlReader["Amount"].ToString());
					_Advantage	= _SqlReader["Advantage"].ToString();
					_State	= _SqlReader["State"].ToString();
					_Source	= _SqlReader["Source"].ToString();
					_ImagePath	= _SqlReader["ImagePath"].ToString();
					_FilePath	= _SqlReader["FilePath"].ToString();
					// A bit column prints as "True" or "False", which Convert.ToBoolean accepts. A
					// NULL gives an empty string and throws here.
					_IsStar	= Convert.ToBoolean(_SqlReader["IsStar"].ToString());
					_IsAlert	= Convert.ToBoolean(_SqlReader["IsAlert"].ToString());
					_AlertDate	= _SqlReader["AlertDate"].ToString();
					_AlertInfo	= _SqlReader["AlertInfo"].ToString();
					_CreateUser	= Convert.ToInt32(_SqlReader["CreateUser"].ToString());
					_CreateDate	= _SqlReader["CreateDate"].ToString();
					_ModifyUser	= Convert.ToInt32(_SqlReader["ModifyUser"].ToString());
					_ModifyDate	= _SqlReader["ModifyDate"].ToString();
				}
			}
			finally
			{
				// Closing the connection in finally releases it even when a conversion above
				// throws. The exception still reaches the caller.
				_SqlConn.Close();
			}
		}

		/// <summary>
		/// Inserts the current field values as a new row and returns its identity value. It returns
		/// 0 instead of throwing when any step fails, so callers should treat 0 as a failed insert.
		/// </summary>
		public int InsertData()
		{
			SqlConnection _SqlConn = new SqlConnection(Connection.ConnString());
			try
			{
				_SqlConn.Open();
				// pk_Chance is absent from the column list because the database assigns the key.
				// The parameter names match the column names one for one.
				string _SqlClause="insert into Chance_List(fk_Customer,fk_Product,fk_User,fk_Department,TypeID,StatusID,LevelID,Title,Description,Contact,ContactPhone,ProductName,Amount,Advantage,State,Source,ImagePath,FilePath,IsStar,IsAlert,AlertDate,AlertInfo,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Customer,@fk_Product,@fk_User,@fk_Department,@TypeID,@StatusID,@LevelID,@Title,@Description,@Contact,@ContactPhone,@ProductName,@Amount,@Advantage,@State,@Source,@ImagePath,@FilePath,@IsStar,@IsAlert,@AlertDate,@AlertInfo,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand _SqlCmd=new SqlCommand(_SqlClause, _SqlConn);
				_SqlCmd.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
				_SqlCmd.Parameters["@fk_Customer"].Value=_fk_Customer;
				_SqlCmd.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
				_SqlCmd.Parameters["@fk_Product"].Value=_fk_Product;
				_SqlCmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				_SqlCmd.Parameters["@fk_User"].Value=_fk_User;
				_SqlCmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				_SqlCmd.Parameters["@fk_Department"].Value=_fk_Department;
				_SqlCmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				_SqlCmd.Parameters["@TypeID"].Value=_TypeID;
				_SqlCmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				_SqlCmd.Parameters["@StatusID"].Value=_StatusID;
				_SqlCmd.Parameters.Add(new SqlParameter("@LevelID", SqlDbType.Int));
				_SqlCmd.Parameters["@LevelID"].Value=_LevelID;
				// A fixed Size on a string parameter caps what is sent. For example, a
				// 120-character Title goes to the server as its first 100 characters.
				_SqlCmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				_SqlCmd.Parameters["@Title"].Value=_Title;
				// Size -1 declares nvarchar(max), so Description is sent without a length cap.
				_SqlCmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
				_SqlCmd.Parameters["@Description"].Value=_Description;
				_SqlCmd.Parameters.Add(new SqlParameter("@Contact", SqlDbType.NVarChar, 50));
				_SqlCmd.Parameters["@Contact"].Value=_Contact;
				_SqlCmd.Parameters.Add(new SqlParameter("@ContactPhone", SqlDbType.NVarChar, 50));
				_SqlCmd.Parameters["@ContactPhone"].Value=_ContactPhone;
				_SqlCmd.Parameters.Add(new SqlParameter("@ProductName", SqlDbType.NVarChar, 50));
				_SqlCmd.Parameters["@ProductName"].Value=_ProductName;
				_SqlCmd.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
				_SqlCmd.Parameters["@Amount"].Value=_Amount;
				_SqlCmd.Parameters.Add(new SqlParameter("@Advantage", SqlDbType.NVarChar, 50));
				_SqlCmd.Parameters["@Advantage"].Value=_Advantage;
				_SqlCmd.Parameters.Add(new SqlParameter("@State", SqlDbType.NVarChar, 50));
				_SqlCmd.Parameters["@State"].Value=_State;
				_SqlCmd.Parameters.Add(new SqlParameter("@Source", SqlDbType.NVarChar, 50));
				_SqlCmd.Parameters["@Source"].Value=_Source;
				_SqlCmd.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
				_SqlCmd.Parameters["@ImagePath"].Value=_ImagePath;
				_SqlCmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
				_SqlCmd.Parameters["@FilePath"].Value=_FilePath;
				_SqlCmd.Parameters.Add(new SqlParameter("@IsStar", SqlDbType.Bit));
				_SqlCmd.Parameters["@IsStar"].Value=_IsStar;
				_SqlCmd.Parameters.Add(new SqlParameter("@IsAlert", SqlDbType.Bit));
				_SqlCmd.Parameters["@IsAlert"].Value=_IsAlert;
				// The string in _AlertDate is given to a DateTime parameter. The text must be
				// convertible to a date for ExecuteNonQuery to succeed, and otherwise the catch
				// below returns 0.
				_SqlCmd.Parameters.Add(new SqlParameter("@AlertDate", SqlDbType.DateTime));
				_SqlCmd.Parameters["@AlertDate"].Value=_AlertDate;
				_SqlCmd.Parameters.Add(new SqlParameter("@AlertInfo", SqlDbType.NVarChar, 500));
				_SqlCmd.Parameters["@AlertInfo"].Value=_AlertInfo;
				_SqlCmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				_SqlCmd.Parameters["@CreateUser"].Value=_CreateUser;
				_SqlCmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				_SqlCmd.Parameters["@CreateDate"].Value=_CreateDate;
				_SqlCmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				_SqlCmd.Parameters["@ModifyUser"].Value=_ModifyUser;
				_SqlCmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				_SqlCmd.Parameters["@ModifyDate"].Value=_ModifyDate;
				// The insert must run before the identity query below, on the same command and
				// open connection, so that @@identity refers to this session's insert.
				_SqlCmd.ExecuteNonQuery();
				// Reusing the command keeps the parameter collection, which the new text ignores.
				// @@identity returns the last identity value generated in this session.
				_SqlCmd.CommandText="select @@identity";
                return Convert.ToInt32(_SqlCmd.ExecuteScalar());
            }
            catch
            {
                // Every exception from opening, inserting or reading the identity ends here, so
                // the cause is not passed on to the caller.
                return 0;
            }
			finally
			{
				// The finally block still runs after the return in the try or the catch, so the
				// connection is closed on both paths.
				_SqlConn.Close();
			}
		}

		/// <summary>
		/// Overwrites every column of the row whose pk_Chance equals id with the current fields,
		/// including CreateUser and CreateDate. Calling GetData(id) first keeps the columns the
		/// caller did not change. No rows are updated when id matches nothing, and exceptions are
		/// not caught here.
		/// </summary>
		public void UpdateData(int id)
		{
			SqlConnection _SqlConn = new SqlConnection(Connection.ConnString());
			try
			{
				_SqlConn.Open();
				// The SET list names the same 26 columns as the insert. Only the WHERE clause and
				// the @pk_Chance parameter are added.
				string _SqlClause="update Chance_List set fk_Customer=@fk_Customer,fk_Product=@fk_Product,fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,LevelID=@LevelID,Title=@Title,Description=@Description,Contact=@Contact,ContactPhone=@ContactPhone,ProductName=@ProductName,Amount=@Amount,Advantage=@Advantage,State=@State,Source=@Source,ImagePath=@ImagePath,FilePath=@FilePath,IsStar=@IsStar,IsAlert=@IsAlert,AlertDate=@AlertDate,AlertInfo=@AlertInfo,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Chance=@pk_Chance";
				SqlCommand _SqlCmd=new SqlCommand(_SqlClause, _SqlConn);
				_SqlCmd.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
				_SqlCmd.Parameters["@fk_Customer"].Value=_fk_Customer;
				_SqlCmd.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
				_SqlCmd.Parameters["@fk_Product"].Value=_fk_Product;
				_SqlCmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				_SqlCmd.Parameters["@fk_User"].Value=_fk_User;
				_SqlCmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				_SqlCmd.Parameters["@fk_Department"].Value=_fk_Department;
				_SqlCmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				_SqlCmd.Parameters["@TypeID"].Value=_TypeID;
				_SqlCmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				_SqlCmd.Parameters["@StatusID"].Value=_StatusID;
				_SqlCmd.Parameters.Add(new SqlParameter("@LevelID", SqlDbType.Int));
				_SqlCmd.Parameters["@LevelID"].Value=_LevelID;
				_SqlCmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				_SqlCmd.Parameters["@Title"].Value=_Title;
				_SqlCmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
				_SqlCmd.Parameters["@Description"].Value=_Description;
				_SqlCmd.Parameters.Add(new SqlParameter("@Contact", SqlDbType.NVarChar, 50));
				_SqlCmd.Parameters["@Contact"].Value=_Contact;
				_SqlCmd.Parameters.Add(new SqlParameter("@ContactPhone", SqlDbType.NVarChar, 50));
				_SqlCmd.Parameters["@ContactPhone"].Value=_ContactPhone;
				_SqlCmd.Parameters.Add(new SqlParameter("@ProductName", SqlDbType.NVarChar, 50));
				_SqlCmd.Parameters["@ProductName"].Value=_ProductName;
				_SqlCmd.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
				_SqlCmd.Parameters["@Amount"].Value=_Amount;
				_SqlCmd.Parameters.Add(new SqlParameter("@Advantage", SqlDbType.NVarChar, 50));
				_SqlCmd.Parameters["@Advantage"].Value=_Advantage;
				_SqlCmd.Parameters.Add(new SqlParameter("@State", SqlDbType.NVarChar, 50));
				_SqlCmd.Parameters["@State"].Value=_State;
				_SqlCmd.Parameters.Add(new SqlParameter("@Source", SqlDbType.NVarChar, 50));
				_SqlCmd.Parameters["@Source"].Value=_Source;
				_SqlCmd.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
				_SqlCmd.Parameters["@ImagePath"].Value=_ImagePath;
				_SqlCmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
				_SqlCmd.Parameters["@FilePath"].Value=_FilePath;
				_SqlCmd.Parameters.Add(new SqlParameter("@IsStar", SqlDbType.Bit));
				_SqlCmd.Parameters["@IsStar"].Value=_IsStar;
				_SqlCmd.Parameters.Add(new SqlParameter("@IsAlert", SqlDbType.Bit));
				_SqlCmd.Parameters["@IsAlert"].Value=_IsAlert;
				_SqlCmd.Parameters.Add(new SqlParameter("@AlertDate", SqlDbType.DateTime));
				_SqlCmd.Parameters["@AlertDate"].Value=_AlertDate;
				_SqlCmd.Parameters.Add(new SqlParameter("@AlertInfo", SqlDbType.NVarChar, 500));
				_SqlCmd.Parameters["@AlertInfo"].Value=_AlertInfo;
				_SqlCmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				_SqlCmd.Parameters["@CreateUser"].Value=_CreateUser;
				_SqlCmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				_SqlCmd.Parameters["@CreateDate"].Value=_CreateDate;
				_SqlCmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				_SqlCmd.Parameters["@ModifyUser"].Value=_ModifyUser;
				_SqlCmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				_SqlCmd.Parameters["@ModifyDate"].Value=_ModifyDate;
				// The target row comes from the id argument, not from _pk_Chance, so one loaded
				// object can be written over another row's key.
				_SqlCmd.Parameters.Add(new SqlParameter("@pk_Chance", SqlDbType.Int));
				_SqlCmd.Parameters["@pk_Chance"].Value=id;
				// The affected-row count from ExecuteNonQuery is discarded, so the method gives no
				// sign of whether a row matched.
				_SqlCmd.ExecuteNonQuery();
			}
			finally
			{
				_SqlConn.Close();
			}
		}
 
	    /// <summary>
	    /// Deletes the row with the given key through Sql.SqlQuery. It does not open a connection
	    /// itself and leaves the object's fields as they are.
	    /// </summary>
	    public void DeleteData(int id)
	    {
		    // The id is an int, so it is joined into the statement text as digits. A key with no
		    // matching row deletes nothing.
		    Sql.SqlQuery("delete from Chance_List where pk_Chance="+id);
	    }

		#endregion

	}
}
