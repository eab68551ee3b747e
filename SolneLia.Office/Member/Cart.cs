/*
 * Reads and writes one Member_Cart row through the fields of a Cart object, and each method opens
 * its own connection from Connection.ConnString(). GetData fills the fields from the row with a
 * given key, and InsertData writes them as a new row and returns its key. UpdateData writes every
 * column from the fields over the row with a given key, so it should follow GetData, or columns
 * the caller did not set are overwritten with the field defaults. DeleteData removes a row by key
 * and does not read the fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Member
{
    /// <summary>
    /// One Member_Cart row: a product (fk_ID) in a member's cart. TypeID 0 is a cart row, 1 a row
    /// of a direct purchase; StatusID 0 is a row not yet ordered.
    /// </summary>
    public class Cart
    {
        /// <summary>
        /// Only GetData sets pk_Cart; InsertData neither reads nor sets it, so the new key must be
        /// taken from its return value.
        /// </summary>
        private int _pk_Cart;
        private int _fk_Member;
        private int _TypeID;
        private int _StatusID;
        private int _fk_ID;
        private int _Qty;
        private string _Remark;
        /// <summary>
        /// Held as text: GetData stores the column's ToString() form, and the insert and update
        /// pass it to a DateTime parameter, which must parse it when the command runs.
        /// </summary>
        private string _CreateDate;
        public int pk_Cart
        {
            get { return _pk_Cart; }
            set { _pk_Cart = value; }
        }
        public int fk_Member
        {
            get { return _fk_Member; }
            set { _fk_Member = value; }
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
        public int fk_ID
        {
            get { return _fk_ID; }
            set { _fk_ID = value; }
        }
        public int Qty
        {
            get { return _Qty; }
            set { _Qty = value; }
        }
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        public string CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        //get single row
        public void GetData(int id)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("select * from Member_Cart where pk_Cart=@pk_Cart", conn);
                cmd.Parameters.Add(new SqlParameter("@pk_Cart", SqlDbType.Int));
                cmd.Parameters["@pk_Cart"].Value = id;
                SqlDataReader objReader = cmd.ExecuteReader();
                // With no matching row the fields keep their values: a fresh object still holds 0
                // and null, and a reused object keeps the earlier row.
                if (objReader.Read())
                {
                    // Each number goes through ToString() and back, so a NULL column gives "",
                    // which Convert.ToInt32 rejects with a FormatException.
                    _pk_Cart = Convert.ToInt32(objReader["pk_Cart"].ToString());
                    _fk_Member = Convert.ToInt32(objReader["fk_Member"].ToString());
                    _TypeID = Convert.ToInt32(objReader["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(objReader["StatusID"].ToString());
                    _fk_ID = Convert.ToInt32(objReader["fk_ID"].ToString());
                    _Qty = Convert.ToInt32(objReader["Qty"].ToString());
                    _Remark = objReader["Remark"].ToString();
                    _CreateDate = objReader["CreateDate"].ToString();
                }
            }
        }

        //insert row; returns the new id, 0 when the insert fails
        public int InsertData()
        {
            // Any failure, from opening the connection to a value a parameter cannot convert, ends
            // in the catch and gives 0, the only sign of a failed insert.
            try
            {
                using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
                {
                    conn.Open();
                    SqlCommand cmd = new SqlCommand("insert into Member_Cart(fk_Member,TypeID,StatusID,fk_ID,Qty,Remark,CreateDate) values (@fk_Member,@TypeID,@StatusID,@fk_ID,@Qty,@Remark,@CreateDate)", conn);
                    cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
                    cmd.Parameters["@fk_Member"].Value = _fk_Member;
                    cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                    cmd.Parameters["@TypeID"].Value = _TypeID;
                    cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                    cmd.Parameters["@StatusID"].Value = _StatusID;
                    cmd.Parameters.Add(new SqlParameter("@fk_ID", SqlDbType.Int));
                    cmd.Parameters["@fk_ID"].Value = _fk_ID;
                    cmd.Parameters.Add(new SqlParameter("@Qty", SqlDbType.Int));
                    cmd.Parameters["@Qty"].Value = _Qty;
                    cmd.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 200));
                    // A null Remark or CreateDate leaves its parameter without a value, which is
                    // not sent, and the command fails.
                    cmd.Parameters["@Remark"].Value = _Remark;
                    cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                    cmd.Parameters["@CreateDate"].Value = _CreateDate;
                    cmd.ExecuteNonQuery();
                    // The same command and open connection are reused, so @@identity is read in
                    // the session that made the insert.
                    cmd.CommandText = "select @@identity";
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch
            {
                return 0;
            }
        }

        //update row
        public void UpdateData(int id)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                // The row is chosen by id, and the pk_Cart field is not read.
                SqlCommand cmd = new SqlCommand("update Member_Cart set fk_Member=@fk_Member,TypeID=@TypeID,StatusID=@StatusID,fk_ID=@fk_ID,Qty=@Qty,Remark=@Remark,CreateDate=@CreateDate where pk_Cart=@pk_Cart", conn);
                cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
                cmd.Parameters["@fk_Member"].Value = _fk_Member;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = _StatusID;
                cmd.Parameters.Add(new SqlParameter("@fk_ID", SqlDbType.Int));
                cmd.Parameters["@fk_ID"].Value = _fk_ID;
                cmd.Parameters.Add(new SqlParameter("@Qty", SqlDbType.Int));
                cmd.Parameters["@Qty"].Value = _Qty;
                cmd.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 200));
                cmd.Parameters["@Remark"].Value = _Remark;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@pk_Cart", SqlDbType.Int));
                cmd.Parameters["@pk_Cart"].Value = id;
                // A key with no row changes nothing and raises no error; unlike in InsertData,
                // failures here reach the caller.
                cmd.ExecuteNonQuery();
            }
        }

        public void DeleteData(int id)
        {
            // The int key is written into the statement text, and Sql.SqlQuery runs it; a key with
            // no row deletes nothing.
            Sql.SqlQuery("delete from Member_Cart where pk_Cart=" + id);
        }
    }
}
