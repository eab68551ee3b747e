/*
 * Maps rows of the Invoice_List table onto an object whose private fields hold the key and the
 * columns that GetData reads, each exposed through a plain get/set property. GetData fills those
 * fields from the row with a given key, InsertData writes them as a new row and returns the new
 * key, UpdateData overwrites the row with a given key from them, and DeleteData removes a row by
 * key. The fields are the only shared state, so a typical edit is GetData(id), then property
 * changes, then UpdateData(id) with the same key. GetData, InsertData and UpdateData each open and
 * close their own connection per call.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;

namespace SolneLia.Office.Invoice
{
	/// <summary>
	/// An instance is tied to no row until GetData loads one; InsertData and UpdateData never read
	/// the key field, so the row they touch comes from the database or the id argument.
	/// </summary>
	public class List
	{

		#region Variables

		private int _pk_Invoice;
		private int _fk_Order;
		private int _fk_Customer;
		private int _fk_User;
		private int _fk_Department;
		private int _TypeID;
		private int _StatusID;
		private string _Number;
		private string _InvoiceNumber;
		private string _Title;
		private string _Description;
		private string _Handler;
		private string _FilePath;
		/// <summary>
		/// Read back through a text round trip in GetData, so the value is parsed with the current
		/// culture's decimal format.
		/// </summary>
		private decimal _Amount;
		/// <summary>
		/// Dates are kept as text: GetData stores the reader's value formatted by ToString under
		/// the current culture, and the write methods hand that string to a DateTime parameter, so
		/// it must convert back to a date.
		/// </summary>
		private string _StartDate;
		private string _EndDate;
		private int _CreateUser;
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;

		#endregion

		#region Properties

		public int pk_Invoice
		{
			get { return _pk_Invoice; }
			set { _pk_Invoice = value; }
		}

		public int fk_Order
		{
			get { return _fk_Order; }
			set { _fk_Order = value; }
		}

		public int fk_Customer
		{
			get { return _fk_Customer; }
			set { _fk_Customer = value; }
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

		public string Number
		{
			get { return _Number; }
			set { _Number = value; }
		}

		public string InvoiceNumber
		{
			get { return _InvoiceNumber; }
			set { _InvoiceNumber = value; }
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

		public string Handler
		{
			get { return _Handler; }
			set { _Handler = value; }
		}

		public string FilePath
		{
			get { return _FilePath; }
			set { _FilePath = value; }
		}

		public decimal Amount
		{
			get { return _Amount; }
			set { _Amount = value; }
		}

		public string StartDate
		{
			get { return _StartDate; }
			set { _StartDate = value; }
		}

		public string EndDate
		{
			get { return _EndDate; }
			set { _EndDate = value; }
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

		#region Data

		/// <summary>
		/// Loads one row by key into the fields; the caller reads the results through the
		/// properties.
		/// </summary>
		public void GetData(int id)
		{

			SqlConnection dbconn = new SqlConnection(Connection.ConnString());
			try
			{

				dbconn.Open();
				string sSql = "select * from Invoice_List where pk_Invoice=@pk_Invoice";
				SqlCommand dbCommand = new SqlCommand(sSql, dbconn);
				dbCommand.Parameters.Add(new SqlParameter("@pk_Invoice", SqlDbType.Int));
				dbCommand.Parameters["@pk_Invoice"].Value = id;
				SqlDataReader dataReader = dbCommand.ExecuteReader();
				// When no row matches, nothing is assigned and every field keeps its earlier
				// value, so a missing id is not reported.
				if (dataReader.Read())
				{

					// Each numeric column goes through ToString and then Convert; a NULL reads as
					// DBNull, whose text is empty, so Convert.ToInt32 throws a FormatException
					// that leaves the method after the finally block closes the connection.
					_pk_Invoice = Convert.ToInt32(dataReader["pk_Invoice"].ToString());

					_fk_Order = Convert.ToInt32(dataReader["fk_Order"].ToString());

					_fk_Customer = Convert.ToInt32(dataReader["fk_Customer"].ToString());

					_fk_User = Convert.ToInt32(dataReader["fk_User"].ToString());

					_fk_Department = Convert.ToInt32(dataReader["fk_Department"].ToString());

					_TypeID = Convert.ToInt32(dataReader["TypeID"].ToString());

					_StatusID = Convert.ToInt32(dataReader["StatusID"].ToString());

					// A NULL text column becomes an empty string here rather than null.
					_Number = dataReader["Number"].ToString();

					_InvoiceNumber = dataReader["InvoiceNumber"].ToString();

					_Title = dataReader["Title"].ToString();

					_Description = dataReader["Description"].ToString();

					_Handler = dataReader["Handler"].ToString();

					_FilePath = dataReader["FilePath"].ToString();

					// With a current culture that writes a comma as the decimal mark, 12.50 is
					// read as "12,50" and parsed back to 12.50 under that same culture.
					_Amount = Convert.ToDecimal(dataReader["Amount"].ToString());

					_StartDate = dataReader["StartDate"].ToString();

					_EndDate = dataReader["EndDate"].ToString();

					_CreateUser = Convert.ToInt32(dataReader["CreateUser"].ToString());

					_CreateDate = dataReader["CreateDate"].ToString();

					_ModifyUser = Convert.ToInt32(dataReader["ModifyUser"].ToString());

					_ModifyDate = dataReader["ModifyDate"].ToString();

				}
			}
			finally
			{
				// Runs on success and on any exception, so the connection is released either way.
				dbconn.Close();
			}
		}

		/// <summary>
		/// Writes the current field values as a new row and returns its key, or 0 when anything
		/// fails.
		/// </summary>
		public int InsertData()
		{

			SqlConnection dbconn = new SqlConnection(Connection.ConnString());
			try
			{

				dbconn.Open();
				// pk_Invoice is absent from the column list, so the database assigns the key and
				// the value in _pk_Invoice is ignored.
				string sSql = "insert into Invoice_List(fk_Order,fk_Customer,fk_User,fk_Department,TypeID,StatusID,Number,InvoiceNumber,Title,Description,Handler,FilePath,Amount,StartDate,EndDate,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Order,@fk_Customer,@fk_User,@fk_Department,@TypeID,@StatusID,@Number,@InvoiceNumber,@Title,@Description,@Handler,@FilePath,@Amount,@StartDate,@EndDate,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand dbCommand = new SqlCommand(sSql, dbconn);

				dbCommand.Parameters.Add(new SqlParameter("@fk_Order", SqlDbType.Int));
				dbCommand.Parameters["@fk_Order"].Value = _fk_Order;

				dbCommand.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
				dbCommand.Parameters["@fk_Customer"].Value = _fk_Customer;

				dbCommand.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				dbCommand.Parameters["@fk_User"].Value = _fk_User;

				dbCommand.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				dbCommand.Parameters["@fk_Department"].Value = _fk_Department;

				dbCommand.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				dbCommand.Parameters["@TypeID"].Value = _TypeID;

				dbCommand.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				dbCommand.Parameters["@StatusID"].Value = _StatusID;

				// The size given with each NVarChar parameter sets its declared length.
				dbCommand.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar, 50));
				dbCommand.Parameters["@Number"].Value = _Number;

				dbCommand.Parameters.Add(new SqlParameter("@InvoiceNumber", SqlDbType.NVarChar, 50));
				dbCommand.Parameters["@InvoiceNumber"].Value = _InvoiceNumber;

				dbCommand.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				dbCommand.Parameters["@Title"].Value = _Title;

				// A size of -1 declares the parameter as nvarchar(max).
				dbCommand.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
				dbCommand.Parameters["@Description"].Value = _Description;

				dbCommand.Parameters.Add(new SqlParameter("@Handler", SqlDbType.NVarChar, 20));
				dbCommand.Parameters["@Handler"].Value = _Handler;

				dbCommand.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
				dbCommand.Parameters["@FilePath"].Value = _FilePath;

				dbCommand.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
				dbCommand.Parameters["@Amount"].Value = _Amount;

				dbCommand.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
				dbCommand.Parameters["@StartDate"].Value = _StartDate;

				dbCommand.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
				dbCommand.Parameters["@EndDate"].Value = _EndDate;

				dbCommand.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				dbCommand.Parameters["@CreateUser"].Value = _CreateUser;

				dbCommand.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				dbCommand.Parameters["@CreateDate"].Value = _CreateDate;

				dbCommand.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				dbCommand.Parameters["@ModifyUser"].Value = _ModifyUser;

				dbCommand.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				dbCommand.Parameters["@ModifyDate"].Value = _ModifyDate;

				dbCommand.ExecuteNonQuery();

				// The same command runs a second statement on the same open connection, so
				// @@identity reports the identity value last generated in that session; if the
				// insert produced key 42, this returns 42.
				dbCommand.CommandText = "select @@identity";
				return Convert.ToInt32(dbCommand.ExecuteScalar());

			}
			catch
			{
				// Any exception, from opening the connection through the insert or the identity
				// query, is swallowed and turned into 0, so callers must treat 0 as failure.
				return 0;
			}
			finally
			{
				dbconn.Close();
			}
		}

		/// <summary>
		/// Overwrites every listed column of the row whose key is id with the current fields; the
		/// key comes from the argument, not from _pk_Invoice. Create and modify columns are written
		/// too, so on a fresh instance that only had Title set, UpdateData(7) writes 0 into
		/// fk_Order and the other integer columns of row 7, which is why the fields are normally
		/// loaded with GetData first. Unlike InsertData there is no catch, so errors reach the
		/// caller.
		/// </summary>
		public void UpdateData(int id)
		{

			SqlConnection dbconn = new SqlConnection(Connection.ConnString());
			try
			{

				dbconn.Open();
				string sSql = "update Invoice_List set fk_Order=@fk_Order,fk_Customer=@fk_Customer,fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Number=@Number,InvoiceNumber=@InvoiceNumber,Title=@Title,Description=@Description,Handler=@Handler,FilePath=@FilePath,Amount=@Amount,StartDate=@StartDate,EndDate=@EndDate,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Invoice=@pk_Invoice";
				SqlCommand dbCommand = new SqlCommand(sSql, dbconn);

				dbCommand.Parameters.Add(new SqlParameter("@fk_Order", SqlDbType.Int));
				dbCommand.Parameters["@fk_Order"].Value = _fk_Order;

				dbCommand.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
				dbCommand.Parameters["@fk_Customer"].Value = _fk_Customer;

				dbCommand.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				dbCommand.Parameters["@fk_User"].Value = _fk_User;

				dbCommand.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				dbCommand.Parameters["@fk_Department"].Value = _fk_Department;

				dbCommand.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				dbCommand.Parameters["@TypeID"].Value = _TypeID;

				dbCommand.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				dbCommand.Parameters["@StatusID"].Value = _StatusID;

				dbCommand.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar, 50));
				dbCommand.Parameters["@Number"].Value = _Number;

				dbCommand.Parameters.Add(new SqlParameter("@InvoiceNumber", SqlDbType.NVarChar, 50));
				dbCommand.Parameters["@InvoiceNumber"].Value = _InvoiceNumber;

				dbCommand.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
				dbCommand.Parameters["@Title"].Value = _Title;

				dbCommand.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
				dbCommand.Parameters["@Description"].Value = _Description;

				dbCommand.Parameters.Add(new SqlParameter("@Handler", SqlDbType.NVarChar, 20));
				dbCommand.Parameters["@Handler"].Value = _Handler;

				dbCommand.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
				dbCommand.Parameters["@FilePath"].Value = _FilePath;

				dbCommand.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
				dbCommand.Parameters["@Amount"].Value = _Amount;

				dbCommand.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
				dbCommand.Parameters["@StartDate"].Value = _StartDate;

				dbCommand.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
				dbCommand.Parameters["@EndDate"].Value = _EndDate;

				dbCommand.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				dbCommand.Parameters["@CreateUser"].Value = _CreateUser;

				dbCommand.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				dbCommand.Parameters["@CreateDate"].Value = _CreateDate;

				dbCommand.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				dbCommand.Parameters["@ModifyUser"].Value = _ModifyUser;

				dbCommand.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				dbCommand.Parameters["@ModifyDate"].Value = _ModifyDate;

				// The key parameter is the only one not taken from a field; it binds the where
				// clause.
				dbCommand.Parameters.Add(new SqlParameter("@pk_Invoice", SqlDbType.Int));
				dbCommand.Parameters["@pk_Invoice"].Value = id;

				// The affected-row count is discarded, so an id that matches no row passes
				// silently.
				dbCommand.ExecuteNonQuery();

			}
			finally
			{
				dbconn.Close();
			}
		}

		/// <summary>
		/// Builds the statement by appending the integer id as text, so DeleteData(15) passes
		/// "delete from Invoice_List where pk_Invoice=15" to Sql.SqlQuery; the fields of this
		/// instance are left untouched.
		/// </summary>
		public void DeleteData(int id)
		{
			Sql.SqlQuery("delete from Invoice_List where pk_Invoice=" + id);
		}

		#endregion

	}
}
