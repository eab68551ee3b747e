/*
 * Maps one row of the Attendance_List table onto an object: fifteen private fields mirror the
 * table's columns, GetData fills them from the row with a given key, InsertData and UpdateData
 * send them back as command parameters, and DeleteData removes a row by key. Each method opens its
 * own SqlConnection from Connection.ConnString() and closes it before returning, so the instance
 * fields are the only state the methods share. Editing a row means calling GetData(id), changing
 * properties, then UpdateData(id) with the same key, because UpdateData writes all fourteen
 * columns it names from the fields. InsertData does not use the stored IPAddress, Browser and
 * SessionID fields; it takes those three values from the current web request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Attendance
{
    /// <summary>
    /// One instance holds one attendance record; the public properties only read and write the
    /// matching private fields, with no checks or conversion.
    /// </summary>
    public class List
    {
        /// <summary>
        /// Row key; filled by GetData, but InsertData and UpdateData never send it, and UpdateData
        /// takes its key from its argument instead.
        /// </summary>
        private int _pk_Attendance;
        private int _fk_User;
        private int _fk_Department;
        private int _TypeID;
        private int _StatusID;
        private string _Description;
        private string _Note;
        private string _IPAddress;
        private string _Browser;
        private string _SessionID;
        private int _fk_Company;
        private int _CreateUser;
        /// <summary>
        /// Dates are kept as text: GetData stores the reader's value through ToString, and the
        /// write methods hand the string to a DateTime parameter, so the text must be convertible
        /// back to a date when the command runs.
        /// </summary>
        private string _CreateDate;
        private int _ModifyUser;
        private string _ModifyDate;



        /// <summary>
        /// Setting this has no effect on which row UpdateData or DeleteData touch; both use their
        /// id argument.
        /// </summary>
        public int pk_Attendance
        {
            get { return _pk_Attendance; }
            set { _pk_Attendance = value; }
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
        public string IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }
        public string Browser
        {
            get { return _Browser; }
            set { _Browser = value; }
        }
        public string SessionID
        {
            get { return _SessionID; }
            set { _SessionID = value; }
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
        /// Loads the row whose pk_Attendance equals id into the fields. If no row matches, Read
        /// returns false and every field keeps its previous value, so a fresh instance stays at 0
        /// for the ints and null for the strings. Any exception passes to the caller once the
        /// finally block has closed the connection.
        /// </summary>
        public void GetData(int id)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                //开启数据库
                conn.Open();
                //定义SQL语句
                string sqlQuery = "select * from Attendance_List where pk_Attendance=@pk_Attendance";
                //定义Command
                SqlCommand objCmd = new SqlCommand(sqlQuery, conn);

                //传参
                objCmd.Parameters.Add(new SqlParameter("@pk_Attendance", SqlDbType.Int));
                // The key goes in as a typed Int parameter rather than being pasted into the SQL
                // text.
                objCmd.Parameters["@pk_Attendance"].Value = id;
                //执行命令，定义Reader
                SqlDataReader objDataReader = objCmd.ExecuteReader();

                //读取数据
                if (objDataReader.Read())
                {
                    // Integer columns go through ToString and then Convert.ToInt32: a stored 12
                    // becomes "12" and then 12, but a NULL becomes an empty string, which
                    // Convert.ToInt32 rejects with a FormatException.
                    _pk_Attendance = Convert.ToInt32(objDataReader["pk_Attendance"].ToString());
                    _fk_User = Convert.ToInt32(objDataReader["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(objDataReader["fk_Department"].ToString());
                    _TypeID = Convert.ToInt32(objDataReader["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(objDataReader["StatusID"].ToString());
                    // Text columns are copied through ToString, so a NULL arrives as an empty
                    // string, not null.
                    _Description = objDataReader["Description"].ToString();
                    _Note = objDataReader["Note"].ToString();
                    _IPAddress = objDataReader["IPAddress"].ToString();
                    _Browser = objDataReader["Browser"].ToString();
                    _SessionID = objDataReader["SessionID"].ToString();
                    _fk_Company = Convert.ToInt32(objDataReader["fk_Company"].ToString());
                    _CreateUser = Convert.ToInt32(objDataReader["CreateUser"].ToString());
                    // The date is formatted by DateTime.ToString under the current culture, so the
                    // stored text follows that culture's pattern.
                    _CreateDate = objDataReader["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(objDataReader["ModifyUser"].ToString());
                    _ModifyDate = objDataReader["ModifyDate"].ToString();
                }
            }
            finally
            {
                // Closing the connection here also ends the open reader, which is never closed on
                // its own.
                conn.Close();
            }
        }
        /// <summary>
        /// Inserts a new row from the fields and returns its identity value, or 0 if anything in
        /// the try block throws. For example, if the new row gets key 42, the method returns 42.
        /// </summary>
        public int InsertData()
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                //开启数据库
                conn.Open();
                //定义SQL语句
                string sqlQuery = "insert into Attendance_List(fk_User,fk_Department,TypeID,StatusID,Description,Note,IPAddress,Browser,SessionID,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@Description,@Note,@IPAddress,@Browser,@SessionID,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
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
                objCmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar,500));
                objCmd.Parameters["@Description"].Value = _Description;
                objCmd.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar,500));
                objCmd.Parameters["@Note"].Value = _Note;
                objCmd.Parameters.Add(new SqlParameter("@IPAddress", SqlDbType.NVarChar,50));
                // IP, browser and session come from IP.Get(), String.GetBrowserInfo() and the
                // current HTTP session, not from the fields of the same names.
                objCmd.Parameters["@IPAddress"].Value = IP.Get();
                objCmd.Parameters.Add(new SqlParameter("@Browser", SqlDbType.NVarChar,50));
                objCmd.Parameters["@Browser"].Value = String.GetBrowserInfo();
                objCmd.Parameters.Add(new SqlParameter("@SessionID", SqlDbType.NVarChar,50));
                // Outside a web request with a session, HttpContext.Current or its Session is
                // null; the resulting exception is caught below and the method returns 0.
                objCmd.Parameters["@SessionID"].Value = System.Web.HttpContext.Current.Session.SessionID;
                objCmd.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
                objCmd.Parameters["@fk_Company"].Value = _fk_Company;
                objCmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                objCmd.Parameters["@CreateUser"].Value = _CreateUser;
                objCmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                // CreateDate and ModifyDate are passed as strings to DateTime parameters; text
                // that cannot be read as a date makes the insert throw, which also ends in 0.
                objCmd.Parameters["@CreateDate"].Value = _CreateDate;
                objCmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                objCmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                objCmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                objCmd.Parameters["@ModifyDate"].Value = _ModifyDate;

                //執行命令
                objCmd.ExecuteNonQuery();

                // The same command and the same still-open connection are reused, because
                // @@identity reports the last identity value generated on that connection; on a
                // new connection it would not see this insert.
                objCmd.CommandText = "select @@identity";
                return Convert.ToInt32(objCmd.ExecuteScalar());
            }
            catch
            {
                // Every failure (connection, conversion, constraint, missing session) collapses
                // into 0, so callers cannot tell which step failed.
                return 0;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Overwrites the row with key id using all fourteen fields, including CreateUser,
        /// CreateDate and the stored IPAddress, Browser and SessionID, so fields never loaded by
        /// GetData are written as their defaults. If no row has that key, nothing changes and no
        /// error is raised. Unlike InsertData, exceptions reach the caller.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                //开启数据库
                conn.Open();
                //定义SQL语句
                string sqlQuery = "update Attendance_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Description=@Description,Note=@Note,IPAddress=@IPAddress,Browser=@Browser,SessionID=@SessionID,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Attendance=@pk_Attendance";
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
                objCmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar,500));
                objCmd.Parameters["@Description"].Value = _Description;
                objCmd.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar,500));
                objCmd.Parameters["@Note"].Value = _Note;
                objCmd.Parameters.Add(new SqlParameter("@IPAddress", SqlDbType.NVarChar,50));
                // Here the stored IP, browser and session fields are written back as they are,
                // unlike InsertData.
                objCmd.Parameters["@IPAddress"].Value = _IPAddress;
                objCmd.Parameters.Add(new SqlParameter("@Browser", SqlDbType.NVarChar,50));
                objCmd.Parameters["@Browser"].Value = _Browser;
                objCmd.Parameters.Add(new SqlParameter("@SessionID", SqlDbType.NVarChar,50));
                objCmd.Parameters["@SessionID"].Value = _SessionID;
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
                objCmd.Parameters.Add(new SqlParameter("@pk_Attendance", SqlDbType.Int));
                // The key parameter is added last; parameters are matched by name, so their order
                // does not matter to the SQL.
                objCmd.Parameters["@pk_Attendance"].Value = id;

                //執行命令
                objCmd.ExecuteNonQuery();
            }
            finally
            {
                // With no catch block, the connection is closed and then any exception continues
                // to the caller.
                conn.Close();
            }
        }

        /// <summary>
        /// Deletes the row with key id through Sql.SqlQuery, with no connection of its own in this
        /// class.
        /// </summary>
        public void DeleteData(int id)
        {
            // The int is appended to the SQL text, so the statement holds only its digits and an
            // optional minus sign, e.g. id 5 gives "delete from Attendance_List where
            // pk_Attendance=5".
            string query = "delete from Attendance_List where pk_Attendance=" + id;
            Sql.SqlQuery(query);
        }
    }
}
