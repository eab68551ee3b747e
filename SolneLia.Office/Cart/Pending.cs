/*
 * Maps one row of the Cart_Pending table onto an object, with load, insert, update and delete
 * methods that follow the same pattern as the Cart_List class. Every column except the integer key
 * is held as a string. GetData reads each column with ToString(), while InsertData and UpdateData
 * bind the strings as NVarChar of size 50, except CreateDate, which is bound as DateTime. Every
 * method except DeleteData opens a connection from Connection.ConnString() and closes it in
 * finally, and the fields carry values from one call to the next.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Cart
{
    using String = System.String;
    public class Pending
    {
        #region 属性设置
        /// <summary>
        /// Only GetData writes this field. Inserts let the database assign the key, and UpdateData
        /// targets its id argument.
        /// </summary>
        private int _pk_Pending;
        private string _Title;
        private string _MemberID;
        /// <summary>
        /// CreateDate is the only column sent as DateTime, so its text must convert to a date when
        /// a command runs. OrderDate is sent as plain NVarChar text with no date conversion.
        /// </summary>
        private string _CreateDate;
        private string _OrderNumber;
        private string _OrderDate;
        /// <summary>
        /// SpecialPrice is kept as text; this class never parses it as a number on the way in or
        /// out.
        /// </summary>
        private string _SpecialPrice;
        private string _Remark;
        public int pk_Pending
        {
            set { _pk_Pending = value; }
            get { return _pk_Pending; }
        }
        public string Title
        {
            set { _Title = value; }
            get { return _Title; }
        }
        public string MemberID
        {
            set { _MemberID = value; }
            get { return _MemberID; }
        }
        public string CreateDate
        {
            set { _CreateDate = value; }
            get { return _CreateDate; }
        }
        public string OrderNumber
        {
            set { _OrderNumber = value; }
            get { return _OrderNumber; }
        }
        public string OrderDate
        {
            set { _OrderDate = value; }
            get { return _OrderDate; }
        }
        public string SpecialPrice
        {
            set { _SpecialPrice = value; }
            get { return _SpecialPrice; }
        }
        public string Remark
        {
            set { _Remark = value; }
            get { return _Remark; }
        }
        #endregion

        #region  Method
        /// <summary>
        /// 取得某条记录
        /// </summary>
        public void GetData(int id)
        {
            // The finally block closes the connection even if the read throws. There is no catch,
            // so errors reach the caller.
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string strSql = "select * from Cart_Pending where pk_Pending=@pk_Pending";
                SqlCommand cmd = new SqlCommand(strSql, conn);
                cmd.Parameters.Add(new SqlParameter("@pk_Pending", SqlDbType.Int));
                cmd.Parameters["@pk_Pending"].Value = id;
                SqlDataReader dr = cmd.ExecuteReader();
                // A miss leaves every field as it was. Because the string columns use ToString(),
                // a NULL becomes an empty string instead of throwing; only pk_Pending goes through
                // Convert.ToInt32.
                if (dr.Read())
                {
                    this._pk_Pending = Convert.ToInt32(dr["pk_Pending"].ToString());
                    this._Title = dr["Title"].ToString();
                    this._MemberID = dr["MemberID"].ToString();
                    this._CreateDate = dr["CreateDate"].ToString();
                    this._OrderNumber = dr["OrderNumber"].ToString();
                    this._OrderDate = dr["OrderDate"].ToString();
                    this._SpecialPrice = dr["SpecialPrice"].ToString();
                    this._Remark = dr["Remark"].ToString();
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
            // Returns the new pk_Pending, or 0 on any exception, because the catch swallows every
            // error, including a CreateDate string that cannot convert to a date.
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string strSql = "insert into Cart_Pending(";
                strSql += "Title,MemberID,CreateDate,OrderNumber,OrderDate,SpecialPrice,Remark) values (";
                strSql += "@Title,@MemberID,@CreateDate,@OrderNumber,@OrderDate,@SpecialPrice,@Remark)";
                SqlCommand cmd = new SqlCommand(strSql, conn);
                // The strings are bound with a size of 50, and SqlClient truncates longer values
                // to that size when the command runs.
                cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Title"].Value = this._Title;
                cmd.Parameters.Add(new SqlParameter("@MemberID", SqlDbType.NVarChar, 50));
                cmd.Parameters["@MemberID"].Value = this._MemberID;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = this._CreateDate;
                cmd.Parameters.Add(new SqlParameter("@OrderNumber", SqlDbType.NVarChar, 50));
                cmd.Parameters["@OrderNumber"].Value = this._OrderNumber;
                cmd.Parameters.Add(new SqlParameter("@OrderDate", SqlDbType.NVarChar, 50));
                cmd.Parameters["@OrderDate"].Value = this._OrderDate;
                cmd.Parameters.Add(new SqlParameter("@SpecialPrice", SqlDbType.NVarChar, 50));
                cmd.Parameters["@SpecialPrice"].Value = this._SpecialPrice;
                cmd.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Remark"].Value = this._Remark;
                cmd.ExecuteNonQuery();
                // @@identity is read on the same open connection because its value belongs to this
                // session. The insert parameters remain on the command, but this text does not use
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
            // Rewrites all seven non-key columns of the row whose pk_Pending equals id, so values
            // not set on this object are sent in place of the stored ones. The _pk_Pending field
            // plays no part in choosing the row.
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                String strSql = "update Cart_Pending set ";
                strSql += "Title=@Title,MemberID=@MemberID,CreateDate=@CreateDate,OrderNumber=@OrderNumber,OrderDate=@OrderDate,SpecialPrice=@SpecialPrice,Remark=@Remark";
                strSql += " where pk_Pending=@pk_Pending";
                SqlCommand cmd = new SqlCommand(strSql, conn);
                cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Title"].Value = this._Title;
                cmd.Parameters.Add(new SqlParameter("@MemberID", SqlDbType.NVarChar, 50));
                cmd.Parameters["@MemberID"].Value = this._MemberID;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = this._CreateDate;
                cmd.Parameters.Add(new SqlParameter("@OrderNumber", SqlDbType.NVarChar, 50));
                cmd.Parameters["@OrderNumber"].Value = this._OrderNumber;
                cmd.Parameters.Add(new SqlParameter("@OrderDate", SqlDbType.NVarChar, 50));
                cmd.Parameters["@OrderDate"].Value = this._OrderDate;
                cmd.Parameters.Add(new SqlParameter("@SpecialPrice", SqlDbType.NVarChar, 50));
                cmd.Parameters["@SpecialPrice"].Value = this._SpecialPrice;
                cmd.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Remark"].Value = this._Remark;
                cmd.Parameters.Add(new SqlParameter("@pk_Pending", SqlDbType.Int));
                cmd.Parameters["@pk_Pending"].Value = id;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // Errors are not caught here; they reach the caller after the connection closes.
                conn.Close();
            }
        }
        /// <summary>
        /// 删除一条记录
        /// </summary>
        public void DeleteData(int id)
        {
            // The int id is concatenated into the text instead of being bound, and execution is
            // left to Sql.SqlQuery, so this method opens no connection of its own and reports
            // nothing back.
            string strSql = "delete from Cart_Pending where pk_Pending=" + id;
            Sql.SqlQuery(strSql);
        }
        #endregion
    }
}
