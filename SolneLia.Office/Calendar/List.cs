/*
 * Maps one row of the Calendar_List table onto an object: twenty-three private fields mirror its
 * columns, GetData loads them from the row with a given key, InsertData and UpdateData send them
 * as typed command parameters, and DeleteData removes a row by key. Each method opens and closes
 * its own SqlConnection from Connection.ConnString(), so the fields are the only state shared
 * between calls. To change a row, call GetData(id), adjust properties, then UpdateData(id),
 * because UpdateData writes all twenty-two columns it names from the fields. Unlike the attendance
 * record, every inserted value here comes from the fields, and nothing is read from the web
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Calendar
{
    /// <summary>
    /// One instance holds one calendar entry; the properties are plain pass-throughs to the private
    /// fields with no validation.
    /// </summary>
    public class List
    {
        /// <summary>
        /// Row key; GetData fills it, but the write methods never send it and UpdateData and
        /// DeleteData use their id argument instead.
        /// </summary>
        private int _pk_Calendar;
        private int _fk_User;
        private int _fk_Department;
        private int _TypeID;
        private int _StatusID;
        private string _Title;
        private string _Description;
        private string _Note;
        private string _ImagePath;
        private string _FilePath;
        /// <summary>
        /// UserList, DepartmentList and RoleList are stored and written as plain text of up to 1000
        /// characters each; this class does not split or check their contents.
        /// </summary>
        private string _UserList;
        private string _DepartmentList;
        private string _RoleList;
        private string _Url;
        /// <summary>
        /// Start and end dates are kept as strings: GetData stores the reader's DateTime through
        /// ToString under the current culture, and the write methods pass the text to DateTime
        /// parameters, where it must still read as a date.
        /// </summary>
        private string _StartDate;
        private string _EndDate;
        /// <summary>
        /// Read from a bit column; written back as a Bit parameter.
        /// </summary>
        private bool _IsRemind;
        /// <summary>
        /// Stored and sent as a plain integer; this class does not interpret it or link it to
        /// IsRemind.
        /// </summary>
        private int _AdvancedTime;
        private int _fk_Company;
        private int _CreateUser;
        private string _CreateDate;
        private int _ModifyUser;
        private string _ModifyDate;



        /// <summary>
        /// Changing this property does not change which row UpdateData or DeleteData act on.
        /// </summary>
        public int pk_Calendar
        {
            get { return _pk_Calendar; }
            set { _pk_Calendar = value; }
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
        public string Note
        {
            get { return _Note; }
            set { _Note = value; }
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
        public string StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }
        public string EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }
        public bool IsRemind
        {
            get { return _IsRemind; }
            set { _IsRemind = value; }
        }
        public int AdvancedTime
        {
            get { return _AdvancedTime; }
            set { _AdvancedTime = value; }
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

        /// <summary>
        /// Fills the fields from the row whose pk_Calendar equals id. If no row matches, Read
        /// returns false and all fields keep their earlier values. Exceptions propagate after the
        /// finally block closes the connection.
        /// </summary>
        public void GetData(int id)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                //开启数据库
                conn.Open();
                //定义SQL语句
                string sqlQuery = "select * from Calendar_List where pk_Calendar=@pk_Calendar";
                //定义Command
                SqlCommand objCmd = new SqlCommand(sqlQuery, conn);

                //传参
                objCmd.Parameters.Add(new SqlParameter("@pk_Calendar", SqlDbType.Int));
                // The key is bound as a typed Int parameter instead of being written into the SQL
                // text.
                objCmd.Parameters["@pk_Calendar"].Value = id;
                //执行命令，定义Reader
                SqlDataReader objDataReader = objCmd.ExecuteReader();

                //读取数据
                if (objDataReader.Read())
                {
                    // Integer columns are converted through their text form: 7 becomes "7" and
                    // then 7, while a NULL becomes an empty string and makes Convert.ToInt32 throw
                    // a FormatException.
                    _pk_Calendar = Convert.ToInt32(objDataReader["pk_Calendar"].ToString());
                    _fk_User = Convert.ToInt32(objDataReader["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(objDataReader["fk_Department"].ToString());
                    _TypeID = Convert.ToInt32(objDataReader["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(objDataReader["StatusID"].ToString());
                    // Text columns pass through ToString, so a NULL comes back as an empty string.
                    _Title = objDataReader["Title"].ToString();
                    _Description = objDataReader["Description"].ToString();
                    _Note = objDataReader["Note"].ToString();
                    _ImagePath = objDataReader["ImagePath"].ToString();
                    _FilePath = objDataReader["FilePath"].ToString();
                    _UserList = objDataReader["UserList"].ToString();
                    _DepartmentList = objDataReader["DepartmentList"].ToString();
                    _RoleList = objDataReader["RoleList"].ToString();
                    _Url = objDataReader["Url"].ToString();
                    _StartDate = objDataReader["StartDate"].ToString();
                    _EndDate = objDataReader["EndDate"].ToString();
                    // A bit column reads as a bool whose ToString gives "True" or "False", which
                    // Convert.ToBoolean parses back; a NULL gives an empty string and a
                    // FormatException.
                    _IsRemind = Convert.ToBoolean(objDataReader["IsRemind"].ToString());
                    // AdvancedTime follows the same integer rule, so a NULL here also stops the
                    // load partway, leaving the earlier fields already overwritten.
                    _AdvancedTime = Convert.ToInt32(objDataReader["AdvancedTime"].ToString());
                    _fk_Company = Convert.ToInt32(objDataReader["fk_Company"].ToString());
                    _CreateUser = Convert.ToInt32(objDataReader["CreateUser"].ToString());
                    _CreateDate = objDataReader["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(objDataReader["ModifyUser"].ToString());
                    _ModifyDate = objDataReader["ModifyDate"].ToString();
                }
            }
            finally
            {
                // Closing the connection also ends the reader, which has no close call of its own.
                conn.Close();
            }
        }
        /// <summary>
        /// Inserts a new row from the fields and returns the identity value of that row, or 0 if
        /// any step in the try block throws. For example, if the new row's key is 130, the result
        /// is 130. No values come from the HTTP request, so this method does not need a web
        /// session.
        /// </summary>
        public int InsertData()
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                //开启数据库
                conn.Open();
                //定义SQL语句
                string sqlQuery = "insert into Calendar_List(fk_User,fk_Department,TypeID,StatusID,Title,Description,Note,ImagePath,FilePath,UserList,DepartmentList,RoleList,Url,StartDate,EndDate,IsRemind,AdvancedTime,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@Note,@ImagePath,@FilePath,@UserList,@DepartmentList,@RoleList,@Url,@StartDate,@EndDate,@IsRemind,@AdvancedTime,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                //定义Command
                SqlCommand objCmd = new SqlCommand(sqlQuery, conn);
                //传参
                objCmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                objCmd.Parameters["@fk_User"].Value = _fk_User;
                objCmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                objCmd.Parameters["@fk_Department"].Value = _fk_Department;
                objCmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                objCmd.Parameters["@TypeID"].Value = _TypeID;
                objCmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                objCmd.Parameters["@StatusID"].Value = _StatusID;
                // The sizes set on the NVarChar parameters give the most characters sent for each
                // value; longer strings are cut to that length rather than rejected.
                objCmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar,100));
                objCmd.Parameters["@Title"].Value = _Title;
                // Size -1 sends the description as nvarchar(max), so this parameter places no
                // length limit on it.
                objCmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                objCmd.Parameters["@Description"].Value = _Description;
                objCmd.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar,1000));
                objCmd.Parameters["@Note"].Value = _Note;
                objCmd.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar,200));
                objCmd.Parameters["@ImagePath"].Value = _ImagePath;
                objCmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar,200));
                objCmd.Parameters["@FilePath"].Value = _FilePath;
                objCmd.Parameters.Add(new SqlParameter("@UserList", SqlDbType.NVarChar,1000));
                objCmd.Parameters["@UserList"].Value = _UserList;
                objCmd.Parameters.Add(new SqlParameter("@DepartmentList", SqlDbType.NVarChar, 1000));
                objCmd.Parameters["@DepartmentList"].Value = _DepartmentList;
                objCmd.Parameters.Add(new SqlParameter("@RoleList", SqlDbType.NVarChar, 1000));
                objCmd.Parameters["@RoleList"].Value = _RoleList;
                objCmd.Parameters.Add(new SqlParameter("@Url", SqlDbType.NVarChar,200));
                objCmd.Parameters["@Url"].Value = _Url;
                // StartDate and EndDate are strings assigned to DateTime parameters; text that
                // cannot be read as a date makes the insert throw, and the catch block turns that
                // into 0.
                objCmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
                objCmd.Parameters["@StartDate"].Value = _StartDate;
                objCmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                objCmd.Parameters["@EndDate"].Value = _EndDate;
                // The bool field maps directly to a Bit parameter: true is sent as 1, false as 0.
                objCmd.Parameters.Add(new SqlParameter("@IsRemind", SqlDbType.Bit));
                objCmd.Parameters["@IsRemind"].Value = _IsRemind;
                objCmd.Parameters.Add(new SqlParameter("@AdvancedTime", SqlDbType.Int));
                objCmd.Parameters["@AdvancedTime"].Value = _AdvancedTime;
                objCmd.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
                objCmd.Parameters["@fk_Company"].Value = _fk_Company;
                objCmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                objCmd.Parameters["@CreateUser"].Value = _CreateUser;
                objCmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                objCmd.Parameters["@CreateDate"].Value = _CreateDate;
                objCmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                objCmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                objCmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                objCmd.Parameters["@ModifyDate"].Value = _ModifyDate;

                //執行命令
                objCmd.ExecuteNonQuery();

                // @@identity is read on the same command and open connection right after the
                // insert, since it only reports identities generated on that connection.
                objCmd.CommandText = "select @@identity";
                return Convert.ToInt32(objCmd.ExecuteScalar());
            }
            catch
            {
                // Any failure returns 0, so callers must treat 0 as "not inserted" and cannot
                // learn the cause.
                return 0;
            }
            finally
            {
                // The connection is closed whether the insert succeeded, failed, or returned 0.
                conn.Close();
            }
        }
        /// <summary>
        /// Writes all twenty-two fields over the row with key id, including CreateUser and
        /// CreateDate, so fields that were never loaded are written as their defaults. A key with
        /// no matching row changes nothing and raises no error. Exceptions are not caught here and
        /// reach the caller.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                //开启数据库
                conn.Open();
                //定义SQL语句
                string sqlQuery = "update Calendar_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,Note=@Note,ImagePath=@ImagePath,FilePath=@FilePath,UserList=@UserList,DepartmentList=@DepartmentList,RoleList=@RoleList,Url=@Url,StartDate=@StartDate,EndDate=@EndDate,IsRemind=@IsRemind,AdvancedTime=@AdvancedTime,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Calendar=@pk_Calendar";
                //定义Command
                SqlCommand objCmd = new SqlCommand(sqlQuery, conn);
                //传参
                objCmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                objCmd.Parameters["@fk_User"].Value = _fk_User;
                objCmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                objCmd.Parameters["@fk_Department"].Value = _fk_Department;
                objCmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                objCmd.Parameters["@TypeID"].Value = _TypeID;
                objCmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                objCmd.Parameters["@StatusID"].Value = _StatusID;
                objCmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar,100));
                objCmd.Parameters["@Title"].Value = _Title;
                // Same nvarchar(max) parameter as in InsertData, so both paths accept descriptions
                // of the same length.
                objCmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                objCmd.Parameters["@Description"].Value = _Description;
                objCmd.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar,1000));
                objCmd.Parameters["@Note"].Value = _Note;
                objCmd.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar,200));
                objCmd.Parameters["@ImagePath"].Value = _ImagePath;
                objCmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar,200));
                objCmd.Parameters["@FilePath"].Value = _FilePath;
                objCmd.Parameters.Add(new SqlParameter("@UserList", SqlDbType.NVarChar,1000));
                objCmd.Parameters["@UserList"].Value = _UserList;
                objCmd.Parameters.Add(new SqlParameter("@DepartmentList", SqlDbType.NVarChar, 1000));
                objCmd.Parameters["@DepartmentList"].Value = _DepartmentList;
                objCmd.Parameters.Add(new SqlParameter("@RoleList", SqlDbType.NVarChar, 1000));
                objCmd.Parameters["@RoleList"].Value = _RoleList;
                objCmd.Parameters.Add(new SqlParameter("@Url", SqlDbType.NVarChar,200));
                objCmd.Parameters["@Url"].Value = _Url;
                objCmd.Parameters.Add(new SqlParameter("@StartDate", SqlDbType.DateTime));
                objCmd.Parameters["@StartDate"].Value = _StartDate;
                objCmd.Parameters.Add(new SqlParameter("@EndDate", SqlDbType.DateTime));
                objCmd.Parameters["@EndDate"].Value = _EndDate;
                objCmd.Parameters.Add(new SqlParameter("@IsRemind", SqlDbType.Bit));
                // IsRemind and AdvancedTime are written independently; nothing here ties one to
                // the other.
                objCmd.Parameters["@IsRemind"].Value = _IsRemind;
                objCmd.Parameters.Add(new SqlParameter("@AdvancedTime", SqlDbType.Int));
                objCmd.Parameters["@AdvancedTime"].Value = _AdvancedTime;
                objCmd.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
                objCmd.Parameters["@fk_Company"].Value = _fk_Company;
                objCmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                objCmd.Parameters["@CreateUser"].Value = _CreateUser;
                objCmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                objCmd.Parameters["@CreateDate"].Value = _CreateDate;
                objCmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                objCmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                objCmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                objCmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                objCmd.Parameters.Add(new SqlParameter("@pk_Calendar", SqlDbType.Int));
                // The row key comes from the argument and is bound last; names, not order, link
                // parameters to the SQL.
                objCmd.Parameters["@pk_Calendar"].Value = id;

                //執行命令
                objCmd.ExecuteNonQuery();
            }
            finally
            {
                // After the close, any exception from the update continues to the caller.
                conn.Close();
            }
        }

        /// <summary>
        /// Removes the row with key id by passing a built statement to Sql.SqlQuery; no connection
        /// is opened in this class.
        /// </summary>
        public void DeleteData(int id)
        {
            // Concatenating an int yields only digits and an optional minus sign, e.g. id 9 gives
            // "delete from Calendar_List where pk_Calendar=9".
            string query = "delete from Calendar_List where pk_Calendar=" + id;
            Sql.SqlQuery(query);
        }
    }
}
