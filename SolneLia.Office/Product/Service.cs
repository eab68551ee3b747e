/*
 * Maps one row of the Product_Service table onto an object that has a backing field and a property
 * for each column, and reads and writes it through ADO.NET the same way the Process_List class
 * does. GetData loads a row by key into the fields, InsertData stores the fields as a new row and
 * returns the generated key, UpdateData rewrites the row with a given key from the fields, and
 * DeleteData passes a delete statement to Sql.SqlQuery. The fields are the only shared state, so
 * an edit normally loads, changes properties, then updates with the same key. Every method except
 * DeleteData opens a connection of its own and closes it in finally.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SolneLia.Api;

namespace SolneLia.Office.Product
{
    #region 类型 service
    /// <summary>
    /// Holds one Product_Service row. _pk_Service is set only by GetData, and the other methods
    /// either skip it or take the key as a parameter.
    /// </summary>
    public class Service
    {

        private int _pk_Service;
        private int _fk_Product;
        private int _fk_Order;
        private int _fk_Customer;
        private int _fk_User;
        private int _fk_Department;
        private int _TypeID;
        private int _StatusID;
        private string _Title;
        private string _Description;
        private int _Times;
        /// <summary>
        /// StartDate and EndDate, like CreateDate and ModifyDate, are kept as text: GetData fills
        /// them with the reader's ToString output, and InsertData and UpdateData send them to
        /// DateTime parameters, so the stored text must convert back to a date.
        /// </summary>
        private string _StartDate;
        private string _EndDate;
        private int _CreateUser;
        private string _CreateDate;
        private int _ModifyUser;
        private string _ModifyDate;
        public int pk_Service
        {
            set { _pk_Service = value; }
            get { return _pk_Service; }
        }
        public int fk_Product
        {
            set { _fk_Product = value; }
            get { return _fk_Product; }
        }
        public int fk_Order
        {
            set { _fk_Order = value; }
            get { return _fk_Order; }
        }
        public int fk_Customer
        {
            set { _fk_Customer = value; }
            get { return _fk_Customer; }
        }
        public int fk_User
        {
            set { _fk_User = value; }
            get { return _fk_User; }
        }
        public int fk_Department
        {
            set { _fk_Department = value; }
            get { return _fk_Department; }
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
        public string Title
        {
            set { _Title = value; }
            get { return _Title; }
        }
        public string Description
        {
            set { _Description = value; }
            get { return _Description; }
        }
        public int Times
        {
            set { _Times = value; }
            get { return _Times; }
        }
        public string StartDate
        {
            set { _StartDate = value; }
            get { return _StartDate; }
        }
        public string EndDate
        {
            set { _EndDate = value; }
            get { return _EndDate; }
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

        #region  方法
        /// <summary>
        /// Reads the row whose pk_Service equals id into the fields through a parameterized select.
        /// The caller gets the results from the properties, since nothing is returned.
        /// </summary>
        public void GetData(int id)
        {
            SqlConnection Conn = new SqlConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string str = "select * from Product_Service where pk_Service=@pk_Service";
                SqlCommand cmd = new SqlCommand(str, Conn);
                cmd.Parameters.Add(new SqlParameter("@pk_Service", SqlDbType.Int));
                cmd.Parameters["@pk_Service"].Value = id;
                SqlDataReader dr = cmd.ExecuteReader();
                // With no matching row, the fields are left as they were and no error is raised.
                if (dr.Read())
                {
                    // Integer columns are converted from their string form. A NULL column turns
                    // into an empty string, which Convert.ToInt32 rejects with a FormatException,
                    // and that exception is rethrown below, so these columns must hold values.
                    _pk_Service = Convert.ToInt32(dr["pk_Service"].ToString());
                    _fk_Product = Convert.ToInt32(dr["fk_Product"].ToString());
                    _fk_Order = Convert.ToInt32(dr["fk_Order"].ToString());
                    _fk_Customer = Convert.ToInt32(dr["fk_Customer"].ToString());
                    _fk_User = Convert.ToInt32(dr["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(dr["fk_Department"].ToString());
                    _TypeID = Convert.ToInt32(dr["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(dr["StatusID"].ToString());
                    _Title = dr["Title"].ToString();
                    _Description = dr["Description"].ToString();
                    _Times = Convert.ToInt32(dr["Times"].ToString());
                    _StartDate = dr["StartDate"].ToString();
                    _EndDate = dr["EndDate"].ToString();
                    _CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
                    _CreateDate = dr["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(dr["ModifyUser"].ToString());
                    _ModifyDate = dr["ModifyDate"].ToString();
                }
            }
            catch
            {
                // Rethrows unchanged after the finally block has closed the connection.
                throw;
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// Adds the current field values as a new Product_Service row and returns the key the
        /// database assigned. _pk_Service itself is not updated.
        /// </summary>
        public int InsertData()
        {
            SqlConnection Conn = new SqlConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string str = "insert into Product_Service(fk_Product,fk_Order,fk_Customer,fk_User,fk_Department,TypeID,StatusID,Title,Description,Times,StartDate,EndDate,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_Product,@fk_Order,@fk_Customer,@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@Times,@StartDate,@EndDate,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand cmd = new SqlCommand(str, Conn);
                cmd.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
                cmd.Parameters["@fk_Product"].Value = _fk_Product;
                cmd.Parameters.Add(new SqlParameter("@fk_Order", SqlDbType.Int));
                cmd.Parameters["@fk_Order"].Value = _fk_Order;
                cmd.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
                cmd.Parameters["@fk_Customer"].Value = _fk_Customer;
                cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value = _fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value = _fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = _StatusID;
                cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
                cmd.Parameters["@Title"].Value = _Title;
                // Description is limited to 200 characters here, not the 1000 used for
                // Process_List, and a longer string is cut to that size before it is sent. For
                // example, a 300-character description is stored as its first 200 characters.
                cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200));
                cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@Times", SqlDbType.Int));
                cmd.Parameters["@Times"].Value = _Times;
                cmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
                cmd.Parameters["@StartDate"].Value = _StartDate;
                cmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                cmd.Parameters["@EndDate"].Value = _EndDate;
                cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                cmd.Parameters["@CreateUser"].Value = _CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                cmd.ExecuteNonQuery();

                // Running the select on the same command and the same open connection makes
                // @@identity report the identity value just generated by the insert in this
                // session. The old parameters are still attached but are ignored by this text.
                cmd.CommandText = "select @@identity";
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch
            {
                // Every failure, including a failed Open, returns 0 instead of raising an error. A
                // caller can only detect failure by checking for that value.
                return 0;
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// Writes all non-key columns of the row with pk_Service equal to id from the fields,
        /// including the creation columns. Unset fields overwrite stored values with defaults, so
        /// the object should be loaded first. A key that matches no row changes nothing and raises
        /// no error.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection Conn = new SqlConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string str = "update Product_Service set fk_Product=@fk_Product,fk_Order=@fk_Order,fk_Customer=@fk_Customer,fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,Times=@Times,StartDate=@StartDate,EndDate=@EndDate,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Service=@pk_Service";
                SqlCommand cmd = new SqlCommand(str, Conn);
                cmd.Parameters.Add(new SqlParameter("@fk_Product", SqlDbType.Int));
                cmd.Parameters["@fk_Product"].Value = _fk_Product;
                cmd.Parameters.Add(new SqlParameter("@fk_Order", SqlDbType.Int));
                cmd.Parameters["@fk_Order"].Value = _fk_Order;
                cmd.Parameters.Add(new SqlParameter("@fk_Customer", SqlDbType.Int));
                cmd.Parameters["@fk_Customer"].Value = _fk_Customer;
                cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value = _fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value = _fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = _StatusID;
                cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
                cmd.Parameters["@Title"].Value = _Title;
                cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 200));
                cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@Times", SqlDbType.Int));
                cmd.Parameters["@Times"].Value = _Times;
                cmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
                cmd.Parameters["@StartDate"].Value = _StartDate;
                cmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                cmd.Parameters["@EndDate"].Value = _EndDate;
                cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                cmd.Parameters["@CreateUser"].Value = _CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                // The key parameter is bound last, but because parameters are looked up by name,
                // this order has no effect.
                cmd.Parameters.Add(new SqlParameter("@pk_Service", SqlDbType.Int));
                cmd.Parameters["@pk_Service"].Value = id;
                cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// Concatenates the integer key into the statement text, so id 7 gives "delete from
        /// Product_Service where pk_Service=7". The statement then goes through Sql.SqlQuery rather
        /// than a connection managed here.
        /// </summary>
        public void DeleteData(int id)
        {
            Sql.SqlQuery("delete from Product_Service where pk_Service=" + id);
        }
        #endregion
    }
    #endregion
}
