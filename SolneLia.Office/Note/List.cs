/*
 * Maps one row of the Note_List table onto an object that keeps one private field and one get/set
 * property per column, and moves that row to and from SQL Server. GetData fills the fields from
 * the row with a given pk_Note. InsertData writes the current field values as a new row and
 * returns its identity. UpdateData overwrites every column of an existing row with the current
 * field values, and DeleteData removes a row through Sql.SqlQuery. The fields are the only shared
 * state, so they must be set, usually by GetData, before an insert or update. GetData, InsertData
 * and UpdateData each open and close their own connection from Connection.ConnString().
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Note
{
    using String = System.String;
    /// <summary>
    /// There is no constructor, so until a setter or GetData runs, int fields are 0, bool fields
    /// are false and string fields are null.
    /// </summary>
    public class List
    {
        /// <summary>
        /// Only GetData assigns this field. InsertData neither sends it nor stores the returned
        /// identity in it, and UpdateData and DeleteData key on their id argument instead.
        /// </summary>
        private int _pk_Note;
        private int _fk_User;
        private int _fk_Department;
        private int _TypeID;
        private int _StatusID;
        /// <summary>
        /// InsertData and UpdateData send this as NVarChar(100). SqlClient sends at most Size
        /// characters, so a 150-character title reaches the server as its first 100.
        /// </summary>
        private string _Title;
        private string _Description;
        /// <summary>
        /// Sent as NVarChar(1000). Description and Feedback use size -1, which is nvarchar(max) and
        /// has no cap from the parameter.
        /// </summary>
        private string _Note;
        private string _Feedback;
        private string _ImagePath;
        private string _FilePath;
        /// <summary>
        /// Kept and sent as one opaque string of up to 1000 characters. The same holds for
        /// DepartmentList and RoleList, and this class never splits or parses any of them.
        /// </summary>
        private string _UserList;
        private string _DepartmentList;
        private string _RoleList;
        private string _Url;
        /// <summary>
        /// GetData reads this with Convert.ToBoolean on the column's ToString(). A bit value gives
        /// "True" or "False", which parses, but a NULL gives "" and throws FormatException.
        /// </summary>
        private bool _IsFolder;
        private bool _IsStar;
        /// <summary>
        /// Written exactly as held. An object that was never loaded or set sends 0.
        /// </summary>
        private int _ParentID;
        private string _Tags;
        private int _fk_Company;
        private int _CreateUser;
        /// <summary>
        /// Filled from the reader value's ToString(), so its text follows the current culture's
        /// date format. It is sent to a DateTime parameter, so it must be text that SqlClient can
        /// convert to DateTime.
        /// </summary>
        private string _CreateDate;
        private int _ModifyUser;
        /// <summary>
        /// If this or any other string field is still null, the parameter Value is null rather than
        /// DBNull. SqlClient then treats the parameter as not supplied and the command fails.
        /// </summary>
        private string _ModifyDate;

        /// <summary>
        /// Setting this has no effect on UpdateData or DeleteData, which both take the key as an
        /// argument.
        /// </summary>
        public int pk_Note
        {
            get { return _pk_Note; }
            set { _pk_Note = value; }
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
        public string Feedback
        {
            get { return _Feedback; }
            set { _Feedback = value; }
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
        public bool IsFolder
        {
            get { return _IsFolder; }
            set { _IsFolder = value; }
        }
        public bool IsStar
        {
            get { return _IsStar; }
            set { _IsStar = value; }
        }
        public int ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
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

        //get single row
        public void GetData(int id)
        {
            // GetData has no catch, so a failure to open, a query error or a conversion error
            // propagates to the caller. The finally and the using still close the connection.
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                try
                {
                    conn.Open();

                    // The key is bound as a parameter rather than concatenated into the text.
                    String strQuery = "select * from Note_List where " + "pk_Note=@pk_Note";

                    //create command object
                    SqlCommand cmd = new SqlCommand(strQuery, conn);

                    cmd.Parameters.Add(new SqlParameter("@pk_Note", SqlDbType.Int));
                    cmd.Parameters["@pk_Note"].Value = id;
                    //execute the command
                    SqlDataReader objReader = cmd.ExecuteReader();

                    // Only the first row is read. If no row has this key, the fields keep whatever
                    // values they had before, and nothing tells the caller the row was missing.
                    if (objReader.Read())
                    {
                        // Fields are assigned one by one. If a later column throws, for example a
                        // NULL int column where ToString() gives "" and Convert.ToInt32 fails, the
                        // fields before it are already overwritten and the object is left partly
                        // loaded.
                        _pk_Note = Convert.ToInt32(objReader["pk_Note"].ToString());
                        _fk_User = Convert.ToInt32(objReader["fk_User"].ToString());
                        _fk_Department = Convert.ToInt32(objReader["fk_Department"].ToString());
                        _TypeID = Convert.ToInt32(objReader["TypeID"].ToString());
                        _StatusID = Convert.ToInt32(objReader["StatusID"].ToString());
                        _Title = objReader["Title"].ToString();
                        _Description = objReader["Description"].ToString();
                        _Note = objReader["Note"].ToString();
                        _Feedback = objReader["Feedback"].ToString();
                        _ImagePath = objReader["ImagePath"].ToString();
                        _FilePath = objReader["FilePath"].ToString();
                        _UserList = objReader["UserList"].ToString();
                        _DepartmentList = objReader["DepartmentList"].ToString();
                        _RoleList = objReader["RoleList"].ToString();
                        _Url = objReader["Url"].ToString();
                        // Bit columns come back as bool, and their ToString() text "True" or
                        // "False" is what Convert.ToBoolean parses here.
                        _IsFolder = Convert.ToBoolean(objReader["IsFolder"].ToString());
                        _IsStar = Convert.ToBoolean(objReader["IsStar"].ToString());
                        _ParentID = Convert.ToInt32(objReader["ParentID"].ToString());
                        _Tags = objReader["Tags"].ToString();
                        _fk_Company = Convert.ToInt32(objReader["fk_Company"].ToString());
                        _CreateUser = Convert.ToInt32(objReader["CreateUser"].ToString());
                        // The DateTime becomes culture-formatted text here. UpdateData later sends
                        // that text back through a DateTime parameter.
                        _CreateDate = objReader["CreateDate"].ToString();
                        _ModifyUser = Convert.ToInt32(objReader["ModifyUser"].ToString());
                        _ModifyDate = objReader["ModifyDate"].ToString();
                    }
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        //insert row
        public int InsertData()
        {
            // Returns the new row's identity, or 0 when anything in the try throws. Callers must
            // treat 0 as failure, because the exception itself is discarded.
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                try
                {
                    conn.Open();

                    // pk_Note is left out of the column list, so the database assigns the key.
                    // Every other column is taken from the current fields.
                    String strQuery = "insert into Note_List(fk_User,fk_Department,TypeID,StatusID,Title,Description,Note,Feedback,ImagePath,FilePath,UserList,DepartmentList,RoleList,Url,IsFolder,IsStar,ParentID,Tags,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@Note,@Feedback,@ImagePath,@FilePath,@UserList,@DepartmentList,@RoleList,@Url,@IsFolder,@IsStar,@ParentID,@Tags,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";

                    //create command object
                    SqlCommand cmd = new SqlCommand(strQuery, conn);
                    // Each parameter is declared with a SqlDbType and then given its value. The
                    // names must match the placeholders in strQuery exactly, or the server reports
                    // a missing parameter.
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
                    // Size -1 declares nvarchar(max), so long text is not cut by the parameter.
                    cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                    cmd.Parameters["@Description"].Value = _Description;
                    cmd.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, 1000));
                    cmd.Parameters["@Note"].Value = _Note;
                    cmd.Parameters.Add(new SqlParameter("@Feedback", SqlDbType.NVarChar, -1));
                    cmd.Parameters["@Feedback"].Value = _Feedback;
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
                    cmd.Parameters.Add(new SqlParameter("@IsFolder", SqlDbType.Bit));
                    cmd.Parameters["@IsFolder"].Value = _IsFolder;
                    cmd.Parameters.Add(new SqlParameter("@IsStar", SqlDbType.Bit));
                    cmd.Parameters["@IsStar"].Value = _IsStar;
                    cmd.Parameters.Add(new SqlParameter("@ParentID", SqlDbType.Int));
                    cmd.Parameters["@ParentID"].Value = _ParentID;
                    cmd.Parameters.Add(new SqlParameter("@Tags", SqlDbType.NVarChar, 200));
                    cmd.Parameters["@Tags"].Value = _Tags;
                    cmd.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
                    cmd.Parameters["@fk_Company"].Value = _fk_Company;
                    cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                    cmd.Parameters["@CreateUser"].Value = _CreateUser;
                    // A string goes into a DateTime parameter, and SqlClient converts it when the
                    // command runs. Text it cannot parse throws, and InsertData then returns 0.
                    cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                    cmd.Parameters["@CreateDate"].Value = _CreateDate;
                    cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                    cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                    cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                    cmd.Parameters["@ModifyDate"].Value = _ModifyDate;

                    //execute the command
                    cmd.ExecuteNonQuery();

                    // The same command and the still-open connection are reused, so the session is
                    // unchanged. @@identity returns the last identity value generated in that
                    // session in any scope, and ExecuteScalar returns it as a decimal that
                    // Convert.ToInt32 narrows.
                    cmd.CommandText = "select @@identity";
                    //execute the command
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
                catch
                {
                    // This runs for any exception, including a null string field, an unparsable
                    // date, a constraint violation or a failed Open. For example, a fresh List
                    // with Title never set reaches this line and returns 0.
                    return 0;
                }
                finally
                {
                    // Runs after either return, so the connection is closed whether the insert
                    // succeeded or failed.
                    conn.Close();
                }
            }
        }

        //update row
        public void UpdateData(int id)
        {
            // UpdateData has no catch, so every failure propagates to the caller. It never checks
            // the affected row count, so an id that matches no row changes nothing and reports
            // nothing.
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                try
                {
                    conn.Open();

                    // Every column, including CreateUser and CreateDate, is overwritten from the
                    // fields. An object that was not first loaded with GetData writes defaults
                    // such as 0 over the stored values, or fails on a null string field.
                    String strQuery = "update Note_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,Note=@Note,Feedback=@Feedback,ImagePath=@ImagePath,FilePath=@FilePath,UserList=@UserList,DepartmentList=@DepartmentList,RoleList=@RoleList,Url=@Url,IsFolder=@IsFolder,IsStar=@IsStar,ParentID=@ParentID,Tags=@Tags,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Note=@pk_Note";

                    //create command object
                    SqlCommand cmd = new SqlCommand(strQuery, conn);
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
                    cmd.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, -1));
                    cmd.Parameters["@Description"].Value = _Description;
                    cmd.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, 1000));
                    cmd.Parameters["@Note"].Value = _Note;
                    cmd.Parameters.Add(new SqlParameter("@Feedback", SqlDbType.NVarChar, -1));
                    cmd.Parameters["@Feedback"].Value = _Feedback;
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
                    cmd.Parameters.Add(new SqlParameter("@IsFolder", SqlDbType.Bit));
                    cmd.Parameters["@IsFolder"].Value = _IsFolder;
                    cmd.Parameters.Add(new SqlParameter("@IsStar", SqlDbType.Bit));
                    cmd.Parameters["@IsStar"].Value = _IsStar;
                    cmd.Parameters.Add(new SqlParameter("@ParentID", SqlDbType.Int));
                    cmd.Parameters["@ParentID"].Value = _ParentID;
                    cmd.Parameters.Add(new SqlParameter("@Tags", SqlDbType.NVarChar, 200));
                    cmd.Parameters["@Tags"].Value = _Tags;
                    cmd.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
                    cmd.Parameters["@fk_Company"].Value = _fk_Company;
                    cmd.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
                    cmd.Parameters["@CreateUser"].Value = _CreateUser;
                    // CreateDate goes back through the same string-to-DateTime conversion as in
                    // InsertData, using the text GetData produced from the stored value.
                    cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                    cmd.Parameters["@CreateDate"].Value = _CreateDate;
                    cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                    cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                    cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                    cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                    // The WHERE key comes from the id argument, not from _pk_Note. One object
                    // loaded from row 5 can therefore be written to row 7 with UpdateData(7).
                    cmd.Parameters.Add(new SqlParameter("@pk_Note", SqlDbType.Int));
                    cmd.Parameters["@pk_Note"].Value = id;
                    //execute the command
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    // Runs whether the update succeeded or threw, before the exception leaves the
                    // method.
                    conn.Close();
                }
            }
        }

        //delete row
        public void DeleteData(int id)
        {
            // The key is joined into the SQL text rather than bound. Because id is an int, the
            // text holds only its decimal form, so id 42 gives "delete from Note_List where
            // pk_Note=42". The object's fields are left untouched.
            Sql.SqlQuery("delete from Note_List where " + "pk_Note=" + id);
        }
    }
}
