/*
 * Maps one row of the Address_List table onto an object that has one private field and one get/set
 * property per column, and moves that row to and from SQL Server through ADO.NET. GetData fills
 * the fields from the row whose pk_Address matches. InsertData writes every field except the key
 * as a new row and returns the new key. UpdateData overwrites every non-key column of a chosen
 * row, and DeleteData removes a row through Sql.SqlQuery. The fields are the only shared state, so
 * the usual paths are GetData, then property changes, then UpdateData with the same id; or
 * properties set on a new instance, then InsertData. Each of the first three methods opens its own
 * connection from Connection.ConnString and closes it in a finally block, so no connection is held
 * between calls.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace SolneLia.Office.Address
{
    /// <summary>
    /// 通讯录 的摘要说明
    /// </summary>
    public class List
    {
        /// <summary>
        /// Key of the loaded row, which only GetData writes from the database; InsertData returns
        /// the new key without storing it here, and UpdateData and DeleteData target their id
        /// argument instead.
        /// </summary>
        private int _pk_Address;
        /// <summary>
        /// These ints, like every int field here, are read back by GetData through Convert.ToInt32
        /// on the column text, so each must be non-NULL in the row for the load to succeed.
        /// </summary>
        private int _fk_User;
        private int _fk_Department;
        private int _TypeID;
        private int _StatusID;
        private string _NickName;
        private string _FullName;
        private string _FirstName;
        private string _MiddleName;
        private string _LastName;
        private string _Phone1;
        private string _Phone2;
        private string _Email1;
        private string _Email2;
        private string _Fax;
        private string _Line;
        private string _Wechat;
        private string _QQ;
        private string _Facebook;
        private string _Twitter;
        private string _Linkedin;
        private string _ZipCode;
        private string _Place;
        private string _Address1;
        private string _Address2;
        private int _Sex;
        /// <summary>
        /// Birthday is held as text: GetData stores the column's ToString output, and InsertData
        /// and UpdateData hand this text to a DateTime parameter, so it must be a string that
        /// converts back to a date.
        /// </summary>
        private string _Birthday;
        private string _Note;
        private string _Feedback;
        private string _ImagePath;
        private string _FilePath;
        /// <summary>
        /// UserList, DepartmentList and RoleList each travel as one text value of up to 1000
        /// characters, as declared in the insert and update parameters; nothing in this class
        /// splits or parses them.
        /// </summary>
        private string _UserList;
        private string _DepartmentList;
        private string _RoleList;
        private string _Url;
        /// <summary>
        /// IsFolder and IsStar come from bit columns whose text is "True" or "False", which
        /// Convert.ToBoolean parses back in GetData.
        /// </summary>
        private Boolean _IsFolder;
        private Boolean _IsStar;
        private int _ParentID;
        private string _Tags;
        private int _fk_Company;
        private int _CreateUser;
        /// <summary>
        /// CreateDate and ModifyDate are also stored as text and sent as DateTime parameters;
        /// UpdateData writes CreateDate and CreateUser too, so they must still hold the loaded
        /// values for the row's creation data to be kept.
        /// </summary>
        private string _CreateDate;
        private int _ModifyUser;
        private string _ModifyDate;

        /// <summary>
        /// 主键
        /// </summary>
        public int pk_Address
        {
            // Setting this property does not change which row UpdateData or DeleteData touch,
            // because both take the key as an argument.
            get { return _pk_Address; }
            set { _pk_Address = value; }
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

        public string NickName
        {
            get { return _NickName; }
            set { _NickName = value; }
        }

        public string FullName
        {
            get { return _FullName; }
            set { _FullName = value; }
        }

        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        public string MiddleName
        {
            get { return _MiddleName; }
            set { _MiddleName = value; }
        }

        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }

        public string Phone1
        {
            get { return _Phone1; }
            set { _Phone1 = value; }
        }

        public string Phone2
        {
            get { return _Phone2; }
            set { _Phone2 = value; }
        }

        public string Email1
        {
            get { return _Email1; }
            set { _Email1 = value; }
        }

        public string Email2
        {
            get { return _Email2; }
            set { _Email2 = value; }
        }

        public string Fax
        {
            get { return _Fax; }
            set { _Fax = value; }
        }

        public string Line
        {
            get { return _Line; }
            set { _Line = value; }
        }

        public string Wechat
        {
            get { return _Wechat; }
            set { _Wechat = value; }
        }

        public string QQ
        {
            get { return _QQ; }
            set { _QQ = value; }
        }

        public string Facebook
        {
            get { return _Facebook; }
            set { _Facebook = value; }
        }

        public string Twitter
        {
            get { return _Twitter; }
            set { _Twitter = value; }
        }

        public string Linkedin
        {
            get { return _Linkedin; }
            set { _Linkedin = value; }
        }

        public string ZipCode
        {
            get { return _ZipCode; }
            set { _ZipCode = value; }
        }

        public string Place
        {
            get { return _Place; }
            set { _Place = value; }
        }

        public string Address1
        {
            get { return _Address1; }
            set { _Address1 = value; }
        }

        public string Address2
        {
            get { return _Address2; }
            set { _Address2 = value; }
        }

        /// <summary>
        /// Read back with Convert.ToInt32 on the column text, so a NULL Sex column makes GetData
        /// throw.
        /// </summary>
        public int Sex
        {
            get { return _Sex; }
            set { _Sex = value; }
        }

        public string Birthday
        {
            get { return _Birthday; }
            set { _Birthday = value; }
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

        public Boolean IsFolder
        {
            get { return _IsFolder; }
            set { _IsFolder = value; }
        }

        public Boolean IsStar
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

        /// <summary>
        /// 取得数据
        /// </summary>
        /// <param name="id">主键</param>
        public void GetData(int id)
        {
            // A new connection is created for every call, and the finally block closes it whether
            // the query succeeds or throws.
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                string query = "select * from Address_List where pk_Address=@pk_Address";
                SqlCommand cmd = new SqlCommand(query, conn);
                // The key travels as a typed Int parameter, so the query text never changes with
                // the id.
                cmd.Parameters.Add(new SqlParameter("@pk_Address", SqlDbType.Int));
                cmd.Parameters["@pk_Address"].Value = id;
                SqlDataReader reader = cmd.ExecuteReader();
                // Only the first row is read, and pk_Address is matched exactly. If nothing
                // matches, Read returns false, no error is raised, and every field keeps the value
                // it had before the call; on a fresh instance pk_Address then stays 0, which is
                // how a caller can tell the row was missing.
                if (reader.Read())
                {
                    // Numeric columns go through ToString and then Convert.ToInt32, so a value of
                    // 7 becomes "7" and parses back to 7. A NULL column yields DBNull, whose text
                    // is empty, and Convert.ToInt32("") throws FormatException; the later fields
                    // then stay unassigned and the exception reaches the caller after the
                    // connection closes.
                    _pk_Address = Convert.ToInt32(reader["pk_Address"].ToString());
                    _fk_User = Convert.ToInt32(reader["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(reader["fk_Department"].ToString());
                    _TypeID = Convert.ToInt32(reader["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(reader["StatusID"].ToString());
                    // String columns use ToString directly, so a NULL column becomes an empty
                    // string rather than null; after a successful load no string field is null.
                    _NickName = reader["NickName"].ToString();
                    _FullName = reader["FullName"].ToString();
                    _FirstName = reader["FirstName"].ToString();
                    _MiddleName = reader["MiddleName"].ToString();
                    _LastName = reader["LastName"].ToString();
                    _Phone1 = reader["Phone1"].ToString();
                    _Phone2 = reader["Phone2"].ToString();
                    _Email1 = reader["Email1"].ToString();
                    _Email2 = reader["Email2"].ToString();
                    _Fax = reader["Fax"].ToString();
                    _Line = reader["Line"].ToString();
                    _Wechat = reader["Wechat"].ToString();
                    _QQ = reader["QQ"].ToString();
                    _Facebook = reader["Facebook"].ToString();
                    _Twitter = reader["Twitter"].ToString();
                    _Linkedin = reader["Linkedin"].ToString();
                    _ZipCode = reader["ZipCode"].ToString();
                    _Place = reader["Place"].ToString();
                    _Address1 = reader["Address1"].ToString();
                    _Address2 = reader["Address2"].ToString();
                    _Sex = Convert.ToInt32(reader["Sex"].ToString());
                    // The datetime column is turned into text by DateTime.ToString, which formats
                    // by the current culture; a NULL birthday becomes the empty string.
                    _Birthday = reader["Birthday"].ToString();
                    _Note = reader["Note"].ToString();
                    _Feedback = reader["Feedback"].ToString();
                    _ImagePath = reader["ImagePath"].ToString();
                    _FilePath = reader["FilePath"].ToString();
                    _UserList = reader["UserList"].ToString();
                    _DepartmentList = reader["DepartmentList"].ToString();
                    _RoleList = reader["RoleList"].ToString();
                    _Url = reader["Url"].ToString();
                    // A bit value's text is "True" or "False", which Convert.ToBoolean accepts; a
                    // NULL gives the empty string, which it rejects with FormatException.
                    _IsFolder = Convert.ToBoolean(reader["IsFolder"].ToString());
                    _IsStar = Convert.ToBoolean(reader["IsStar"].ToString());
                    _ParentID = Convert.ToInt32(reader["ParentID"].ToString());
                    _Tags = reader["Tags"].ToString();
                    _fk_Company = Convert.ToInt32(reader["fk_Company"].ToString());
                    _CreateUser = Convert.ToInt32(reader["CreateUser"].ToString());
                    // CreateDate follows the same text conversion as Birthday, and CreateUser
                    // follows the int rule, so both must be non-NULL for CreateUser and
                    // date-parseable later.
                    _CreateDate = reader["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(reader["ModifyUser"].ToString());
                    _ModifyDate = reader["ModifyDate"].ToString();
                }
            }
            finally
            {
                // Runs after a successful read and after any exception, so the connection never
                // outlives the call.
                conn.Close();
            }
        }

        /// <summary>
        /// 新增数据
        /// </summary>
        /// <returns>新记录主键</returns>
        public int InsertData()
        {
            // The connection is opened inside the try, so a failure to connect is caught below and
            // reported as 0 like any other failure.
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                // pk_Address is absent from the column list, so the table generates the key. Every
                // other column is written from the current fields, so fields never set go out as
                // their defaults: 0 for ints, false for bits and null for strings.
                string sql = "insert into Address_List(fk_User,fk_Department,TypeID,StatusID,NickName,FullName,FirstName,MiddleName,LastName,Phone1,Phone2,Email1,Email2,Fax,Line,Wechat,QQ,Facebook,Twitter,Linkedin,ZipCode,Place,Address1,Address2,Sex,Birthday,Note,Feedback,ImagePath,FilePath,UserList,DepartmentList,RoleList,Url,IsFolder,IsStar,ParentID,Tags,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@NickName,@FullName,@FirstName,@MiddleName,@LastName,@Phone1,@Phone2,@Email1,@Email2,@Fax,@Line,@Wechat,@QQ,@Facebook,@Twitter,@Linkedin,@ZipCode,@Place,@Address1,@Address2,@Sex,@Birthday,@Note,@Feedback,@ImagePath,@FilePath,@UserList,@DepartmentList,@RoleList,@Url,@IsFolder,@IsStar,@ParentID,@Tags,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand cmd = new SqlCommand(sql, conn);
                // Each parameter is declared with an explicit type and, for NVarChar, a size that
                // caps what is sent; for example, a 60-character NickName declared with size 50
                // goes out as its first 50 characters rather than raising an error.
                cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value = _fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value = _fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = _StatusID;
                cmd.Parameters.Add(new SqlParameter("@NickName", SqlDbType.NVarChar, 50));
                // A string field that is still null becomes a null parameter Value, which
                // SqlClient treats as a parameter that was not supplied, so the insert fails and
                // the method returns 0. Every string property must be non-null before the call.
                cmd.Parameters["@NickName"].Value = _NickName;
                cmd.Parameters.Add(new SqlParameter("@FullName", SqlDbType.NVarChar, 50));
                cmd.Parameters["@FullName"].Value = _FullName;
                cmd.Parameters.Add(new SqlParameter("@FirstName", SqlDbType.NVarChar, 50));
                cmd.Parameters["@FirstName"].Value = _FirstName;
                cmd.Parameters.Add(new SqlParameter("@MiddleName", SqlDbType.NVarChar, 50));
                cmd.Parameters["@MiddleName"].Value = _MiddleName;
                cmd.Parameters.Add(new SqlParameter("@LastName", SqlDbType.NVarChar, 50));
                cmd.Parameters["@LastName"].Value = _LastName;
                cmd.Parameters.Add(new SqlParameter("@Phone1", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Phone1"].Value = _Phone1;
                cmd.Parameters.Add(new SqlParameter("@Phone2", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Phone2"].Value = _Phone2;
                cmd.Parameters.Add(new SqlParameter("@Email1", SqlDbType.NVarChar, 100));
                cmd.Parameters["@Email1"].Value = _Email1;
                cmd.Parameters.Add(new SqlParameter("@Email2", SqlDbType.NVarChar, 100));
                cmd.Parameters["@Email2"].Value = _Email2;
                cmd.Parameters.Add(new SqlParameter("@Fax", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Fax"].Value = _Fax;
                cmd.Parameters.Add(new SqlParameter("@Line", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Line"].Value = _Line;
                cmd.Parameters.Add(new SqlParameter("@Wechat", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Wechat"].Value = _Wechat;
                cmd.Parameters.Add(new SqlParameter("@QQ", SqlDbType.NVarChar, 50));
                cmd.Parameters["@QQ"].Value = _QQ;
                cmd.Parameters.Add(new SqlParameter("@Facebook", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Facebook"].Value = _Facebook;
                cmd.Parameters.Add(new SqlParameter("@Twitter", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Twitter"].Value = _Twitter;
                cmd.Parameters.Add(new SqlParameter("@Linkedin", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Linkedin"].Value = _Linkedin;
                cmd.Parameters.Add(new SqlParameter("@ZipCode", SqlDbType.NVarChar, 50));
                cmd.Parameters["@ZipCode"].Value = _ZipCode;
                cmd.Parameters.Add(new SqlParameter("@Place", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Place"].Value = _Place;
                cmd.Parameters.Add(new SqlParameter("@Address1", SqlDbType.NVarChar, 500));
                cmd.Parameters["@Address1"].Value = _Address1;
                cmd.Parameters.Add(new SqlParameter("@Address2", SqlDbType.NVarChar, 500));
                cmd.Parameters["@Address2"].Value = _Address2;
                cmd.Parameters.Add(new SqlParameter("@Sex", SqlDbType.Int));
                cmd.Parameters["@Sex"].Value = _Sex;
                // Birthday text is converted to DateTime when the command runs; text that does not
                // convert to a date makes the insert throw, and the method returns 0.
                cmd.Parameters.Add(new SqlParameter("@Birthday", SqlDbType.DateTime));
                cmd.Parameters["@Birthday"].Value = _Birthday;
                cmd.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar, 1000));
                cmd.Parameters["@Note"].Value = _Note;
                // Size -1 declares nvarchar(max), so Feedback is sent without a length cap.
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
                // CreateDate and ModifyDate are taken from the fields as given; the insert does
                // not stamp the current time itself.
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                // The insert runs first. The same command object, on the same still-open
                // connection, is then reused to read the key, which is why the connection must not
                // be closed between the two statements.
                cmd.ExecuteNonQuery();
                // @@identity returns the last identity value produced in this session, and it is
                // read on the same connection right after the insert. The value comes back as a
                // numeric, and Convert.ToInt32 turns, for example, 105 into the int 105.
                cmd.CommandText = "select @@identity";
                int pk_Address = Convert.ToInt32(cmd.ExecuteScalar());
                return pk_Address;
            }
            catch
            {
                // Any exception from opening, inserting or reading the key is swallowed here and
                // reported as 0. That return is the only failure signal, and the exception itself
                // is not passed on.
                return 0;
            }
            finally
            {
                // Runs after either return statement, so the connection is closed both on success
                // and on failure.
                conn.Close();
            }
        }

        /// <summary>
        /// 改变数据
        /// </summary>
        /// <param name="id">主键</param>
        public void UpdateData(int id)
        {
            // As in GetData, there is no catch: a failure to open or update throws to the caller
            // once this connection is closed.
            SqlConnection conn = new SqlConnection(Connection.ConnString());
            try
            {
                conn.Open();
                // Every non-key column, including CreateUser and CreateDate, is overwritten from
                // the fields, so the expected order is GetData(id), then property changes, then
                // UpdateData(id). On an instance that was never loaded, the string fields are null
                // and the command fails.
                string sql = "update Address_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,NickName=@NickName,FullName=@FullName,FirstName=@FirstName,MiddleName=@MiddleName,LastName=@LastName,Phone1=@Phone1,Phone2=@Phone2,Email1=@Email1,Email2=@Email2,Fax=@Fax,Line=@Line,Wechat=@Wechat,QQ=@QQ,Facebook=@Facebook,Twitter=@Twitter,Linkedin=@Linkedin,ZipCode=@ZipCode,Place=@Place,Address1=@Address1,Address2=@Address2,Sex=@Sex,Birthday=@Birthday,Note=@Note,Feedback=@Feedback,ImagePath=@ImagePath,FilePath=@FilePath,UserList=@UserList,DepartmentList=@DepartmentList,RoleList=@RoleList,Url=@Url,IsFolder=@IsFolder,IsStar=@IsStar,ParentID=@ParentID,Tags=@Tags,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Address=@pk_Address";
                SqlCommand cmd = new SqlCommand(sql, conn);
                // Parameters mirror InsertData's declarations one for one, including types and
                // sizes, so a change to a column's type or length has to be made in both methods.
                cmd.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
                cmd.Parameters["@fk_User"].Value = _fk_User;
                cmd.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
                cmd.Parameters["@fk_Department"].Value = _fk_Department;
                cmd.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                cmd.Parameters["@TypeID"].Value = _TypeID;
                cmd.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
                cmd.Parameters["@StatusID"].Value = _StatusID;
                cmd.Parameters.Add(new SqlParameter("@NickName", SqlDbType.NVarChar, 50));
                cmd.Parameters["@NickName"].Value = _NickName;
                cmd.Parameters.Add(new SqlParameter("@FullName", SqlDbType.NVarChar, 50));
                cmd.Parameters["@FullName"].Value = _FullName;
                cmd.Parameters.Add(new SqlParameter("@FirstName", SqlDbType.NVarChar, 50));
                cmd.Parameters["@FirstName"].Value = _FirstName;
                cmd.Parameters.Add(new SqlParameter("@MiddleName", SqlDbType.NVarChar, 50));
                cmd.Parameters["@MiddleName"].Value = _MiddleName;
                cmd.Parameters.Add(new SqlParameter("@LastName", SqlDbType.NVarChar, 50));
                cmd.Parameters["@LastName"].Value = _LastName;
                cmd.Parameters.Add(new SqlParameter("@Phone1", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Phone1"].Value = _Phone1;
                cmd.Parameters.Add(new SqlParameter("@Phone2", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Phone2"].Value = _Phone2;
                cmd.Parameters.Add(new SqlParameter("@Email1", SqlDbType.NVarChar, 100));
                cmd.Parameters["@Email1"].Value = _Email1;
                cmd.Parameters.Add(new SqlParameter("@Email2", SqlDbType.NVarChar, 100));
                cmd.Parameters["@Email2"].Value = _Email2;
                cmd.Parameters.Add(new SqlParameter("@Fax", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Fax"].Value = _Fax;
                cmd.Parameters.Add(new SqlParameter("@Line", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Line"].Value = _Line;
                cmd.Parameters.Add(new SqlParameter("@Wechat", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Wechat"].Value = _Wechat;
                cmd.Parameters.Add(new SqlParameter("@QQ", SqlDbType.NVarChar, 50));
                cmd.Parameters["@QQ"].Value = _QQ;
                cmd.Parameters.Add(new SqlParameter("@Facebook", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Facebook"].Value = _Facebook;
                cmd.Parameters.Add(new SqlParameter("@Twitter", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Twitter"].Value = _Twitter;
                cmd.Parameters.Add(new SqlParameter("@Linkedin", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Linkedin"].Value = _Linkedin;
                cmd.Parameters.Add(new SqlParameter("@ZipCode", SqlDbType.NVarChar, 50));
                cmd.Parameters["@ZipCode"].Value = _ZipCode;
                cmd.Parameters.Add(new SqlParameter("@Place", SqlDbType.NVarChar, 50));
                cmd.Parameters["@Place"].Value = _Place;
                cmd.Parameters.Add(new SqlParameter("@Address1", SqlDbType.NVarChar, 500));
                cmd.Parameters["@Address1"].Value = _Address1;
                cmd.Parameters.Add(new SqlParameter("@Address2", SqlDbType.NVarChar, 500));
                cmd.Parameters["@Address2"].Value = _Address2;
                cmd.Parameters.Add(new SqlParameter("@Sex", SqlDbType.Int));
                cmd.Parameters["@Sex"].Value = _Sex;
                cmd.Parameters.Add(new SqlParameter("@Birthday", SqlDbType.DateTime));
                // Birthday text must convert to a date here as well; unlike in InsertData, a
                // failed conversion throws straight to the caller.
                cmd.Parameters["@Birthday"].Value = _Birthday;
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
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = _CreateDate;
                cmd.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
                cmd.Parameters["@ModifyUser"].Value = _ModifyUser;
                cmd.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
                cmd.Parameters["@ModifyDate"].Value = _ModifyDate;
                // The row is selected by the id argument, not by the pk_Address field. If no row
                // matches, ExecuteNonQuery affects zero rows and no error is raised.
                cmd.Parameters.Add(new SqlParameter("@pk_Address", SqlDbType.Int));
                cmd.Parameters["@pk_Address"].Value = id;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // Closes the connection whether the update succeeded or threw.
                conn.Close();
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="id">主键</param>
        public void DeleteData(int id)
        {
            // Delegates to Sql.SqlQuery with the key appended as text. An int always formats as a
            // plain decimal number, so id 42 yields "delete from Address_List where
            // pk_Address=42". A key with no matching row deletes nothing, and connection handling
            // and errors are left to that helper.
            Sql.SqlQuery("delete from Address_List where pk_Address=" + id);
        }
    }
}
