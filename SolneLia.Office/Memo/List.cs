/*
 * Holds the values of one dashboard memo and writes them to Memo_List. A caller sets the
 * properties and then calls InsertData, which binds every field as a typed parameter, inserts one
 * row and reads back the identity value on the same connection. Unlike the Member_Online insert,
 * no exception is caught, so a failed open, insert or conversion reaches the caller, while the
 * using block still closes the connection. Nothing here reads or updates an existing memo, and no
 * field is checked before it is sent.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Memo
{
    /// <summary>
    /// One Memo_List row, a memo that a staff member writes on the dashboard.
    /// </summary>
    public class List
    {
        private int _fk_User;
        private int _fk_Department;
        private int _TypeID;
        private int _StatusID;
        private string _Title;
        private string _Description;
        private string _ImagePath;
        private string _FilePath;
        /// <summary>
        /// UserList, DepartmentList and RoleList are single strings, each sent as nvarchar of up to
        /// 1000 characters; their inner format is not parsed here.
        /// </summary>
        private string _UserList;
        private string _DepartmentList;
        private string _RoleList;
        private string _Url;
        /// <summary>
        /// Sent as a SQL bit, so true is stored as 1 and false as 0.
        /// </summary>
        private bool _IsStar;
        private string _Tags;
        /// <summary>
        /// Company, creator and modifier are plain integers; the default 0 is sent as is when a
        /// caller leaves them unset.
        /// </summary>
        private int _fk_Company;
        private int _CreateUser;
        /// <summary>
        /// CreateDate and ModifyDate are strings but go out as DateTime parameters, so each must
        /// hold text that converts to a date when the command runs; nothing fills them
        /// automatically.
        /// </summary>
        private string _CreateDate;
        private int _ModifyUser;
        private string _ModifyDate;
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
        public string ImagePath
        {
            get { return _ImagePath; }
            set { _ImagePath = value; }
        }
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        public string UserList
        {
            get { return _UserList; }
            set { _UserList = value; }
        }
        public string DepartmentList
        {
            get { return _DepartmentList; }
            set { _DepartmentList = value; }
        }
        public string RoleList
        {
            get { return _RoleList; }
            set { _RoleList = value; }
        }
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }
        public bool IsStar
        {
            get { return _IsStar; }
            set { _IsStar = value; }
        }
        public string Tags
        {
            get { return _Tags; }
            set { _Tags = value; }
        }
        public int fk_Company
        {
            get { return _fk_Company; }
            set { _fk_Company = value; }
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

        //insert row; returns the new key
        public int InsertData()
        {
            // A new connection is opened on each call and closed by the using block on return or
            // on an exception.
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                // The column list and the values list follow the same order, one parameter per
                // field, and every column is supplied from the object, including the modify pair
                // on a fresh row.
                SqlCommand cmd = new SqlCommand("insert into Memo_List(fk_User,fk_Department,TypeID,StatusID,Title,Description,ImagePath,FilePath,UserList,DepartmentList,RoleList,Url,IsStar,Tags,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@ImagePath,@FilePath,@UserList,@DepartmentList,@RoleList,@Url,@IsStar,@Tags,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)", conn);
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
                // A size of -1 declares nvarchar(max), so the description has no declared length,
                // unlike the 100-character title or the 200-character paths, URL and tags.
                cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
                cmd.Parameters["@ImagePath"].Value = _ImagePath;
                cmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
                cmd.Parameters["@FilePath"].Value = _FilePath;
                cmd.Parameters.Add(new SqlParameter("@UserList", SqlDbType.NVarChar, 1000));
                cmd.Parameters["@UserList"].Value = _UserList;
                cmd.Parameters.Add(new SqlParameter("@DepartmentList", SqlDbType.NVarChar, 1000));
                cmd.Parameters["@DepartmentList"].Value = _DepartmentList;
                cmd.Parameters.Add(new SqlParameter("@RoleList", SqlDbType.NVarChar, 1000));
                cmd.Parameters["@RoleList"].Value = _RoleList;
                cmd.Parameters.Add(new SqlParameter("@Url", SqlDbType.NVarChar, 200));
                cmd.Parameters["@Url"].Value = _Url;
                cmd.Parameters.Add(new SqlParameter("@IsStar", SqlDbType.Bit));
                cmd.Parameters["@IsStar"].Value = _IsStar;
                cmd.Parameters.Add(new SqlParameter("@Tags", SqlDbType.NVarChar, 200));
                cmd.Parameters["@Tags"].Value = _Tags;
                cmd.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
                cmd.Parameters["@fk_Company"].Value = _fk_Company;
                cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                cmd.Parameters["@CreateUser"].Value = _CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                // ExecuteNonQuery returns an affected-row count that is not used; the id comes
                // from the next query instead.
                cmd.ExecuteNonQuery();
                // @@identity is session-scoped, so it is read on this still-open connection with
                // the same command object; the bound parameters stay attached, but the new text
                // does not refer to them.
                cmd.CommandText = "select @@identity";
                // Convert.ToInt32 turns the numeric result into the int key returned to the
                // caller, for example 57 if the new memo row received identity 57.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }
    }
}
