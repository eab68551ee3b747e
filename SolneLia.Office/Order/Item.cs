/*
 * Maps one Order_Item row to a mutable object and moves it to and from SQL Server. The private
 * fields mirror the row's columns. GetData fills them from the row with a given key, and
 * InsertData and UpdateData send the current values back as typed parameters, so the object must
 * be filled through its properties or GetData before either write. Each method that opens a
 * connection closes it in a finally block, so no connection outlives a call. Dates travel as
 * strings that SQL Server converts when they are written.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Order
{
    using String = System.String;
	/// <summary>
	/// One order line. It keeps no link to other rows beyond the fk_Order and fk_Product numbers it
	/// stores.
	/// </summary>
	public class Item
	{
		/// <summary>
		/// Set only by GetData. Neither write sends it: the insert lets the database assign the
		/// key, and the update targets its id argument instead.
		/// </summary>
		private int _pk_Item;
		private int _fk_Order;
		private int _fk_Product;
		private string _CategoryName;
		private string _ProductName;
		private string _Number;
		private string _Model;
		private string _ImagePath;
		private decimal _Price;
		/// <summary>
		/// Stored exactly as given. Nothing here derives it from Price and Qty, so the caller keeps
		/// the two consistent.
		/// </summary>
		private decimal _Amount;
		private int _Currency;
		private int _Qty;
		private string _Unit;
		private string _Remark;
		private int _CreateUser;
		/// <summary>
		/// Holds the date as text. GetData fills it with the DateTime column's ToString(),
		/// formatted in the current culture. The writes pass that text to a DateTime parameter, so
		/// it must parse back as a date.
		/// </summary>
		private string _CreateDate;
		private int _ModifyUser;
		private string _ModifyDate;

		public int pk_Item { get { return _pk_Item; } set { _pk_Item = value; } }
		public int fk_Order { get { return _fk_Order; } set { _fk_Order = value; } }
		public int fk_Product { get { return _fk_Product; } set { _fk_Product = value; } }
		public string CategoryName { get { return _CategoryName; } set { _CategoryName = value; } }
		public string ProductName { get { return _ProductName; } set { _ProductName = value; } }
		public string Number { get { return _Number; } set { _Number = value; } }
		public string Model { get { return _Model; } set { _Model = value; } }
		public string ImagePath { get { return _ImagePath; } set { _ImagePath = value; } }
		public decimal Price { get { return _Price; } set { _Price = value; } }
		public decimal Amount { get { return _Amount; } set { _Amount = value; } }
		public int Currency { get { return _Currency; } set { _Currency = value; } }
		public int Qty { get { return _Qty; } set { _Qty = value; } }
		public string Unit { get { return _Unit; } set { _Unit = value; } }
		public string Remark { get { return _Remark; } set { _Remark = value; } }
		public int CreateUser { get { return _CreateUser; } set { _CreateUser = value; } }
		public string CreateDate { get { return _CreateDate; } set { _CreateDate = value; } }
		public int ModifyUser { get { return _ModifyUser; } set { _ModifyUser = value; } }
		public string ModifyDate { get { return _ModifyDate; } set { _ModifyDate = value; } }
		
		//Get
		public void GetData(int id)
		{
			// Loads the row whose pk_Item equals id into the fields. When no row matches, Read
			// returns false and every field keeps its earlier value. A miss therefore shows only
			// as pk_Item staying unchanged, for example 0 on a new object.
			SqlConnection sqlConnection = new SqlConnection(Connection.ConnString());
			try
			{
				sqlConnection.Open();
				string str = "select * from Order_Item where pk_Item=@pk_Item";
				SqlCommand sqlCommand = new SqlCommand(str, sqlConnection);
				sqlCommand.Parameters.Add(new SqlParameter("@pk_Item", SqlDbType.Int));
				sqlCommand.Parameters["@pk_Item"].Value = id;
				// The reader is not closed on its own; closing the connection in the finally block
				// ends it.
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if(sqlDataReader.Read())
				{
					// Numeric columns are read as text and then parsed. A NULL column turns into
					// an empty string, which makes Convert.ToInt32 or Convert.ToDecimal throw
					// FormatException. With no catch here, that leaves the fields partly filled
					// when the exception reaches the caller.
					_pk_Item = Convert.ToInt32(sqlDataReader["pk_Item"].ToString());
					_fk_Order = Convert.ToInt32(sqlDataReader["fk_Order"].ToString());
					_fk_Product = Convert.ToInt32(sqlDataReader["fk_Product"].ToString());
					_CategoryName = sqlDataReader["CategoryName"].ToString();
					_ProductName = sqlDataReader["ProductName"].ToString();
					_Number = sqlDataReader["Number"].ToString();
					_Model = sqlDataReader["Model"].ToString();
					_ImagePath = sqlDataReader["ImagePath"].ToString();
					// The decimal is formatted and parsed in the same current culture, so a value
					// such as 12.50 comes back as 12.50.
					_Price = Convert.ToDecimal(sqlDataReader["Price"].ToString());
					_Amount = Convert.ToDecimal(sqlDataReader["Amount"].ToString());
					_Currency = Convert.ToInt32(sqlDataReader["Currency"].ToString());
					_Qty = Convert.ToInt32(sqlDataReader["Qty"].ToString());
					_Unit = sqlDataReader["Unit"].ToString();
					_Remark = sqlDataReader["Remark"].ToString();
					_CreateUser = Convert.ToInt32(sqlDataReader["CreateUser"].ToString());
					_CreateDate = sqlDataReader["CreateDate"].ToString();
					_ModifyUser = Convert.ToInt32(sqlDataReader["ModifyUser"].ToString());
					_ModifyDate = sqlDataReader["ModifyDate"].ToString();
				}
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		//Insert
		public int InsertData()
		{
			// Inserts the fields as a new row and returns the new key. It returns 0 on any
			// exception, including a failed open. It does not set _pk_Item, so the caller has to
			// store the returned key.
			SqlConnection sqlConnection = new SqlConnection(Connection.ConnString());
			try
			{
				sqlConnection.Open();
				string str = "insert into Order_Item(fk_Order,fk_Product,CategoryName,ProductName,Number,Model,ImagePath,Price,Amount,Currency,Qty,Unit,Remark,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Order,@fk_Product,@CategoryName,@ProductName,@Number,@Model,@ImagePath,@Price,@Amount,@Currency,@Qty,@Unit,@Remark,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
				SqlCommand sqlCommand = new SqlCommand(str, sqlConnection);
				// Parameters bind by name, so their order does not need to match the column list.
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Order", SqlDbType.Int));
				sqlCommand.Parameters["@fk_Order"].Value = _fk_Order;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
				sqlCommand.Parameters["@fk_Product"].Value = _fk_Product;
				sqlCommand.Parameters.Add(new SqlParameter("@CategoryName", SqlDbType.NVarChar, 100));
				sqlCommand.Parameters["@CategoryName"].Value = _CategoryName;
				sqlCommand.Parameters.Add(new SqlParameter("@ProductName", SqlDbType.NVarChar, 100));
				sqlCommand.Parameters["@ProductName"].Value = _ProductName;
				sqlCommand.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar, 50));
				sqlCommand.Parameters["@Number"].Value = _Number;
				sqlCommand.Parameters.Add(new SqlParameter("@Model", SqlDbType.NVarChar, 50));
				sqlCommand.Parameters["@Model"].Value = _Model;
				sqlCommand.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
				sqlCommand.Parameters["@ImagePath"].Value = _ImagePath;
				sqlCommand.Parameters.Add(new SqlParameter("@Price", SqlDbType.Decimal));
				sqlCommand.Parameters["@Price"].Value = _Price;
				sqlCommand.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
				sqlCommand.Parameters["@Amount"].Value = _Amount;
				sqlCommand.Parameters.Add(new SqlParameter("@Currency", SqlDbType.Int));
				sqlCommand.Parameters["@Currency"].Value = _Currency;
				sqlCommand.Parameters.Add(new SqlParameter("@Qty", SqlDbType.Int));
				sqlCommand.Parameters["@Qty"].Value = _Qty;
				sqlCommand.Parameters.Add(new SqlParameter("@Unit", SqlDbType.NVarChar, 10));
				sqlCommand.Parameters["@Unit"].Value = _Unit;
				sqlCommand.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 200));
				sqlCommand.Parameters["@Remark"].Value = _Remark;
				sqlCommand.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				sqlCommand.Parameters["@CreateUser"].Value = _CreateUser;
				sqlCommand.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				// The string is converted to DateTime only when the command runs. If it does not
				// parse, the exception falls into the catch below and the method returns 0.
				sqlCommand.Parameters["@CreateDate"].Value = _CreateDate;
				sqlCommand.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				sqlCommand.Parameters["@ModifyUser"].Value = _ModifyUser;
				sqlCommand.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				sqlCommand.Parameters["@ModifyDate"].Value = _ModifyDate;
				sqlCommand.ExecuteNonQuery();
				// Reuses the same command on the still-open connection to read @@identity, the
				// last identity value created in this session, so it must run before the finally
				// block closes the connection. Example: if the insert got key 57, ExecuteScalar
				// returns 57 as a decimal, and Convert.ToInt32 yields 57.
				sqlCommand.CommandText = "select @@identity";
				return Convert.ToInt32(sqlCommand.ExecuteScalar());
			}
			catch
			{
				// A failure at any step (open, insert or identity read) comes out as 0, and the
				// exception is not kept, so 0 is the only failure signal a caller gets.
				return 0;
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		//Update
		public void UpdateData(int id)
		{
			// Overwrites every column of the row keyed by id from the current fields, including
			// CreateUser and CreateDate. Fields never loaded or set go out as 0 or null, so
			// callers usually run GetData first. Unlike InsertData, exceptions reach the caller. A
			// key that matches no row changes nothing and raises nothing, because the affected-row
			// count is ignored.
			SqlConnection sqlConnection = new SqlConnection(Connection.ConnString());
			try
			{
				sqlConnection.Open();
				string str = "update Order_Item set fk_Order=@fk_Order,fk_Product=@fk_Product,CategoryName=@CategoryName,ProductName=@ProductName,Number=@Number,Model=@Model,ImagePath=@ImagePath,Price=@Price,Amount=@Amount,Currency=@Currency,Qty=@Qty,Unit=@Unit,Remark=@Remark,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Item=@pk_Item";
				SqlCommand sqlCommand = new SqlCommand(str, sqlConnection);
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Order", SqlDbType.Int));
				sqlCommand.Parameters["@fk_Order"].Value = _fk_Order;
				sqlCommand.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
				sqlCommand.Parameters["@fk_Product"].Value = _fk_Product;
				sqlCommand.Parameters.Add(new SqlParameter("@CategoryName", SqlDbType.NVarChar, 100));
				sqlCommand.Parameters["@CategoryName"].Value = _CategoryName;
				sqlCommand.Parameters.Add(new SqlParameter("@ProductName", SqlDbType.NVarChar, 100));
				sqlCommand.Parameters["@ProductName"].Value = _ProductName;
				sqlCommand.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar, 50));
				sqlCommand.Parameters["@Number"].Value = _Number;
				sqlCommand.Parameters.Add(new SqlParameter("@Model", SqlDbType.NVarChar, 50));
				sqlCommand.Parameters["@Model"].Value = _Model;
				sqlCommand.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
				sqlCommand.Parameters["@ImagePath"].Value = _ImagePath;
				sqlCommand.Parameters.Add(new SqlParameter("@Price", SqlDbType.Decimal));
				sqlCommand.Parameters["@Price"].Value = _Price;
				sqlCommand.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
				sqlCommand.Parameters["@Amount"].Value = _Amount;
				sqlCommand.Parameters.Add(new SqlParameter("@Currency", SqlDbType.Int));
				sqlCommand.Parameters["@Currency"].Value = _Currency;
				sqlCommand.Parameters.Add(new SqlParameter("@Qty", SqlDbType.Int));
				sqlCommand.Parameters["@Qty"].Value = _Qty;
				sqlCommand.Parameters.Add(new SqlParameter("@Unit", SqlDbType.NVarChar, 10));
				sqlCommand.Parameters["@Unit"].Value = _Unit;
				sqlCommand.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 200));
				sqlCommand.Parameters["@Remark"].Value = _Remark;
				sqlCommand.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				sqlCommand.Parameters["@CreateUser"].Value = _CreateUser;
				sqlCommand.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				sqlCommand.Parameters["@CreateDate"].Value = _CreateDate;
				sqlCommand.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				sqlCommand.Parameters["@ModifyUser"].Value = _ModifyUser;
				sqlCommand.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				sqlCommand.Parameters["@ModifyDate"].Value = _ModifyDate;
				sqlCommand.Parameters.Add(new SqlParameter("@pk_Item", SqlDbType.Int));
				// The row is chosen by the argument, not by _pk_Item, so the two can differ.
				sqlCommand.Parameters["@pk_Item"].Value = id;
				sqlCommand.ExecuteNonQuery();
			}
			finally
			{
				sqlConnection.Close();
			}
		}
		
		//Delete
		public void DeleteData(int id)
		{
			// Builds the delete statement by appending the integer id to the text and passes it to
			// Sql.SqlQuery. The fields of this object stay as they were.
			Sql.SqlQuery("delete from Order_Item where pk_Item=" + id);
		}
	}
}
