/*
 * Maps one row of the Campaign_List table onto an object of plain fields and properties and moves
 * it to and from SQL Server. GetData fills the fields from the row with a given key. InsertData
 * and UpdateData write every field back through a parameterised command. DeleteData removes a row
 * by key. The usual edit path is GetData, then setting properties, then UpdateData with the same
 * key, because UpdateData overwrites every column with whatever the fields hold. Each method opens
 * its own connection from Connection.ConnString() and closes it in a finally block, so no
 * connection outlives a call.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Campaign
{
	/// <summary>
	/// Holds one campaign row in memory; nothing is validated when properties are set, so checks on
	/// values happen only in the database when a command runs.
	/// </summary>
	public class List
	{
		#region Data Variable
		/// <summary>
		/// Key of the row; GetData sets it from the table, InsertData leaves it for the database to
		/// assign, and UpdateData matches on its own id argument rather than this field.
		/// </summary>
		private int _pk_Campaign;
		private int _fk_User;
		private int _fk_Department;
		private int _TypeID;
		private int _StatusID;
		private string _Title;
		private string _Description;
		private string _ProductName;
		private string _Target;
		private decimal _Budget;
		private decimal _BudgetTrue;
		private string _Result;
		private decimal _RateReturn;
		private string _ImagePath;
		private string _FilePath;
		/// <summary>
		/// Dates are kept as strings: GetData fills them with the reader value's ToString() text,
		/// and the write methods hand that text to DateTime parameters, so it must be in a form
		/// that converts back to a date when the command runs.
		/// </summary>
		private string _StartDate;
		private string _EndDate;
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;
		#endregion

		#region Properties
		/// <summary>
		/// Every property below only reads or writes its backing field, with no conversion or
		/// checking.
		/// </summary>
		public int pk_Campaign
		{
			get {return _pk_Campaign;}
			set {_pk_Campaign = value;}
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
		public string Title
		{
			get {return _Title;}
			set {_Title = value;}
		}
		public string Description
		{
			get {return _Description;}
			set {_Description = value;}
		}
		public string ProductName
		{
			get {return _ProductName;}
			set {_ProductName = value;}
		}
		public string Target
		{
			get {return _Target;}
			set {_Target = value;}
		}
		public decimal Budget
		{
			get {return _Budget;}
			set {_Budget = value;}
		}
		public decimal BudgetTrue
		{
			get {return _BudgetTrue;}
			set {_BudgetTrue = value;}
		}
		public string Result
		{
			get {return _Result;}
			set {_Result = value;}
		}
		public decimal RateReturn
		{
			get {return _RateReturn;}
			set {_RateReturn = value;}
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
		#endregion

		/// <summary>
		/// Loads the row whose key equals id into the fields; an exception from opening, querying
		/// or converting leaves the object partly filled and propagates after the connection is
		/// closed.
		/// </summary>
		public void GetData(int id)
		{
			SqlConnection myConn = new SqlConnection(Connection.ConnString());
			try
			{
				myConn.Open();
				string strQuery = "select * from Campaign_List where pk_Campaign=@pk_Campaign";
				SqlCommand myCmd = new SqlCommand(strQuery, myConn);
				myCmd.Parameters.Add(new SqlParameter("@pk_Campaign", SqlDbType.Int));
				myCmd.Parameters["@pk_Campaign"].Value = id;
				SqlDataReader myReader = myCmd.ExecuteReader();
				// When no row matches, Read returns false and every field keeps its previous
				// value, so a caller cannot tell a missing row from an unchanged object.
				if (myReader.Read())
				{
					// Each value goes through ToString() before conversion; a NULL column becomes
					// an empty string, which is kept as is for text fields but makes
					// Convert.ToInt32 or Convert.ToDecimal throw a FormatException.
					_pk_Campaign = Convert.ToInt32(myReader["pk_Campaign"].ToString());
					_fk_User = Convert.ToInt32(myReader["fk_User"].ToString());
					_fk_Department = Convert.ToInt32(myReader["fk_Department"].ToString());
					_TypeID = Convert.ToInt32(myReader["TypeID"].ToString());
					_StatusID = Convert.ToInt32(myReader["StatusID"].ToString());
					_Title = myReader["Title"].ToString();
					_Description = myReader["Description"].ToString();
					_ProductName = myReader["ProductName"].ToString();
					_Target = myReader["Target"].ToString();
					_Budget = Convert.ToDecimal(myReader["Budget"].ToString());
					_BudgetTrue = Convert.ToDecimal(myReader["BudgetTrue"].ToString());
					_Result = myReader["Result"].ToString();
					_RateReturn = Convert.ToDecimal(myReader["RateReturn"].ToString());
					_ImagePath = myReader["ImagePath"].ToString();
					_FilePath = myReader["FilePath"].ToString();
					// A datetime column arrives as DateTime.ToString() text in the current
					// culture's format, not in the format SQL Server stored it in.
					_StartDate = myReader["StartDate"].ToString();
					_EndDate = myReader["EndDate"].ToString();
					_CreateUser = Convert.ToInt32(myReader["CreateUser"].ToString());
					_CreateDate = myReader["CreateDate"].ToString();
					_ModifyUser = Convert.ToInt32(myReader["ModifyUser"].ToString());
					_ModifyDate = myReader["ModifyDate"].ToString();
				}
			}
			finally
			{
				myConn.Close();
			}
		}
		/// <summary>
		/// Inserts the fields as a new row and returns the key the database assigned, or 0 when any
		/// step fails, because the catch swallows every exception.
		/// </summary>
		public int InsertData()
		{
			SqlConnection myConn = new SqlConnection(Connection.ConnString());
			try
			{
				myConn.Open();
				// pk_Campaign is left out of the column list so the database supplies the key that
				// the query after the insert reads back.
				string strQuery = "insert into Campaign_List(fk_User,fk_Department,TypeID,StatusID,Title,Description,ProductName,Target,Budget,BudgetTrue,Result,RateReturn,ImagePath,FilePath,StartDate,EndDate,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@ProductName,@Target,@Budget,@BudgetTrue,@Result,@RateReturn,@ImagePath,@FilePath,@StartDate,@EndDate,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand myCmd = new SqlCommand(strQuery, myConn);
				myCmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				myCmd.Parameters["@fk_User"].Value = _fk_User;
				myCmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				myCmd.Parameters["@fk_Department"].Value = _fk_Department;
				myCmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				myCmd.Parameters["@TypeID"].Value = _TypeID;
				myCmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				myCmd.Parameters["@StatusID"].Value = _StatusID;
				// Text parameters carry explicit sizes (100, 20, 200, or -1 for nvarchar(max)); a
				// longer string is cut to that size when it is sent instead of being rejected.
				myCmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				myCmd.Parameters["@Title"].Value = _Title;
				myCmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
				myCmd.Parameters["@Description"].Value = _Description;
				myCmd.Parameters.Add(new SqlParameter("@ProductName", SqlDbType.NVarChar, 100));
				myCmd.Parameters["@ProductName"].Value = _ProductName;
				myCmd.Parameters.Add(new SqlParameter("@Target", SqlDbType.NVarChar, 100));
				myCmd.Parameters["@Target"].Value = _Target;
				// Decimal parameters are added without precision or scale, so those follow from
				// the value that is assigned to them.
				myCmd.Parameters.Add(new SqlParameter("@Budget", SqlDbType.Decimal));
				myCmd.Parameters["@Budget"].Value = _Budget;
				myCmd.Parameters.Add(new SqlParameter("@BudgetTrue", SqlDbType.Decimal));
				myCmd.Parameters["@BudgetTrue"].Value = _BudgetTrue;
				myCmd.Parameters.Add(new SqlParameter("@Result", SqlDbType.NVarChar, 20));
				myCmd.Parameters["@Result"].Value = _Result;
				myCmd.Parameters.Add(new SqlParameter("@RateReturn", SqlDbType.Decimal));
				myCmd.Parameters["@RateReturn"].Value = _RateReturn;
				myCmd.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
				myCmd.Parameters["@ImagePath"].Value = _ImagePath;
				myCmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
				myCmd.Parameters["@FilePath"].Value = _FilePath;
				// A string assigned to a DateTime parameter is converted only when the command
				// executes; text that does not parse makes the insert throw, which the catch turns
				// into a return value of 0.
				myCmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
				myCmd.Parameters["@StartDate"].Value = _StartDate;
				myCmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
				myCmd.Parameters["@EndDate"].Value = _EndDate;
				myCmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				myCmd.Parameters["@CreateUser"].Value = _CreateUser;
				myCmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				myCmd.Parameters["@CreateDate"].Value = _CreateDate;
				myCmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				myCmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				myCmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				myCmd.Parameters["@ModifyDate"].Value = _ModifyDate;
				myCmd.ExecuteNonQuery();
				// The same command object and open connection are reused because @@identity is
				// scoped to the session; querying it after the connection closes would not return
				// this insert's key. The parameters already added stay attached but the new text
				// does not use them.
				myCmd.CommandText = "select @@identity";
				// ExecuteScalar returns the identity as a numeric value, which Convert.ToInt32
				// narrows; for example 42 becomes 42.
				return Convert.ToInt32(myCmd.ExecuteScalar());
			}
			catch
			{
				return 0;
			}
			finally
			{
				myConn.Close();
			}
		}
		/// <summary>
		/// Overwrites the row with key id using every field, including CreateUser and CreateDate,
		/// so fields that were never loaded or set write zeros or nulls over stored data. A key
		/// that matches no row changes nothing and raises no error, and other failures propagate
		/// after the connection closes.
		/// </summary>
		public void UpdateData(int id)
		{
			SqlConnection myConn = new SqlConnection(Connection.ConnString());
			try
			{
				myConn.Open();
				string strQuery = "update Campaign_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,ProductName=@ProductName,Target=@Target,Budget=@Budget,BudgetTrue=@BudgetTrue,Result=@Result,RateReturn=@RateReturn,ImagePath=@ImagePath,FilePath=@FilePath,StartDate=@StartDate,EndDate=@EndDate,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Campaign=@pk_Campaign";
				SqlCommand myCmd = new SqlCommand(strQuery, myConn);
				myCmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				myCmd.Parameters["@fk_User"].Value = _fk_User;
				myCmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				myCmd.Parameters["@fk_Department"].Value = _fk_Department;
				myCmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				myCmd.Parameters["@TypeID"].Value = _TypeID;
				myCmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				myCmd.Parameters["@StatusID"].Value = _StatusID;
				myCmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				myCmd.Parameters["@Title"].Value = _Title;
				myCmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
				myCmd.Parameters["@Description"].Value = _Description;
				myCmd.Parameters.Add(new SqlParameter("@ProductName", SqlDbType.NVarChar, 100));
				myCmd.Parameters["@ProductName"].Value = _ProductName;
				myCmd.Parameters.Add(new SqlParameter("@Target", SqlDbType.NVarChar, 100));
				myCmd.Parameters["@Target"].Value = _Target;
				myCmd.Parameters.Add(new SqlParameter("@Budget", SqlDbType.Decimal));
				myCmd.Parameters["@Budget"].Value = _Budget;
				myCmd.Parameters.Add(new SqlParameter("@BudgetTrue", SqlDbType.Decimal));
				myCmd.Parameters["@BudgetTrue"].Value = _BudgetTrue;
				myCmd.Parameters.Add(new SqlParameter("@Result", SqlDbType.NVarChar, 20));
				myCmd.Parameters["@Result"].Value = _Result;
				myCmd.Parameters.Add(new SqlParameter("@RateReturn", SqlDbType.Decimal));
				myCmd.Parameters["@RateReturn"].Value = _RateReturn;
				myCmd.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
				myCmd.Parameters["@ImagePath"].Value = _ImagePath;
				myCmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
				myCmd.Parameters["@FilePath"].Value = _FilePath;
				myCmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
				myCmd.Parameters["@StartDate"].Value = _StartDate;
				myCmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
				myCmd.Parameters["@EndDate"].Value = _EndDate;
				myCmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				myCmd.Parameters["@CreateUser"].Value = _CreateUser;
				myCmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				myCmd.Parameters["@CreateDate"].Value = _CreateDate;
				myCmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				myCmd.Parameters["@ModifyUser"].Value = _ModifyUser;
				myCmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				myCmd.Parameters["@ModifyDate"].Value = _ModifyDate;
				// The key comes from the id argument, not from _pk_Campaign, so a caller can load
				// one row and write its values to another.
				myCmd.Parameters.Add(new SqlParameter("@pk_Campaign", SqlDbType.Int));
				myCmd.Parameters["@pk_Campaign"].Value = id;
				myCmd.ExecuteNonQuery();
			}
			finally
			{
				myConn.Close();
			}
		}
		/// <summary>
		/// Deletes the row with key id through the Sql.SqlQuery helper instead of a parameterised
		/// command; the int is formatted into the statement text, for example id 7 gives "delete
		/// from Campaign_List where pk_Campaign=7".
		/// </summary>
		public void DeleteData(int id)
		{
			Sql.SqlQuery("delete from Campaign_List where pk_Campaign=" + id);
		}
	}
}
