/*
 * Holds one row of the Notice_List table in memory and moves it to and from SQL Server. A caller
 * either fills the properties and calls InsertData, which adds a row and returns its new key, or
 * calls GetData with a key to load a row into the fields, changes properties, and then calls
 * UpdateData with the same key to write every column back. Each database method opens its own
 * connection and closes it in a finally block, so an instance keeps no connection between calls.
 * Dates are held as strings and bound to DateTime parameters when saved. DeleteData removes a row
 * by key through Sql.SqlQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Collections.Generic;

namespace SolneLia.Office.Notice
{
	/// <summary>
	/// üóÑÔ∏è Class của bảng Notice_List
	/// Bảng chi tiết thông báo
	/// </summary>
	public class List
	{
        #region Variable
        /// <summary>
        /// Filled only by GetData. InsertData never sends it because the database assigns the key,
        /// and UpdateData takes the key as an argument instead of reading this field.
        /// </summary>
        private int _pk_Notice;				/// khóa tự tăng của thông báo
        private int _fk_User;				/// khóa chính của bảng Users
        private int _fk_Department;				/// khóa chính của bảng Departments
        private int _TypeID;				/// loại thông báo: chung, tin tuyển dụng, ...
        private int _StatusID;				/// Trạng thái thông báo
        private string _Title;				/// Tiêu đề thông báo
        private string _Description;				/// Mô tả
        private string _Note;				/// Ghi chú
        private string _ImagePath;				/// Đường dẫn ảnh đính kèm
        private string _FilePath;				/// đường dẫn tập tin
        /// <summary>
        /// UserList, DepartmentList and RoleList are plain strings with no parsing here. The insert
        /// and update parameters declare each of them with a size of 1000 characters, and Send
        /// writes all three as empty strings.
        /// </summary>
        private string _UserList;				/// Danh sách Userlist có thể xem
        private string _DepartmentList;				/// Danh sách bộ phận xem
        private string _RoleList;				/// Danh sách vai trò xem
        private string _Url;				/// đường dẫn khi kick vô item
        /// <summary>
        /// StartDate and EndDate are kept as text. GetData fills them from the reader value's
        /// ToString, so the format follows the current culture, and the save methods hand the text
        /// to DateTime parameters, which convert it when the command runs.
        /// </summary>
        private string _StartDate;				/// Ngày thông báo hiển thị
        private string _EndDate;				/// Ngày thông báo hết hiệu lực
        /// <summary>
        /// Saved through a Bit parameter and read back from a bit column.
        /// </summary>
        private bool _IsTop;				/// Ghim top
        private int _fk_Company;				/// khóa ngoại đến bảng công ty
        /// <summary>
        /// CreateUser and ModifyUser are user keys stored as ints, and CreateDate and ModifyDate
        /// are text dates handled like StartDate.
        /// </summary>
        private int _CreateUser;				/// Người tạo
        private string _CreateDate;				/// Ngày tạo
        private int _ModifyUser;				/// Người sửa
        private string _ModifyDate;				/// ngày sửa
        #endregion

        #region Method
        /// <summary>
        /// khóa tự tăng của thông báo
        /// </summary>
        public int pk_Notice
        {
            get { return _pk_Notice; }
            set { _pk_Notice=value; }
        }
        /// <summary>
        /// khóa chính của bảng Users
        /// </summary>
        public int fk_User
        {
            get { return _fk_User; }
            set { _fk_User=value; }
        }
        /// <summary>
        /// khóa chính của bảng Departments
        /// </summary>
        public int fk_Department
        {
            get { return _fk_Department; }
            set { _fk_Department=value; }
        }
        /// <summary>
        /// loại thông báo: chung, tin tuyển dụng, ...
        /// </summary>
        public int TypeID
        {
            get { return _TypeID; }
            set { _TypeID=value; }
        }
        /// <summary>
        /// Trạng thái thông báo
        /// </summary>
        public int StatusID
        {
            get { return _StatusID; }
            set { _StatusID=value; }
        }
        /// <summary>
        /// Tiêu đề thông báo
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title=value; }
        }
        /// <summary>
        /// Mô tả
        /// </summary>
        public string Description
        {
            get { return _Description; }
            set { _Description=value; }
        }
        /// <summary>
        /// Ghi chú
        /// </summary>
        public string Note
        {
            get { return _Note; }
            set { _Note=value; }
        }
        /// <summary>
        /// Đường dẫn ảnh đính kèm
        /// </summary>
        public string ImagePath
        {
            get { return _ImagePath; }
            set { _ImagePath=value; }
        }
        /// <summary>
        /// đường dẫn tập tin
        /// </summary>
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath=value; }
        }
        /// <summary>
        /// Danh sách Userlist có thể xem
        /// </summary>
        public string UserList
        {
            get { return _UserList; }
            set { _UserList=value; }
        }
        /// <summary>
        /// Danh sách bộ phận xem
        /// </summary>
        public string DepartmentList
        {
            get { return _DepartmentList; }
            set { _DepartmentList=value; }
        }
        /// <summary>
        /// Danh sách vai trò xem
        /// </summary>
        public string RoleList
        {
            get { return _RoleList; }
            set { _RoleList=value; }
        }
        /// <summary>
        /// đường dẫn khi kick vô item
        /// </summary>
        public string Url
        {
            get { return _Url; }
            set { _Url=value; }
        }
        /// <summary>
        /// Ngày thông báo hiển thị
        /// </summary>
        public string StartDate
        {
            get { return _StartDate; }
            set { _StartDate=value; }
        }
        /// <summary>
        /// Ngày thông báo hết hiệu lực
        /// </summary>
        public string EndDate
        {
            get { return _EndDate; }
            set { _EndDate=value; }
        }
        /// <summary>
        /// Ghim top
        /// </summary>
        public bool IsTop
        {
            get { return _IsTop; }
            set { _IsTop=value; }
        }
        /// <summary>
        /// khóa ngoại đến bảng công ty
        /// </summary>
        public int fk_Company
        {
            get { return _fk_Company; }
            set { _fk_Company=value; }
        }
        /// <summary>
        /// Người tạo
        /// </summary>
        public int CreateUser
        {
            get { return _CreateUser; }
            set { _CreateUser=value; }
        }
        /// <summary>
        /// Ngày tạo
        /// </summary>
        public string CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate=value; }
        }
        /// <summary>
        /// Người sửa
        /// </summary>
        public int ModifyUser
        {
            get { return _ModifyUser; }
            set { _ModifyUser=value; }
        }
        /// <summary>
        /// ngày sửa
        /// </summary>
        public string ModifyDate
        {
            get { return _ModifyDate; }
            set { _ModifyDate=value; }
        }
		#endregion

        #region Utility Methods
        /// <summary>
        /// Get data from DB
        /// </summary>
        public void GetData(int id)
        {
            // Opens a new connection for each call from Connection.ConnString(). The finally block
            // closes it even when the query or a conversion throws.
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            try	
            {
                cnn.Open();
                // The key is passed as an Int parameter instead of being joined into the text.
                // Because the key is the table's key column, the query matches at most one row.
                string sql="select * from Notice_List where pk_Notice=@pk_Notice";
                SqlCommand cmd=new SqlCommand(sql, cnn);
                cmd.Parameters.Add(new SqlParameter("@pk_Notice",SqlDbType.Int));
                cmd.Parameters["@pk_Notice"].Value=id;
                SqlDataReader dr=cmd.ExecuteReader();
                // When no row matches, Read returns false and no field is touched. A fresh
                // instance then still has pk_Notice at 0, and a reused instance keeps the previous
                // notice's values.
                if (dr.Read())
                {
                    // Each numeric column goes through ToString and then Convert.ToInt32. A NULL
                    // column becomes an empty string, so the conversion throws a FormatException,
                    // and fields assigned before that point keep their new values.
                    _pk_Notice=Convert.ToInt32(dr["pk_Notice"].ToString());
                    _fk_User=Convert.ToInt32(dr["fk_User"].ToString());
                    _fk_Department=Convert.ToInt32(dr["fk_Department"].ToString());
                    _TypeID=Convert.ToInt32(dr["TypeID"].ToString());
                    _StatusID=Convert.ToInt32(dr["StatusID"].ToString());
                    // Text columns use ToString, so a NULL becomes an empty string rather than
                    // null.
                    _Title=dr["Title"].ToString();
                    _Description=dr["Description"].ToString();
                    _Note=dr["Note"].ToString();
                    _ImagePath=dr["ImagePath"].ToString();
                    _FilePath=dr["FilePath"].ToString();
                    _UserList=dr["UserList"].ToString();
                    _DepartmentList=dr["DepartmentList"].ToString();
                    _RoleList=dr["RoleList"].ToString();
                    _Url=dr["Url"].ToString();
                    // A datetime column comes back as its current-culture text, the same form that
                    // Send produces with DateTime.Now.ToString().
                    _StartDate=dr["StartDate"].ToString();
                    _EndDate=dr["EndDate"].ToString();
                    // A bit column reads as a bool whose ToString is "True" or "False", and
                    // Convert.ToBoolean accepts both strings.
                    _IsTop=Convert.ToBoolean(dr["IsTop"].ToString());
                    _fk_Company=Convert.ToInt32(dr["fk_Company"].ToString());
                    _CreateUser=Convert.ToInt32(dr["CreateUser"].ToString());
                    _CreateDate=dr["CreateDate"].ToString();
                    _ModifyUser=Convert.ToInt32(dr["ModifyUser"].ToString());
                    _ModifyDate=dr["ModifyDate"].ToString();
                }
           }
            finally
            {
                cnn.Close();
            }
        }
        /// <summary>
        /// Insert data into DB
        /// </summary>
        /// <returns>Inserted record ID</returns>
        public int InsertData()
        {
            // Uses the same open-and-close pattern as GetData, but here the catch block turns any
            // failure into a return value instead of letting it propagate.
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            try	
            {
                cnn.Open();

                // pk_Notice is left out so the database generates it. The other 21 columns match
                // the parameters added below one for one.
                string sql="insert into Notice_List(fk_User,fk_Department,TypeID,StatusID,Title,Description,Note,ImagePath,FilePath,UserList,DepartmentList,RoleList,Url,StartDate,EndDate,IsTop,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@Note,@ImagePath,@FilePath,@UserList,@DepartmentList,@RoleList,@Url,@StartDate,@EndDate,@IsTop,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand cmd=new SqlCommand(sql, cnn);
                cmd.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value=_fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value=_fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value=_TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value=_StatusID;
                // The sizes given here (100 for Title, 200 for paths and Url, 1000 for Note and
                // the lists) set the declared lengths of the parameters sent with the command.
                cmd.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
                cmd.Parameters["@Title"].Value=_Title;
                // A size of -1 declares an nvarchar(max) parameter, so Description has no length
                // limit here.
                cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,-1));
                cmd.Parameters["@Description"].Value=_Description;
                cmd.Parameters.Add(new SqlParameter("@Note",SqlDbType.NVarChar,1000));
                cmd.Parameters["@Note"].Value=_Note;
                cmd.Parameters.Add(new SqlParameter("@ImagePath",SqlDbType.NVarChar,200));
                cmd.Parameters["@ImagePath"].Value=_ImagePath;
                cmd.Parameters.Add(new SqlParameter("@FilePath",SqlDbType.NVarChar,200));
                cmd.Parameters["@FilePath"].Value=_FilePath;
                cmd.Parameters.Add(new SqlParameter("@UserList",SqlDbType.NVarChar,1000));
                cmd.Parameters["@UserList"].Value=_UserList;
                cmd.Parameters.Add(new SqlParameter("@DepartmentList",SqlDbType.NVarChar,1000));
                cmd.Parameters["@DepartmentList"].Value=_DepartmentList;
                cmd.Parameters.Add(new SqlParameter("@RoleList",SqlDbType.NVarChar,1000));
                cmd.Parameters["@RoleList"].Value=_RoleList;
                cmd.Parameters.Add(new SqlParameter("@Url",SqlDbType.NVarChar,200));
                cmd.Parameters["@Url"].Value=_Url;
                // A string bound to a DateTime parameter is converted when ExecuteNonQuery runs.
                // Text that cannot be parsed throws inside the try block, and the method then
                // returns 0.
                cmd.Parameters.Add(new SqlParameter("@StartDate",SqlDbType.DateTime));
                cmd.Parameters["@StartDate"].Value=_StartDate;
                cmd.Parameters.Add(new SqlParameter("@EndDate",SqlDbType.DateTime));
                cmd.Parameters["@EndDate"].Value=_EndDate;
                cmd.Parameters.Add(new SqlParameter("@IsTop",SqlDbType.Bit));
                cmd.Parameters["@IsTop"].Value=_IsTop;
                cmd.Parameters.Add(new SqlParameter("@fk_Company",SqlDbType.Int));
                cmd.Parameters["@fk_Company"].Value=_fk_Company;
                cmd.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
                cmd.Parameters["@CreateUser"].Value=_CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value=_CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value=_ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value=_ModifyDate;
                // Adds the row. The identity query below depends on this having run on the same
                // open connection.
                cmd.ExecuteNonQuery();

                // Reuses the same command and connection. The parameters stay attached but the new
                // text does not use them, and @@identity gives the last identity value produced on
                // this connection.
                cmd.CommandText="select @@identity";
                // @@identity is a numeric value, so it goes through Convert.ToInt32. For example,
                // if the new row got key 57, ExecuteScalar returns 57 as a decimal and the method
                // returns the int 57.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch
            {
                // Any exception from opening, inserting or reading the identity ends here. Send
                // treats the 0 as "no notice created" and writes no receivers.
                return 0;
            }
            finally
            {
                cnn.Close();
            }
        }
        /// <summary>
        /// Update a record into DB
        /// </summary>
        public void UpdateData(int id)
        {
            // Same connection handling as GetData. There is no catch, so after finally closes the
            // connection, errors reach the caller.
            SqlConnection cnn = new SqlConnection(Connection.ConnString());
            try	
            {
                cnn.Open();
                // Every column is overwritten, including CreateUser and CreateDate. An instance
                // not loaded through GetData first writes whatever its fields hold, such as 0 and
                // null defaults.
                string sql="update Notice_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,Note=@Note,ImagePath=@ImagePath,FilePath=@FilePath,UserList=@UserList,DepartmentList=@DepartmentList,RoleList=@RoleList,Url=@Url,StartDate=@StartDate,EndDate=@EndDate,IsTop=@IsTop,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Notice=@pk_Notice";
                SqlCommand cmd=new SqlCommand(sql, cnn);
                cmd.Parameters.Add(new SqlParameter("@fk_User",SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value=_fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department",SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value=_fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID",SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value=_TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID",SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value=_StatusID;
                cmd.Parameters.Add(new SqlParameter("@Title",SqlDbType.NVarChar,100));
                cmd.Parameters["@Title"].Value=_Title;
                cmd.Parameters.Add(new SqlParameter("@Description",SqlDbType.NVarChar,-1));
                cmd.Parameters["@Description"].Value=_Description;
                cmd.Parameters.Add(new SqlParameter("@Note",SqlDbType.NVarChar,1000));
                cmd.Parameters["@Note"].Value=_Note;
                cmd.Parameters.Add(new SqlParameter("@ImagePath",SqlDbType.NVarChar,200));
                cmd.Parameters["@ImagePath"].Value=_ImagePath;
                cmd.Parameters.Add(new SqlParameter("@FilePath",SqlDbType.NVarChar,200));
                cmd.Parameters["@FilePath"].Value=_FilePath;
                cmd.Parameters.Add(new SqlParameter("@UserList",SqlDbType.NVarChar,1000));
                cmd.Parameters["@UserList"].Value=_UserList;
                cmd.Parameters.Add(new SqlParameter("@DepartmentList",SqlDbType.NVarChar,1000));
                cmd.Parameters["@DepartmentList"].Value=_DepartmentList;
                cmd.Parameters.Add(new SqlParameter("@RoleList",SqlDbType.NVarChar,1000));
                cmd.Parameters["@RoleList"].Value=_RoleList;
                cmd.Parameters.Add(new SqlParameter("@Url",SqlDbType.NVarChar,200));
                cmd.Parameters["@Url"].Value=_Url;
                cmd.Parameters.Add(new SqlParameter("@StartDate",SqlDbType.DateTime));
                cmd.Parameters["@StartDate"].Value=_StartDate;
                cmd.Parameters.Add(new SqlParameter("@EndDate",SqlDbType.DateTime));
                cmd.Parameters["@EndDate"].Value=_EndDate;
                cmd.Parameters.Add(new SqlParameter("@IsTop",SqlDbType.Bit));
                cmd.Parameters["@IsTop"].Value=_IsTop;
                cmd.Parameters.Add(new SqlParameter("@fk_Company",SqlDbType.Int));
                cmd.Parameters["@fk_Company"].Value=_fk_Company;
                cmd.Parameters.Add(new SqlParameter("@CreateUser",SqlDbType.Int));
                cmd.Parameters["@CreateUser"].Value=_CreateUser;
                cmd.Parameters.Add(new SqlParameter("@CreateDate",SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value=_CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser",SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value=_ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate",SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value=_ModifyDate;
                // The row is chosen by the argument, not by the pk_Notice field. A key that
                // matches no row updates nothing and raises no error.
                cmd.Parameters.Add(new SqlParameter("@pk_Notice",SqlDbType.Int));
                cmd.Parameters["@pk_Notice"].Value=id;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cnn.Close();
            }
        }
        /// <summary>
        /// Delete a record from DB
        /// </summary>
        public void DeleteData(int id)
        {
            // The int id is turned into text and appended to the statement, so id 12 gives "delete
            // from Notice_List where pk_Notice=12". The connection is handled by Sql.SqlQuery
            // rather than here.
            Sql.SqlQuery("delete from Notice_List where pk_Notice="+id);
        }
        #endregion
	}
}
