/*
 * Reads, inserts and deletes one Member_Favorite row through the fields of a Favorite object, and
 * each call opens its own connection from Connection.ConnString(). GetData fills the fields from
 * the row with a given key, InsertData writes them as a new row and returns its key, and
 * DeleteData removes a row by key. The class has no update method.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Member
{
    /// <summary>
    /// One Member_Favorite row: a product (TypeID 0, fk_ID) a member keeps.
    /// </summary>
    public class Favorite
    {
        /// <summary>
        /// Only GetData fills pk_Favorite; InsertData neither reads nor sets it.
        /// </summary>
        private int _pk_Favorite;
        private int _fk_Member;
        private int _TypeID;
        private int _fk_ID;
        private string _Title;
        private string _Remark;
        private string _Url;
        /// <summary>
        /// Held as text: GetData stores the column's ToString() form, and InsertData sends it to a
        /// DateTime parameter, which must parse it.
        /// </summary>
        private string _CreateDate;
        public int pk_Favorite
        {
            get { return _pk_Favorite; }
            set { _pk_Favorite = value; }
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
        public int fk_ID
        {
            get { return _fk_ID; }
            set { _fk_ID = value; }
        }
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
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
                SqlCommand cmd = new SqlCommand("select * from Member_Favorite where pk_Favorite=@pk_Favorite", conn);
                cmd.Parameters.Add(new SqlParameter("@pk_Favorite", SqlDbType.Int));
                cmd.Parameters["@pk_Favorite"].Value = id;
                SqlDataReader objReader = cmd.ExecuteReader();
                // With no matching row the fields keep what they held before.
                if (objReader.Read())
                {
                    // Numbers go through ToString() and back, so a NULL int column becomes "" and
                    // Convert.ToInt32 throws a FormatException.
                    _pk_Favorite = Convert.ToInt32(objReader["pk_Favorite"].ToString());
                    _fk_Member = Convert.ToInt32(objReader["fk_Member"].ToString());
                    _TypeID = Convert.ToInt32(objReader["TypeID"].ToString());
                    _fk_ID = Convert.ToInt32(objReader["fk_ID"].ToString());
                    // Text columns use ToString(), so a NULL Title, Remark or Url arrives as "".
                    _Title = objReader["Title"].ToString();
                    _Remark = objReader["Remark"].ToString();
                    _Url = objReader["Url"].ToString();
                    _CreateDate = objReader["CreateDate"].ToString();
                }
            }
        }

        //insert row; returns the new id, 0 when the insert fails
        public int InsertData()
        {
            // Any exception, from the connection or from a parameter conversion, is turned into a
            // return value of 0.
            try
            {
                using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
                {
                    conn.Open();
                    SqlCommand cmd = new SqlCommand("insert into Member_Favorite(fk_Member,TypeID,fk_ID,Title,Remark,Url,CreateDate) values (@fk_Member,@TypeID,@fk_ID,@Title,@Remark,@Url,@CreateDate)", conn);
                    cmd.Parameters.Add(new SqlParameter("@fk_Member", SqlDbType.Int));
                    cmd.Parameters["@fk_Member"].Value = _fk_Member;
                    cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                    cmd.Parameters["@TypeID"].Value = _TypeID;
                    cmd.Parameters.Add(new SqlParameter("@fk_ID", SqlDbType.Int));
                    cmd.Parameters["@fk_ID"].Value = _fk_ID;
                    // A null Title, Remark, Url or CreateDate leaves its parameter without a
                    // value, which is not sent, so the insert fails and returns 0.
                    cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
                    cmd.Parameters["@Title"].Value = _Title;
                    cmd.Parameters.Add(new SqlParameter("@Remark", SqlDbType.NVarChar, 200));
                    cmd.Parameters["@Remark"].Value = _Remark;
                    cmd.Parameters.Add(new SqlParameter("@Url", SqlDbType.NVarChar, 200));
                    cmd.Parameters["@Url"].Value = _Url;
                    cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                    cmd.Parameters["@CreateDate"].Value = _CreateDate;
                    cmd.ExecuteNonQuery();
                    // The select runs on the same open connection as the insert, so @@identity
                    // gives the key that this session just created.
                    cmd.CommandText = "select @@identity";
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch
            {
                return 0;
            }
        }

        public void DeleteData(int id)
        {
            // The int key is written into the statement text, and Sql.SqlQuery runs it.
            Sql.SqlQuery("delete from Member_Favorite where pk_Favorite=" + id);
        }
    }
}
