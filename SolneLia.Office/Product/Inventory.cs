/*
 * Maps one Product_Inventory row onto an in-memory object and moves it to and from SQL Server,
 * following the same pattern as Category. The properties only pass through to private fields.
 * GetData fills the fields from the row with a given key, InsertData writes them as a new row and
 * returns the generated key, UpdateData overwrites a row by key, and DeleteData removes one. The
 * fk_ fields, TypeID and StatusID travel as plain integers with no checks here, so their meaning
 * and validity rest with the caller and the database. Each method opens and closes its own
 * connection.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Product
{
    /// <summary>
    /// Neither quantity is derived from the other: Qty and InventoryQty are each read and written
    /// exactly as set, so the caller must set both.
    /// </summary>
    public class Inventory
    {
        private int _pk_Inventory;
        private int _fk_Product;
        private int _fk_User;
        private int _fk_Department;
        private int _TypeID;
        private int _StatusID;
        private string _Title;
        private string _Description;
        private int _Qty;
        private int _InventoryQty;
        /// <summary>
        /// DoDate, CreateDate and ModifyDate are strings. GetData stores the reader's text form of
        /// each date, and the write methods pass that text to DateTime parameters, where it must
        /// convert back when the command runs.
        /// </summary>
        private string _DoDate;
        private string _Remark;
        private int _CreateUser;
        private string _CreateDate;
        private int _ModifyUser;
        private string _ModifyDate;

        public int pk_Inventory
        {
            get { return _pk_Inventory; }
            set { _pk_Inventory = value; }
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

        public int Qty
        {
            get { return _Qty; }
            set { _Qty = value; }
        }

        public int InventoryQty
        {
            get { return _InventoryQty; }
            set { _InventoryQty = value; }
        }

        public string DoDate
        {
            get { return _DoDate; }
            set { _DoDate = value; }
        }

        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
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

        /// <summary>
        /// Loads the row whose pk_Inventory equals id. If no row matches, Read returns false and
        /// all sixteen fields keep their earlier values; on a new object pk_Inventory stays 0,
        /// which a caller can test afterwards.
        /// </summary>
        public void GetData(int id)
        {
            SqlConnection cn = new SqlConnection(Connection.ConnString());

            try
            {
                cn.Open();
                string sql = "select * from Product_Inventory where pk_Inventory=@pk_Inventory";
                SqlCommand cm = new SqlCommand(sql, cn);
                cm.Parameters.Add(new SqlParameter("@pk_Inventory", System.Data.SqlDbType.Int));
                cm.Parameters["@pk_Inventory"].Value = id;
                SqlDataReader dr = cm.ExecuteReader();

                if (dr.Read())
                {
                    // Every integer column goes through its string form into Convert.ToInt32. A
                    // NULL in any of these columns reads as an empty string and throws a
                    // FormatException, leaving the fields assigned before it already changed.
                    _pk_Inventory = Convert.ToInt32(dr["pk_Inventory"].ToString());
                    _fk_Product = Convert.ToInt32(dr["fk_Product"].ToString());
                    _fk_User = Convert.ToInt32(dr["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(dr["fk_Department"].ToString());
                    _TypeID = Convert.ToInt32(dr["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(dr["StatusID"].ToString());
                    _Title = dr["Title"].ToString();
                    _Description = dr["Description"].ToString();
                    _Qty = Convert.ToInt32(dr["Qty"].ToString());
                    _InventoryQty = Convert.ToInt32(dr["InventoryQty"].ToString());
                    _DoDate = dr["DoDate"].ToString();
                    _Remark = dr["Remark"].ToString();
                    _CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
                    _CreateDate = dr["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(dr["ModifyUser"].ToString());
                    _ModifyDate = dr["ModifyDate"].ToString();
                }
            }
            finally
            {
                // Closes the connection whether or not an exception occurred; exceptions are not
                // caught here, so they propagate to the caller.
                cn.Close();
            }
        }

        /// <summary>
        /// Writes all fields except pk_Inventory as a new row and returns its identity value, for
        /// example 42 if the table generated key 42. Any exception, including a failed Open, makes
        /// the method return 0, and the new key is not copied into _pk_Inventory.
        /// </summary>
        public int InsertData()
        {
            SqlConnection cn = new SqlConnection(Connection.ConnString());

            try
            {
                cn.Open();
                string sql = "insert into Product_Inventory(fk_Product,fk_User,fk_Department,TypeID,StatusID,Title,Description,Qty,InventoryQty,DoDate,Remark,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Product,@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@Qty,@InventoryQty,@DoDate,@Remark,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand cm = new SqlCommand(sql, cn);
                cm.Parameters.Add(new SqlParameter("@fk_Product", System.Data.SqlDbType.Int));
                cm.Parameters["@fk_Product"].Value = _fk_Product;
                cm.Parameters.Add(new SqlParameter("@fk_User", System.Data.SqlDbType.Int));
                cm.Parameters["@fk_User"].Value = _fk_User;
                cm.Parameters.Add(new SqlParameter("@fk_Department", System.Data.SqlDbType.Int));
                cm.Parameters["@fk_Department"].Value = _fk_Department;
                cm.Parameters.Add(new SqlParameter("@TypeID", System.Data.SqlDbType.Int));
                cm.Parameters["@TypeID"].Value = _TypeID;
                cm.Parameters.Add(new SqlParameter("@StatusID", System.Data.SqlDbType.Int));
                cm.Parameters["@StatusID"].Value = _StatusID;
                cm.Parameters.Add(new SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 100));
                cm.Parameters["@Title"].Value = _Title;
                // A size of -1 declares an nvarchar(max) parameter, so Description has no length
                // limit here, unlike Title (100) and Remark (500).
                cm.Parameters.Add(new SqlParameter("@Description", System.Data.SqlDbType.NVarChar, -1));
                cm.Parameters["@Description"].Value = _Description;
                cm.Parameters.Add(new SqlParameter("@Qty", System.Data.SqlDbType.Int));
                cm.Parameters["@Qty"].Value = _Qty;
                cm.Parameters.Add(new SqlParameter("@InventoryQty", System.Data.SqlDbType.Int));
                cm.Parameters["@InventoryQty"].Value = _InventoryQty;
                cm.Parameters.Add(new SqlParameter("@DoDate", System.Data.SqlDbType.DateTime));
                cm.Parameters["@DoDate"].Value = _DoDate;
                cm.Parameters.Add(new SqlParameter("@Remark", System.Data.SqlDbType.NVarChar, 500));
                cm.Parameters["@Remark"].Value = _Remark;
                cm.Parameters.Add(new SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
                cm.Parameters["@CreateUser"].Value = _CreateUser;
                cm.Parameters.Add(new SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
                cm.Parameters["@CreateDate"].Value = _CreateDate;
                cm.Parameters.Add(new SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
                cm.Parameters["@ModifyUser"].Value = _ModifyUser;
                cm.Parameters.Add(new SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
                cm.Parameters["@ModifyDate"].Value = _ModifyDate;
                cm.ExecuteNonQuery();
                // The same command object is reused so the identity query runs on the same open
                // connection as the insert; @@identity reports the last identity value created in
                // that session.
                cm.CommandText = "select @@identity";
                return Convert.ToInt32(cm.ExecuteScalar());
            }
            catch
            {
                // Every exception ends here, so the caller sees only 0; the finally block still
                // closes the connection.
                return 0;
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Replaces every column of the row whose key is the id argument, including CreateUser and
        /// CreateDate; _pk_Inventory is ignored. Load the fields with GetData first so that
        /// unchanged columns are written back as they were rather than as zero or null. If no row
        /// has that key, nothing changes and no error is raised.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection cn = new SqlConnection(Connection.ConnString());

            try
            {
                cn.Open();
                string sql = "update Product_Inventory set fk_Product=@fk_Product,fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,Qty=@Qty,InventoryQty=@InventoryQty,DoDate=@DoDate,Remark=@Remark,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Inventory=@pk_Inventory";
                SqlCommand cm = new SqlCommand(sql, cn);
                cm.Parameters.Add(new SqlParameter("@fk_Product", System.Data.SqlDbType.Int));
                cm.Parameters["@fk_Product"].Value = _fk_Product;
                cm.Parameters.Add(new SqlParameter("@fk_User", System.Data.SqlDbType.Int));
                cm.Parameters["@fk_User"].Value = _fk_User;
                cm.Parameters.Add(new SqlParameter("@fk_Department", System.Data.SqlDbType.Int));
                cm.Parameters["@fk_Department"].Value = _fk_Department;
                cm.Parameters.Add(new SqlParameter("@TypeID", System.Data.SqlDbType.Int));
                cm.Parameters["@TypeID"].Value = _TypeID;
                cm.Parameters.Add(new SqlParameter("@StatusID", System.Data.SqlDbType.Int));
                cm.Parameters["@StatusID"].Value = _StatusID;
                cm.Parameters.Add(new SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 100));
                cm.Parameters["@Title"].Value = _Title;
                cm.Parameters.Add(new SqlParameter("@Description", System.Data.SqlDbType.NVarChar, -1));
                cm.Parameters["@Description"].Value = _Description;
                cm.Parameters.Add(new SqlParameter("@Qty", System.Data.SqlDbType.Int));
                cm.Parameters["@Qty"].Value = _Qty;
                cm.Parameters.Add(new SqlParameter("@InventoryQty", System.Data.SqlDbType.Int));
                cm.Parameters["@InventoryQty"].Value = _InventoryQty;
                cm.Parameters.Add(new SqlParameter("@DoDate", System.Data.SqlDbType.DateTime));
                cm.Parameters["@DoDate"].Value = _DoDate;
                cm.Parameters.Add(new SqlParameter("@Remark", System.Data.SqlDbType.NVarChar, 500));
                cm.Parameters["@Remark"].Value = _Remark;
                cm.Parameters.Add(new SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
                cm.Parameters["@CreateUser"].Value = _CreateUser;
                cm.Parameters.Add(new SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
                cm.Parameters["@CreateDate"].Value = _CreateDate;
                cm.Parameters.Add(new SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
                cm.Parameters["@ModifyUser"].Value = _ModifyUser;
                cm.Parameters.Add(new SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
                cm.Parameters["@ModifyDate"].Value = _ModifyDate;
                cm.Parameters.Add(new SqlParameter("@pk_Inventory", System.Data.SqlDbType.Int));
                cm.Parameters["@pk_Inventory"].Value = id;
                cm.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// The int id is appended to the statement as text, so id 15 yields "...where
        /// pk_Inventory=15"; the call runs through Sql.SqlQuery rather than a command built here.
        /// </summary>
        public void DeleteData(int id)
        {
            Sql.SqlQuery("delete from Product_Inventory where pk_Inventory=" + id);
        }
    }
}
