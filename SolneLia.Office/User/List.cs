/*
 * Loads one User_List row by key into private fields and writes those fields back. Properties
 * expose the fields without checks. GetData fills them from the first row read, the caller changes
 * properties, and UpdateData(id) writes every column except the key. UpdateStatus is static and
 * touches only the Status column. Each method opens and closes its own connection, so calls share
 * no database state.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.User
{
    /// <summary>
    /// One User_List row, a staff account. Password holds the lower-case MD5 hex of the
    /// password, ImagePath1 the stored avatar path and Skin the name of the chat style sheet.
    /// </summary>
    public class List
    {
        /// <summary>
        /// Only GetData sets this field; UpdateData takes the row to change from its id argument,
        /// not from here.
        /// </summary>
        private int _pk_User;
        private int _fk_Department;
        private string _FullName;
        private string _Password;
        private string _ImagePath1;
        private string _Skin;
        private int _ModifyUser;
        /// <summary>
        /// Kept as text. UpdateData sends it as a DateTime parameter, so the text must convert to a
        /// date when the command runs, or the update fails.
        /// </summary>
        private string _ModifyDate;

        public int pk_User
        {
            get { return _pk_User; }
            set { _pk_User = value; }
        }
        public int fk_Department
        {
            get { return _fk_Department; }
            set { _fk_Department = value; }
        }
        public string FullName
        {
            get { return _FullName; }
            set { _FullName = value; }
        }
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
        public string ImagePath1
        {
            get { return _ImagePath1; }
            set { _ImagePath1 = value; }
        }
        public string Skin
        {
            get { return _Skin; }
            set { _Skin = value; }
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

        //get single row
        public void GetData(int id)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("select * from User_List where pk_User=@pk_User", conn);
                cmd.Parameters.Add(new SqlParameter("@pk_User", SqlDbType.Int));
                cmd.Parameters["@pk_User"].Value = id;
                SqlDataReader objReader = cmd.ExecuteReader();
                // Only the first row is read. When no row has the key, every field keeps its
                // earlier value and nothing shows that the load failed.
                if (objReader.Read())
                {
                    // The int columns go through ToString first, so a NULL in pk_User,
                    // fk_Department or ModifyUser becomes empty text, and Convert.ToInt32 then
                    // throws.
                    _pk_User = Convert.ToInt32(objReader["pk_User"].ToString());
                    _fk_Department = Convert.ToInt32(objReader["fk_Department"].ToString());
                    _FullName = objReader["FullName"].ToString();
                    _Password = objReader["Password"].ToString();
                    _ImagePath1 = objReader["ImagePath1"].ToString();
                    _Skin = objReader["Skin"].ToString();
                    _ModifyUser = Convert.ToInt32(objReader["ModifyUser"].ToString());
                    _ModifyDate = objReader["ModifyDate"].ToString();
                }
            }
        }

        //update row
        public void UpdateData(int id)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                // All seven columns are overwritten from the fields as they stand. Call GetData or
                // set every property first, or unset values are written, such as 0 for
                // fk_Department.
                SqlCommand cmd = new SqlCommand("update User_List set fk_Department=@fk_Department,FullName=@FullName,Password=@Password,ImagePath1=@ImagePath1,Skin=@Skin,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_User=@pk_User", conn);
                cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value = _fk_Department;
                // The sizes cap what is sent: a FullName longer than 50 characters reaches the
                // column cut to 50.
                cmd.Parameters.Add(new SqlParameter("@FullName", SqlDbType.NVarChar, 50));
                cmd.Parameters["@FullName"].Value = _FullName;
                cmd.Parameters.Add(new SqlParameter("@Password", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Password"].Value = _Password;
                cmd.Parameters.Add(new SqlParameter("@ImagePath1", SqlDbType.NVarChar, 200));
                cmd.Parameters["@ImagePath1"].Value = _ImagePath1;
                cmd.Parameters.Add(new SqlParameter("@Skin", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Skin"].Value = _Skin;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                cmd.Parameters.Add(new SqlParameter("@pk_User", SqlDbType.Int));
                // Because the key comes from the argument, an object loaded with one id and saved
                // with another copies its values onto the second row.
                cmd.Parameters["@pk_User"].Value = id;
                cmd.ExecuteNonQuery();
            }
        }

        //store the online status text shown beside the user
        public static void UpdateStatus(int userId, string status)
        {
            // No row is changed when userId matches none. ExecuteNonQuery's count is dropped, so
            // the caller is not told.
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("update User_List set Status=@Status where pk_User=@pk_User", conn);
                cmd.Parameters.Add(new SqlParameter("@Status", SqlDbType.NVarChar, 200));
                cmd.Parameters["@Status"].Value = status;
                cmd.Parameters.Add(new SqlParameter("@pk_User", SqlDbType.Int));
                cmd.Parameters["@pk_User"].Value = userId;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
