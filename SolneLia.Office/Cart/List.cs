/*
 * Maps one row of the Cart_List table onto an object with a field per column, and loads, inserts,
 * updates and deletes that row. GetData fills the fields from the row whose pk_Cart equals the
 * given id. InsertData and UpdateData send the current field values as typed parameters, and
 * DeleteData removes a row by key. Every method except DeleteData opens its own connection from
 * Connection.ConnString() and closes it in a finally block, so no connection is held between
 * calls. The object's fields are the only state the methods share, which is how values loaded by
 * GetData reach a later UpdateData.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Cart
{
    using String = System.String;
    /// <summary>
    /// Fields start at 0, 0m or null until GetData or the setters fill them, and InsertData and
    /// UpdateData write whatever the fields hold at the time of the call.
    /// </summary>
    public class List
    {
        #region 属性设置
        /// <summary>
        /// Only GetData writes this field. InsertData does not store the key it returns here, and
        /// UpdateData picks its row by its id argument instead.
        /// </summary>
        private int _pk_Cart;
        private int _fk_Customer;
        private int _fk_Product;
        private int _TypeID;
        private int _StatusID;
        private decimal _Price;
        private int _Qty;
        /// <summary>
        /// Amount is stored and sent exactly as set; nothing in this class derives it from Price
        /// and Qty, so changing Qty leaves Amount as it was.
        /// </summary>
        private decimal _Amount;
        private int _Points;
        private int _CreateUser;
        /// <summary>
        /// Held as text but bound to a DateTime parameter on insert and update, so the string must
        /// convert to a date when the command runs. GetData refills it with the reader value's
        /// ToString() form.
        /// </summary>
        private string _CreateDate;
        private int _ModifyUser;
        private string _ModifyDate;
        public int pk_Cart
        {
            set { _pk_Cart = value; }
            get { return _pk_Cart; }
        }
        public int fk_Customer
        {
            set { _fk_Customer = value; }
            get { return _fk_Customer; }
        }
        public int fk_Product
        {
            set { _fk_Product = value; }
            get { return _fk_Product; }
        }
        public int TypeID
        {
            set { _TypeID = value; }
            get { return _TypeID; }
        }
        public int StatusID
        {
            set { _StatusID = value; }
            get { return _StatusID; }
        }
        public decimal Price
        {
            set { _Price = value; }
            get { return _Price; }
        }
        public int Qty
        {
            set { _Qty = value; }
            get { return _Qty; }
        }
        public decimal Amount
        {
            set { _Amount = value; }
            get { return _Amount; }
        }
        public int Points
        {
            set { _Points = value; }
            get { return _Points; }
        }
        public int CreateUser
        {
            set { _CreateUser = value; }
            get { return _CreateUser; }
        }
        public string CreateDate
        {
            set { _CreateDate = value; }
            get { return _CreateDate; }
        }
        public int ModifyUser
        {
            set { _ModifyUser = value; }
            get { return _ModifyUser; }
        }
        public string ModifyDate
        {
            set { _ModifyDate = value; }
            get { return _ModifyDate; }
        }
        #endregion

        #region  Method
        /// <summary>
        /// 取得某条记录
        /// </summary>
        public void GetData(int id)
        {
            // Each call makes a new connection. The finally block closes it even when a read or
            // conversion throws, and because there is no catch the exception then reaches the
            // caller.
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string strSql = "select * from Cart_List where pk_Cart=@pk_Cart";
                SqlCommand cmd = new SqlCommand(strSql, conn);
                cmd.Parameters.Add(new SqlParameter("@pk_Cart", SqlDbType.Int));
                cmd.Parameters["@pk_Cart"].Value = id;
                SqlDataReader dr = cmd.ExecuteReader();
                // Only the first matching row is read. When no row has this pk_Cart, every field
                // keeps its previous value and no error is raised.
                if (dr.Read())
                {
                    // Numeric columns go through ToString() and then Convert. A NULL column
                    // becomes an empty string, which Convert.ToInt32 and Convert.ToDecimal reject
                    // with a FormatException, so every numeric column must be non-NULL for the
                    // load to finish. For example, a Qty of 3 reads as "3" and parses back to 3.
                    this._pk_Cart = Convert.ToInt32(dr["pk_Cart"].ToString());
                    this._fk_Customer = Convert.ToInt32(dr["fk_Customer"].ToString());
                    this._fk_Product = Convert.ToInt32(dr["fk_Product"].ToString());
                    this._TypeID = Convert.ToInt32(dr["TypeID"].ToString());
                    this._StatusID = Convert.ToInt32(dr["StatusID"].ToString());
                    this._Price = Convert.ToDecimal(dr["Price"].ToString());
                    this._Qty = Convert.ToInt32(dr["Qty"].ToString());
                    this._Amount = Convert.ToDecimal(dr["Amount"].ToString());
                    this._Points = Convert.ToInt32(dr["Points"].ToString());
                    this._CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
                    // Dates come back through DateTime.ToString(), so the text follows the current
                    // culture's format rather than the database's.
                    this._CreateDate = dr["CreateDate"].ToString();
                    this._ModifyUser = Convert.ToInt32(dr["ModifyUser"].ToString());
                    this._ModifyDate = dr["ModifyDate"].ToString();
                }
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// 插入一条记录
        /// </summary>
        public int InsertData()
        {
            // Returns the new row's key, or 0 when anything fails, because the catch swallows
            // every exception, including connection, date-conversion and insert errors.
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string strSql = "insert into Cart_List(";
                // pk_Cart is not in the column list; the key is read back afterwards with
                // @@identity.
                strSql += "fk_Customer,fk_Product,TypeID,StatusID,Price,Qty,Amount,Points,CreateUser,CreateDate,ModifyUser,ModifyDate) values (";
                strSql += "@fk_Customer,@fk_Product,@TypeID,@StatusID,@Price,@Qty,@Amount,@Points,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand cmd = new SqlCommand(strSql, conn);
                cmd.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
                cmd.Parameters["@fk_Customer"].Value = this._fk_Customer;
                cmd.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
                cmd.Parameters["@fk_Product"].Value = this._fk_Product;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = this._TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = this._StatusID;
                cmd.Parameters.Add(new SqlParameter("@Price", SqlDbType.Decimal));
                cmd.Parameters["@Price"].Value = this._Price;
                cmd.Parameters.Add(new SqlParameter("@Qty", SqlDbType.Int));
                cmd.Parameters["@Qty"].Value = this._Qty;
                cmd.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
                cmd.Parameters["@Amount"].Value = this._Amount;
                cmd.Parameters.Add(new SqlParameter("@Points", SqlDbType.Int));
                cmd.Parameters["@Points"].Value = this._Points;
                cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                cmd.Parameters["@CreateUser"].Value = this._CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = this._CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value = this._ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = this._ModifyDate;
                cmd.ExecuteNonQuery();
                // The same command and the still-open connection are reused, because @@identity is
                // tied to this session and has to be read before the finally block closes it. The
                // insert parameters stay attached to the command, but the new text does not use
                // them.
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
        /// 更新一条记录
        /// </summary>
        public void UpdateData(int id)
        {
            // Overwrites every column of the row whose pk_Cart equals id, including CreateUser and
            // CreateDate, with the current fields. Any field not loaded by GetData or set by the
            // caller is sent as it stands in place of the stored value.
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                String strSql = "update Cart_List set ";
                strSql += "fk_Customer=@fk_Customer,fk_Product=@fk_Product,TypeID=@TypeID,StatusID=@StatusID,Price=@Price,Qty=@Qty,Amount=@Amount,Points=@Points,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate";
                strSql += " where pk_Cart=@pk_Cart";
                SqlCommand cmd = new SqlCommand(strSql, conn);
                cmd.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
                cmd.Parameters["@fk_Customer"].Value = this._fk_Customer;
                cmd.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
                cmd.Parameters["@fk_Product"].Value = this._fk_Product;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = this._TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = this._StatusID;
                cmd.Parameters.Add(new SqlParameter("@Price", SqlDbType.Decimal));
                cmd.Parameters["@Price"].Value = this._Price;
                cmd.Parameters.Add(new SqlParameter("@Qty", SqlDbType.Int));
                cmd.Parameters["@Qty"].Value = this._Qty;
                cmd.Parameters.Add(new SqlParameter("@Amount", SqlDbType.Decimal));
                cmd.Parameters["@Amount"].Value = this._Amount;
                cmd.Parameters.Add(new SqlParameter("@Points", SqlDbType.Int));
                cmd.Parameters["@Points"].Value = this._Points;
                cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                cmd.Parameters["@CreateUser"].Value = this._CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = this._CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value = this._ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = this._ModifyDate;
                // The row is chosen by the id argument, not by the pk_Cart field, so the two can
                // differ. An id that matches no row updates nothing and raises no error.
                cmd.Parameters.Add(new SqlParameter("@pk_Cart", SqlDbType.Int));
                cmd.Parameters["@pk_Cart"].Value = id;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // Failures are not caught here; they reach the caller after the connection is
                // closed.
                conn.Close();
            }
        }
        /// <summary>
        /// 删除一条记录
        /// </summary>
        public void DeleteData(int id)
        {
            // The int id is appended to the statement text instead of being bound as a parameter,
            // and the text is handed to Sql.SqlQuery. This method opens no connection itself and
            // returns nothing about how many rows were removed.
            string strSql = "delete from Cart_List where pk_Cart=" + id;
            Sql.SqlQuery(strSql);
        }
        #endregion
    }
}
