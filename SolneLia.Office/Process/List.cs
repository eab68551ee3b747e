/*
 * Maps one row of the Process_List table onto an object that has a backing field and a property
 * for each column, and moves that row to and from SQL Server with ADO.NET. GetData reads a row by
 * key into the fields. InsertData writes the fields as a new row and returns the generated key.
 * UpdateData overwrites the row with a given key from the fields, and DeleteData passes a delete
 * statement to Sql.SqlQuery. The fields are the only state these methods share, so an edit usually
 * loads with GetData, changes properties, then calls UpdateData with the same key. GetData,
 * InsertData and UpdateData each open their own connection and close it in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SolneLia.Api;
using System.Collections.Generic;

namespace SolneLia.Office.Process
{
    #region 类型 list
    /// <summary>
    /// Holds one Process_List row in memory. The key field pk_Process is filled only by GetData:
    /// InsertData leaves it out and does not store the new key, and UpdateData and DeleteData take
    /// the key as an argument instead of reading this field.
    /// </summary>
    public class List
    {

        private int _pk_Process;
        private int _fk_User;
        private int _fk_Department;
        private int _TypeID;
        private int _StatusID;
        private string _Title;
        private string _Description;
        private string _Note;
        private string _ImagePath;
        private string _FilePath;
        private int _fk_Company;
        private int _CreateUser;
        /// <summary>
        /// The date values are kept as strings. GetData fills them with the reader's value turned
        /// into text by ToString, and InsertData and UpdateData hand the same strings to DateTime
        /// parameters, so whatever is stored here must be text that can be converted back into a
        /// date when the command runs.
        /// </summary>
        private string _CreateDate;
        private int _ModifyUser;
        private string _ModifyDate;
        private bool _IsCheck;
        private int _CheckUser;
        private string _CheckDate;
        private int _CheckDepartment;
        private string _AtUser;
        private string _Tags;
        private int _ParentID;
        public int pk_Process
        {
            set { _pk_Process = value; }
            get { return _pk_Process; }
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
        public string Note
        {
            set { _Note = value; }
            get { return _Note; }
        }
        public string ImagePath
        {
            set { _ImagePath = value; }
            get { return _ImagePath; }
        }
        public string FilePath
        {
            set { _FilePath = value; }
            get { return _FilePath; }
        }
        public int fk_Company
        {
            set { _fk_Company = value; }
            get { return _fk_Company; }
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
        public bool IsCheck
        {
            set { _IsCheck = value; }
            get { return _IsCheck; }
        }
        public int CheckUser
        {
            set { _CheckUser = value; }
            get { return _CheckUser; }
        }
        public string CheckDate
        {
            set { _CheckDate = value; }
            get { return _CheckDate; }
        }
        public int CheckDepartment
        {
            set { _CheckDepartment = value; }
            get { return _CheckDepartment; }
        }
        public string AtUser
        {
            set { _AtUser = value; }
            get { return _AtUser; }
        }
        /// <summary>
        /// 标签
        /// </summary>
        public string Tags
        {
            set { _Tags = value; }
            get { return _Tags; }
        }
        public int ParentID
        {
            set { _ParentID = value; }
            get { return _ParentID; }
        }

        #region  方法
        /// <summary>
        /// Loads the row whose pk_Process equals id into every field, using a parameterized select
        /// on a fresh connection. Nothing is returned, so the caller reads the results through the
        /// properties afterwards.
        /// </summary>
        public void GetData(int id)
        {
            SqlConnection Conn = new SqlConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string str = "select * from Process_List where pk_Process=@pk_Process";
                SqlCommand cmd = new SqlCommand(str, Conn);
                cmd.Parameters.Add(new SqlParameter("@pk_Process", SqlDbType.Int));
                cmd.Parameters["@pk_Process"].Value = id;
                SqlDataReader dr = cmd.ExecuteReader();
                // When no row matches, the block is skipped and every field keeps whatever it held
                // before, either defaults or an earlier load, and no error is raised.
                if (dr.Read())
                {
                    // Each numeric column goes through its string form before conversion. A NULL
                    // column gives an empty string, which Convert.ToInt32 rejects with a
                    // FormatException, so every integer column read here must hold a value for the
                    // load to succeed.
                    _pk_Process = Convert.ToInt32(dr["pk_Process"].ToString());
                    _fk_User = Convert.ToInt32(dr["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(dr["fk_Department"].ToString());
                    _TypeID = Convert.ToInt32(dr["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(dr["StatusID"].ToString());
                    // Text columns are copied as strings. A NULL column becomes an empty string
                    // here rather than null.
                    _Title = dr["Title"].ToString();
                    _Description = dr["Description"].ToString();
                    _Note = dr["Note"].ToString();
                    _ImagePath = dr["ImagePath"].ToString();
                    _FilePath = dr["FilePath"].ToString();
                    _fk_Company = Convert.ToInt32(dr["fk_Company"].ToString());
                    _CreateUser = Convert.ToInt32(dr["CreateUser"].ToString());
                    _CreateDate = dr["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(dr["ModifyUser"].ToString());
                    _ModifyDate = dr["ModifyDate"].ToString();
                    // The bit column comes back as a bool whose ToString is "True" or "False", and
                    // Convert.ToBoolean parses that text back. For example, a stored 1 is read as
                    // true, turned into "True", and parsed to true.
                    _IsCheck = Convert.ToBoolean(dr["IsCheck"].ToString());
                    _CheckUser = Convert.ToInt32(dr["CheckUser"].ToString());
                    _CheckDate = dr["CheckDate"].ToString();
                    _CheckDepartment = Convert.ToInt32(dr["CheckDepartment"].ToString());
                    _AtUser = dr["AtUser"].ToString();
                    _Tags = dr["Tags"].ToString();
                    _ParentID = Convert.ToInt32(dr["ParentID"].ToString());
                }
            }
            catch
            {
                // Rethrows the caught exception unchanged. The finally block still runs first, so
                // the connection is closed before the caller sees the error.
                throw;
            }
            finally
            {
                // Closing the connection also ends the reader, which is never closed on its own.
                Conn.Close();
            }
        }
        /// <summary>
        /// Inserts the current field values as a new Process_List row and returns its key. The key
        /// is not written into _pk_Process, so a caller that needs it must take the return value.
        /// </summary>
        public int InsertData()
        {
            SqlConnection Conn = new SqlConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                // pk_Process is left out of the column list because the database supplies it, and
                // the select after this statement reads that generated value back.
                string str = "insert into Process_List(fk_User,fk_Department,TypeID,StatusID,Title,Description,Note,ImagePath,FilePath,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate,IsCheck,CheckUser,CheckDate,CheckDepartment,AtUser,Tags,ParentID) values (@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@Note,@ImagePath,@FilePath,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate,@IsCheck,@CheckUser,@CheckDate,@CheckDepartment,@AtUser,@Tags,@ParentID)";
                SqlCommand cmd = new SqlCommand(str, Conn);
                cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value = _fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value = _fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = _StatusID;
                // An explicit size makes SqlClient cut a longer string down to that length before
                // sending it. For example, a 150-character title is stored as its first 100
                // characters. The same applies to the other NVarChar sizes below.
                cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
                cmd.Parameters["@Title"].Value = _Title;
                cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 1000));
                cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, 1000));
                cmd.Parameters["@Note"].Value = _Note;
                cmd.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
                cmd.Parameters["@ImagePath"].Value = _ImagePath;
                cmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
                cmd.Parameters["@FilePath"].Value = _FilePath;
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
                cmd.Parameters.Add(new SqlParameter("@IsCheck", SqlDbType.Bit));
                cmd.Parameters["@IsCheck"].Value = _IsCheck;
                cmd.Parameters.Add(new SqlParameter("@CheckUser", SqlDbType.Int));
                cmd.Parameters["@CheckUser"].Value = _CheckUser;
                cmd.Parameters.Add(new SqlParameter("@CheckDate", SqlDbType.DateTime));
                cmd.Parameters["@CheckDate"].Value = _CheckDate;
                cmd.Parameters.Add(new SqlParameter("@CheckDepartment", SqlDbType.Int));
                cmd.Parameters["@CheckDepartment"].Value = _CheckDepartment;
                cmd.Parameters.Add(new SqlParameter("@AtUser", SqlDbType.NVarChar, 500));
                cmd.Parameters["@AtUser"].Value = _AtUser;
                cmd.Parameters.Add(new SqlParameter("@Tags", SqlDbType.NVarChar, 200));
                cmd.Parameters["@Tags"].Value = _Tags;
                cmd.Parameters.Add(new SqlParameter("@ParentID", SqlDbType.Int));
                cmd.Parameters["@ParentID"].Value = _ParentID;
                cmd.ExecuteNonQuery();

                // Reuses the same command on the same open connection, so @@identity reports the
                // identity value last generated in this session, which is the one produced by the
                // insert just above. The insert parameters stay attached to the command but are
                // not used by the new text.
                cmd.CommandText = "select @@identity";
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch
            {
                // Any exception, whether from opening the connection, running the insert or
                // reading the key, ends here and yields 0. No message reaches the caller, so 0 is
                // the only sign that something failed.
                return 0;
            }
            finally
            {
                Conn.Close();
            }
        }
        /// <summary>
        /// Overwrites every column of the row whose pk_Process equals id with the current fields,
        /// including CreateUser and CreateDate. Fields that were never loaded or set are written
        /// with their defaults, so the object should be filled first, for example by GetData. If no
        /// row has that key, nothing changes and no error is raised.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection Conn = new SqlConnection(Connection.ConnString());
            try
            {
                Conn.Open();
                string str = "update Process_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,Note=@Note,ImagePath=@ImagePath,FilePath=@FilePath,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate,IsCheck=@IsCheck,CheckUser=@CheckUser,CheckDate=@CheckDate,CheckDepartment=@CheckDepartment,AtUser=@AtUser,Tags=@Tags,ParentID=@ParentID where pk_Process=@pk_Process";
                SqlCommand cmd = new SqlCommand(str, Conn);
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
                cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 1000));
                cmd.Parameters["@Description"].Value = _Description;
                cmd.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, 1000));
                cmd.Parameters["@Note"].Value = _Note;
                cmd.Parameters.Add(new SqlParameter("@ImagePath", SqlDbType.NVarChar, 200));
                cmd.Parameters["@ImagePath"].Value = _ImagePath;
                cmd.Parameters.Add(new SqlParameter("@FilePath", SqlDbType.NVarChar, 200));
                cmd.Parameters["@FilePath"].Value = _FilePath;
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
                cmd.Parameters.Add(new SqlParameter("@IsCheck", SqlDbType.Bit));
                cmd.Parameters["@IsCheck"].Value = _IsCheck;
                cmd.Parameters.Add(new SqlParameter("@CheckUser", SqlDbType.Int));
                cmd.Parameters["@CheckUser"].Value = _CheckUser;
                cmd.Parameters.Add(new SqlParameter("@CheckDate", SqlDbType.DateTime));
                cmd.Parameters["@CheckDate"].Value = _CheckDate;
                cmd.Parameters.Add(new SqlParameter("@CheckDepartment", SqlDbType.Int));
                cmd.Parameters["@CheckDepartment"].Value = _CheckDepartment;
                cmd.Parameters.Add(new SqlParameter("@AtUser", SqlDbType.NVarChar, 500));
                cmd.Parameters["@AtUser"].Value = _AtUser;
                cmd.Parameters.Add(new SqlParameter("@Tags", SqlDbType.NVarChar, 200));
                cmd.Parameters["@Tags"].Value = _Tags;
                cmd.Parameters.Add(new SqlParameter("@ParentID", SqlDbType.Int));
                cmd.Parameters["@ParentID"].Value = _ParentID;
                // The key is bound last. Parameters are matched by name, so the order in which
                // they are added does not affect the statement.
                cmd.Parameters.Add(new SqlParameter("@pk_Process", SqlDbType.Int));
                cmd.Parameters["@pk_Process"].Value = id;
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
        /// Builds the statement by appending the integer to the text. For example, id 42 gives
        /// "delete from Process_List where pk_Process=42". The statement is handed to Sql.SqlQuery
        /// instead of running on a connection opened here.
        /// </summary>
        public void DeleteData(int id)
        {
            Sql.SqlQuery("delete from Process_List where pk_Process=" + id);
        }
        #endregion
    }
    #endregion
}
