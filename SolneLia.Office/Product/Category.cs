/*
 * Maps one Product_Category row onto an in-memory object and moves it to and from SQL Server. The
 * properties only pass through to private fields. GetData fills the fields from the row with a
 * given key, InsertData writes them as a new row and returns the generated key, UpdateData
 * overwrites an existing row with them, and DeleteData removes a row by key. Each database method
 * opens its own connection from Connection.ConnString() and closes it before returning, so no
 * connection is held between calls.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Product
{
    /// <summary>
    /// ParentID and SortID are copied as plain integers; nothing here checks that a parent row
    /// exists or that sort values are unique.
    /// </summary>
    public class Category
    {
        private int _pk_Category;
        private string _CategoryName;
        private string _Remark;
        private int _ParentID;
        private int _SortID;
        private bool _Visible;
        private string _ImagePath;
        private int _CreateUser;
        /// <summary>
        /// Dates are held as text: GetData stores the reader's string form, and the write methods
        /// hand that string to a DateTime parameter, so it must convert back to a DateTime when the
        /// command runs.
        /// </summary>
        private string _CreateDate;
        private int _ModifyUser;
        private string _ModifyDate;

        public int pk_Category
        {
            get { return _pk_Category; }
            set { _pk_Category = value; }
        }

        public string CategoryName
        {
            get { return _CategoryName; }
            set { _CategoryName = value; }
        }

        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }

        public int ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }

        public int SortID
        {
            get { return _SortID; }
            set { _SortID = value; }
        }

        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        public string ImagePath
        {
            get { return _ImagePath; }
            set { _ImagePath = value; }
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
        /// Loads the row whose pk_Category equals id, passing the key as a typed Int parameter. If
        /// no row matches, Read returns false and every field keeps its previous value; on a fresh
        /// object pk_Category then stays 0.
        /// </summary>
        public void GetData(int id)
        {
            SqlConnection cn = new SqlConnection(Connection.ConnString());

            try
            {
                cn.Open();
                string sql = "select * from Product_Category where pk_Category=@pk_Category";
                SqlCommand cm = new SqlCommand(sql, cn);
                cm.Parameters.Add(new SqlParameter("@pk_Category", System.Data.SqlDbType.Int));
                cm.Parameters["@pk_Category"].Value = id;
                SqlDataReader dr = cm.ExecuteReader();

                if (dr.Read())
                {
                    // Each column is read as text and converted; a NULL reads as an empty string,
                    // which Convert.ToInt32 and Convert.ToBoolean reject with a FormatException. A
                    // bit column reads as True or False, which Convert.ToBoolean parses.
                    _pk_Category = Convert.ToInt32(dr["pk_Category"].ToString());
                    _CategoryName = dr["CategoryName"].ToString();
                    _Remark = dr["Remark"].ToString();
                    _ParentID = Convert.ToInt32(dr["ParentID"].ToString());
                    _SortID = Convert.ToInt32(dr["SortID"].ToString());
                    _Visible = Convert.ToBoolean(dr["Visible"].ToString());
                    _ImagePath = dr["ImagePath"].ToString();
                    _CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
                    _CreateDate = dr["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(dr["ModifyUser"].ToString());
                    _ModifyDate = dr["ModifyDate"].ToString();
                }
            }
            finally
            {
                // Runs even when the query or a conversion throws, so the connection is released;
                // the exception still reaches the caller.
                cn.Close();
            }
        }

        /// <summary>
        /// Sends every field except pk_Category, leaving the key to the table, and returns the new
        /// identity value. Any exception yields 0 instead, and the returned key is not stored back
        /// into _pk_Category.
        /// </summary>
        public int InsertData()
        {
            SqlConnection cn = new SqlConnection(Connection.ConnString());

            try
            {
                cn.Open();
                string sql = "insert into Product_Category(CategoryName,Remark,ParentID,SortID,Visible,ImagePath,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@CategoryName,@Remark,@ParentID,@SortID,@Visible,@ImagePath,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand cm = new SqlCommand(sql, cn);
                cm.Parameters.Add(new SqlParameter("@CategoryName", System.Data.SqlDbType.NVarChar, 100));
                cm.Parameters["@CategoryName"].Value = _CategoryName;
                cm.Parameters.Add(new SqlParameter("@Remark", System.Data.SqlDbType.NVarChar, 500));
                cm.Parameters["@Remark"].Value = _Remark;
                cm.Parameters.Add(new SqlParameter("@ParentID", System.Data.SqlDbType.Int));
                cm.Parameters["@ParentID"].Value = _ParentID;
                cm.Parameters.Add(new SqlParameter("@SortID", System.Data.SqlDbType.Int));
                cm.Parameters["@SortID"].Value = _SortID;
                cm.Parameters.Add(new SqlParameter("@Visible", System.Data.SqlDbType.Bit));
                cm.Parameters["@Visible"].Value = _Visible;
                cm.Parameters.Add(new SqlParameter("@ImagePath", System.Data.SqlDbType.NVarChar, 200));
                cm.Parameters["@ImagePath"].Value = _ImagePath;
                cm.Parameters.Add(new SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
                cm.Parameters["@CreateUser"].Value = _CreateUser;
                cm.Parameters.Add(new SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
                cm.Parameters["@CreateDate"].Value = _CreateDate;
                cm.Parameters.Add(new SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
                cm.Parameters["@ModifyUser"].Value = _ModifyUser;
                cm.Parameters.Add(new SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
                cm.Parameters["@ModifyDate"].Value = _ModifyDate;
                cm.ExecuteNonQuery();
                // Reusing the command keeps this query on the same open connection, which
                // @@identity needs because it reports the last identity value produced in that
                // session.
                cm.CommandText = "select @@identity";
                return Convert.ToInt32(cm.ExecuteScalar());
            }
            catch
            {
                return 0;
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Overwrites every column, including CreateUser and CreateDate, of the row whose key is
        /// the id argument; _pk_Category is not used. Load the fields first, for example with
        /// GetData, or unset fields are written as defaults. If no row matches, nothing changes and
        /// no error is raised.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection cn = new SqlConnection(Connection.ConnString());

            try
            {
                cn.Open();
                string sql = "update Product_Category set CategoryName=@CategoryName,Remark=@Remark,ParentID=@ParentID,SortID=@SortID,Visible=@Visible,ImagePath=@ImagePath,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Category=@pk_Category";
                SqlCommand cm = new SqlCommand(sql, cn);
                cm.Parameters.Add(new SqlParameter("@CategoryName", System.Data.SqlDbType.NVarChar, 100));
                cm.Parameters["@CategoryName"].Value = _CategoryName;
                cm.Parameters.Add(new SqlParameter("@Remark", System.Data.SqlDbType.NVarChar, 500));
                cm.Parameters["@Remark"].Value = _Remark;
                cm.Parameters.Add(new SqlParameter("@ParentID", System.Data.SqlDbType.Int));
                cm.Parameters["@ParentID"].Value = _ParentID;
                cm.Parameters.Add(new SqlParameter("@SortID", System.Data.SqlDbType.Int));
                cm.Parameters["@SortID"].Value = _SortID;
                cm.Parameters.Add(new SqlParameter("@Visible", System.Data.SqlDbType.Bit));
                cm.Parameters["@Visible"].Value = _Visible;
                cm.Parameters.Add(new SqlParameter("@ImagePath", System.Data.SqlDbType.NVarChar, 200));
                cm.Parameters["@ImagePath"].Value = _ImagePath;
                cm.Parameters.Add(new SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
                cm.Parameters["@CreateUser"].Value = _CreateUser;
                cm.Parameters.Add(new SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
                cm.Parameters["@CreateDate"].Value = _CreateDate;
                cm.Parameters.Add(new SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
                cm.Parameters["@ModifyUser"].Value = _ModifyUser;
                cm.Parameters.Add(new SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
                cm.Parameters["@ModifyDate"].Value = _ModifyDate;
                cm.Parameters.Add(new SqlParameter("@pk_Category", System.Data.SqlDbType.Int));
                cm.Parameters["@pk_Category"].Value = id;
                cm.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Because id is an int, the appended text is only a number: id 7 gives "...where
        /// pk_Category=7".
        /// </summary>
        public void DeleteData(int id)
        {
            Sql.SqlQuery("delete from Product_Category where pk_Category=" + id);
        }
    }
}
