/*
 * Maps one row of the Mail_Account table to a mail account object with receive (PopHost, Port,
 * UseSSL) and send (SmtpHost, SmtpPort, SmtpUser, SmtpPwd, SmtpUseSSL) settings plus ownership and
 * audit columns. GetData and GetDataTypeID copy the columns of one selected row into the private
 * fields. InsertData and UpdateData go the other way and bind every field as a typed SQL
 * parameter. DeleteData removes a row by key. Each method opens its own connection from
 * Connection.ConnString() and closes it in a finally block, so no connection is shared between
 * calls. The fields are the only state, so loading a record before updating it keeps the columns
 * you did not change.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Mail
{
    /// <summary>
    /// 邮件帐户
    /// </summary>
    public class Account
    {
        #region 属性
        /// <summary>
        /// Filled only by GetData and GetDataTypeID from the row; InsertData lets the database
        /// assign the key and returns it instead of storing it here, and UpdateData and DeleteData
        /// take the key as an argument rather than reading this field.
        /// </summary>
        private int _pk_Account;
        /// <summary>
        /// 标识自动编号
        /// </summary>
        public int pk_Account
        {
            get { return _pk_Account; }
            set { _pk_Account = value; }
        }
        private int _fk_User;
        public int fk_User
        {
            get { return _fk_User; }
            set { _fk_User = value; }
        }
        private int _fk_Department;
        public int fk_Department
        {
            get { return _fk_Department; }
            set { _fk_Department = value; }
        }
        /// <summary>
        /// Also the lookup key for GetDataTypeID, which loads the first account row having this
        /// type value.
        /// </summary>
        private int _TypeID;
        /// <summary>
        /// 邮箱类型
        /// </summary>
        public int TypeID
        {
            get { return _TypeID; }
            set { _TypeID = value; }
        }
        private int _StatusID;
        public int StatusID
        {
            get { return _StatusID; }
            set { _StatusID = value; }
        }
        private string _AccountName;
        /// <summary>
        /// 帐户名称
        /// </summary>
        public string AccountName
        {
            get { return _AccountName; }
            set { _AccountName = value; }
        }
        private string _DisplayName;
        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }
        private string _PopHost;
        public string PopHost
        {
            get { return _PopHost; }
            set { _PopHost = value; }
        }
        /// <summary>
        /// Receive port for PopHost; stored as a plain int, and no range check is made before it is
        /// written to the Port column.
        /// </summary>
        private int _Port;
        /// <summary>
        /// 接收邮件端口
        /// </summary>
        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }
        private bool _UseSSL;
        /// <summary>
        /// 接受是否SSL
        /// </summary>
        public bool UseSSL
        {
            get { return _UseSSL; }
            set { _UseSSL = value; }
        }
        private string _SmtpHost;
        public string SmtpHost
        {
            get { return _SmtpHost; }
            set { _SmtpHost = value; }
        }
        private int _SmtpPort;
        /// <summary>
        /// 发送邮件端口
        /// </summary>
        public int SmtpPort
        {
            get { return _SmtpPort; }
            set { _SmtpPort = value; }
        }
        private string _LoginName;
        /// <summary>
        /// 登陆名
        /// </summary>
        public string LoginName
        {
            get { return _LoginName; }
            set { _LoginName = value; }
        }
        /// <summary>
        /// Receive-side password, held and written as plain text in a VarChar(100) parameter
        /// alongside LoginName.
        /// </summary>
        private string _Password;
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
        private string _SmtpPwd;
        public string SmtpPwd
        {
            get { return _SmtpPwd; }
            set { _SmtpPwd = value; }
        }
        private string _SmtpUser;
        public string SmtpUser
        {
            get { return _SmtpUser; }
            set { _SmtpUser = value; }
        }
        private bool _SmtpUseSSL;
        /// <summary>
        /// 发送是否SSL
        /// </summary>
        public bool SmtpUseSSL
        {
            get { return _SmtpUseSSL; }
            set { _SmtpUseSSL = value; }
        }
        private string _Signature;
        /// <summary>
        /// 签名
        /// </summary>
        public string Signature
        {
            get { return _Signature; }
            set { _Signature = value; }
        }
        private string _Note;
        /// <summary>
        /// 备注
        /// </summary>
        public string Note
        {
            get { return _Note; }
            set { _Note = value; }
        }
        private int _fk_Company;
        public int fk_Company
        {
            get { return _fk_Company; }
            set { _fk_Company = value; }
        }
        private int _CreateUser;
        /// <summary>
        /// 创建人
        /// </summary>
        public int CreateUser
        {
            get { return _CreateUser; }
            set { _CreateUser = value; }
        }
        /// <summary>
        /// Kept as a string rather than a DateTime; GetData fills it with the reader value's
        /// ToString() text, and InsertData and UpdateData bind it to a DateTime parameter, so it
        /// must hold text the database can convert to a date.
        /// </summary>
        private string _CreateDate;
        /// <summary>
        /// 创建日期
        /// </summary>
        public string CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }
        private int _ModifyUser;
        /// <summary>
        /// 修改者
        /// </summary>
        public int ModifyUser
        {
            get { return _ModifyUser; }
            set { _ModifyUser = value; }
        }
        /// <summary>
        /// Same string-for-date handling as CreateDate; the value is set by the caller and not by
        /// the save methods.
        /// </summary>
        private string _ModifyDate;
        /// <summary>
        /// 修改日期
        /// </summary>
        public string ModifyDate
        {
            get { return _ModifyDate; }
            set { _ModifyDate = value; }
        }
        #endregion
 
        #region 方法
        /// <summary>
        /// 取得单个实例Account
        /// </summary>
        public void GetData(int id)
        {
            // Loads the account whose pk_Account equals id; if no row matches, Read returns false
            // and every field keeps its previous value, so a caller cannot tell a miss from a hit
            // except by checking pk_Account.
            SqlConnection db_connection = new SqlConnection(Connection.ConnString());
            try
            {
                db_connection.Open(); 			
                // The id is sent as a typed Int parameter rather than text, and select * relies on
                // the column names read below existing in the table.
                string sql_select = "select * from Mail_Account where pk_Account=@pk_Account";
                
                SqlCommand sql_command = new SqlCommand(sql_select,db_connection);
                sql_command.Parameters.Add(new SqlParameter("@pk_Account", SqlDbType.Int));
                sql_command.Parameters["@pk_Account"].Value = id;
                
                SqlDataReader sql_dataread = sql_command.ExecuteReader();
                // Only the first row is read; pk_Account is the key, so at most one row is
                // expected.
                if(sql_dataread.Read())
                {
                    // Each integer column is turned into text and parsed back; a database NULL
                    // becomes an empty string here and Convert.ToInt32 throws, and the exception
                    // leaves the method after finally closes the connection, with the fields
                    // already assigned in this block left changed.
                    _pk_Account = Convert.ToInt32(sql_dataread["pk_Account"].ToString());
                    _fk_User = Convert.ToInt32(sql_dataread["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(sql_dataread["fk_Department"].ToString());
                    _TypeID = Convert.ToInt32(sql_dataread["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(sql_dataread["StatusID"].ToString());
                    // String columns go through ToString(), so a NULL arrives as an empty string
                    // rather than null.
                    _AccountName = sql_dataread["AccountName"].ToString();
                    _DisplayName = sql_dataread["DisplayName"].ToString();
                    _PopHost = sql_dataread["PopHost"].ToString();
                    _Port = Convert.ToInt32(sql_dataread["Port"].ToString());
                    // A bit column is read as a bool whose text is "True" or "False", which
                    // Convert.ToBoolean parses back; for example a stored 1 gives "True" and then
                    // true.
                    _UseSSL = Convert.ToBoolean(sql_dataread["UseSSL"].ToString());
                    _SmtpHost = sql_dataread["SmtpHost"].ToString();
                    _SmtpPort = Convert.ToInt32(sql_dataread["SmtpPort"].ToString());
                    _LoginName = sql_dataread["LoginName"].ToString();
                    _Password = sql_dataread["Password"].ToString();
                    _SmtpPwd = sql_dataread["SmtpPwd"].ToString();
                    _SmtpUser = sql_dataread["SmtpUser"].ToString();
                    _SmtpUseSSL = Convert.ToBoolean(sql_dataread["SmtpUseSSL"].ToString());
                    _Signature = sql_dataread["Signature"].ToString();
                    _Note = sql_dataread["Note"].ToString();
                    _fk_Company = Convert.ToInt32(sql_dataread["fk_Company"].ToString());
                    _CreateUser = Convert.ToInt32(sql_dataread["CreateUser"].ToString());
                    // The date text depends on the current culture's DateTime format, since the
                    // DateTime value is formatted by ToString().
                    _CreateDate = sql_dataread["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(sql_dataread["ModifyUser"].ToString());
                    _ModifyDate = sql_dataread["ModifyDate"].ToString();
                }
            }
            finally
            {
                // Runs whether the read succeeds or throws, so the connection is released on every
                // path.
                db_connection.Close();
            }
        }
        /// <summary>
        /// 取得单个实例Account
        /// </summary>
        public void GetDataTypeID(int typeID)
        {
            // Same loading as GetData but selects by TypeID; when several accounts share a type,
            // the query has no ORDER BY, so which one is loaded is up to the database, and with
            // none the fields stay unchanged.
            SqlConnection db_connection = new SqlConnection(Connection.ConnString());
            try
            {
                db_connection.Open(); 			
                string sql_select = "select * from Mail_Account where TypeID=@TypeID";
                
                SqlCommand sql_command = new SqlCommand(sql_select, db_connection);
                sql_command.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
                sql_command.Parameters["@TypeID"].Value = typeID;
                
                SqlDataReader sql_dataread = sql_command.ExecuteReader();
                // Only the first returned row is copied; any further rows of the same type are
                // ignored.
                if (sql_dataread.Read())
                {
                    _pk_Account = Convert.ToInt32(sql_dataread["pk_Account"].ToString());
                    _fk_User = Convert.ToInt32(sql_dataread["fk_User"].ToString());
                    _fk_Department = Convert.ToInt32(sql_dataread["fk_Department"].ToString());
                    _TypeID = Convert.ToInt32(sql_dataread["TypeID"].ToString());
                    _StatusID = Convert.ToInt32(sql_dataread["StatusID"].ToString());
                    _AccountName = sql_dataread["AccountName"].ToString();
                    _DisplayName = sql_dataread["DisplayName"].ToString();
                    _PopHost = sql_dataread["PopHost"].ToString();
                    _Port = Convert.ToInt32(sql_dataread["Port"].ToString());
                    _UseSSL = Convert.ToBoolean(sql_dataread["UseSSL"].ToString());
                    _SmtpHost = sql_dataread["SmtpHost"].ToString();
                    _SmtpPort = Convert.ToInt32(sql_dataread["SmtpPort"].ToString());
                    _LoginName = sql_dataread["LoginName"].ToString();
                    _Password = sql_dataread["Password"].ToString();
                    _SmtpPwd = sql_dataread["SmtpPwd"].ToString();
                    _SmtpUser = sql_dataread["SmtpUser"].ToString();
                    _SmtpUseSSL = Convert.ToBoolean(sql_dataread["SmtpUseSSL"].ToString());
                    _Signature = sql_dataread["Signature"].ToString();
                    _Note = sql_dataread["Note"].ToString();
                    _fk_Company = Convert.ToInt32(sql_dataread["fk_Company"].ToString());
                    _CreateUser = Convert.ToInt32(sql_dataread["CreateUser"].ToString());
                    _CreateDate = sql_dataread["CreateDate"].ToString();
                    _ModifyUser = Convert.ToInt32(sql_dataread["ModifyUser"].ToString());
                    _ModifyDate = sql_dataread["ModifyDate"].ToString();
                }
            }
            finally
            {
                db_connection.Close();
            }
        }
        /// <summary>
        /// 插入一条数据到Account
        /// </summary>
        public int InsertData()
        {
            // Writes the fields as a new row and returns its generated key; any failure, including
            // a failed open or a rejected value, is caught and reported as 0.
            SqlConnection db_connection = new SqlConnection(Connection.ConnString());
            try
            {
                db_connection.Open(); 
                // pk_Account is left out of the column list because the database generates it.
                string sql_insert = "insert into Mail_Account(fk_User,fk_Department,TypeID,StatusID,AccountName,DisplayName,PopHost,Port,UseSSL,SmtpHost,SmtpPort,LoginName,Password,SmtpPwd,SmtpUser,SmtpUseSSL,Signature,Note,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@AccountName,@DisplayName,@PopHost,@Port,@UseSSL,@SmtpHost,@SmtpPort,@LoginName,@Password,@SmtpPwd,@SmtpUser,@SmtpUseSSL,@Signature,@Note,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                
                // Each parameter is declared with an explicit SqlDbType, and for text with a
                // length matching the column, before its value is set from the field.
                SqlCommand sql_command = new SqlCommand(sql_insert,db_connection);
				sql_command.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				sql_command.Parameters["@fk_User"].Value = _fk_User;
				sql_command.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				sql_command.Parameters["@fk_Department"].Value = _fk_Department;
				sql_command.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				sql_command.Parameters["@TypeID"].Value = _TypeID;
				sql_command.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				sql_command.Parameters["@StatusID"].Value = _StatusID;
				// Every string field must be set before saving; a parameter whose Value is null is
				// treated as not supplied and the command fails, which InsertData turns into a 0
				// result.
				sql_command.Parameters.Add(new SqlParameter("@AccountName", SqlDbType.NVarChar,100));
				sql_command.Parameters["@AccountName"].Value = _AccountName;
				sql_command.Parameters.Add(new SqlParameter("@DisplayName", SqlDbType.NVarChar,50));
				sql_command.Parameters["@DisplayName"].Value = _DisplayName;
				sql_command.Parameters.Add(new SqlParameter("@PopHost", SqlDbType.VarChar,100));
				sql_command.Parameters["@PopHost"].Value = _PopHost;
				sql_command.Parameters.Add(new SqlParameter("@Port", SqlDbType.Int));
				sql_command.Parameters["@Port"].Value = _Port;
                sql_command.Parameters.Add(new SqlParameter("@UseSSL", SqlDbType.Bit));
                sql_command.Parameters["@UseSSL"].Value = _UseSSL;
                sql_command.Parameters.Add(new SqlParameter("@SmtpHost", SqlDbType.VarChar, 100));
                sql_command.Parameters["@SmtpHost"].Value = _SmtpHost;
                sql_command.Parameters.Add(new SqlParameter("@SmtpPort", SqlDbType.Int));
                sql_command.Parameters["@SmtpPort"].Value = _SmtpPort;
				sql_command.Parameters.Add(new SqlParameter("@LoginName", SqlDbType.VarChar,100));
				sql_command.Parameters["@LoginName"].Value = _LoginName;
				sql_command.Parameters.Add(new SqlParameter("@Password", SqlDbType.VarChar,100));
				sql_command.Parameters["@Password"].Value = _Password;
				sql_command.Parameters.Add(new SqlParameter("@SmtpPwd", SqlDbType.VarChar,100));
				sql_command.Parameters["@SmtpPwd"].Value = _SmtpPwd;
				sql_command.Parameters.Add(new SqlParameter("@SmtpUser", SqlDbType.VarChar,100));
				sql_command.Parameters["@SmtpUser"].Value = _SmtpUser;
                sql_command.Parameters.Add(new SqlParameter("@SmtpUseSSL", SqlDbType.Bit));
                sql_command.Parameters["@SmtpUseSSL"].Value = _SmtpUseSSL;
				sql_command.Parameters.Add(new SqlParameter("@Signature", SqlDbType.NVarChar,1000));
				sql_command.Parameters["@Signature"].Value = _Signature;
				sql_command.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar,500));
				sql_command.Parameters["@Note"].Value = _Note;
				sql_command.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
				sql_command.Parameters["@fk_Company"].Value = _fk_Company;
				sql_command.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				sql_command.Parameters["@CreateUser"].Value = _CreateUser;
				// The date string is bound to a DateTime parameter and converted when the command
				// runs; text that does not parse as a date makes execution fail.
				sql_command.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				sql_command.Parameters["@CreateDate"].Value = _CreateDate;
				sql_command.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				sql_command.Parameters["@ModifyUser"].Value = _ModifyUser;
				sql_command.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				sql_command.Parameters["@ModifyDate"].Value = _ModifyDate;
				
				sql_command.ExecuteNonQuery();
                // Reuses the same command and open connection so @@identity reads the identity
                // value of the insert just made on this connection; the parameters still attached
                // are not referenced by this text.
                sql_command.CommandText = "select @@identity";
                // ExecuteScalar returns the identity as a numeric object, which Convert.ToInt32
                // narrows; for example a new row keyed 42 returns 42.
                return Convert.ToInt32(sql_command.ExecuteScalar());
            }
            catch
            {
                // A return of 0 is the only failure signal; the exception itself is discarded.
                return 0;
            }
            finally
            {
                // Runs after either return, so the connection is closed on success and on failure.
                db_connection.Close();
            }
        }
        /// <summary>
        /// 更新Account的记录
        /// </summary>
        public void UpdateData( int id)
        {
            // Overwrites every column of the row whose key is id with the current field values,
            // including CreateUser and CreateDate, so the object should be loaded with GetData
            // first or those columns are replaced by whatever the fields hold; unlike InsertData,
            // exceptions are not caught here.
            SqlConnection db_connection = new SqlConnection(Connection.ConnString());
            try
            {
                db_connection.Open(); 			
                // The where clause uses the id argument rather than the pk_Account field, so a
                // loaded object can be written to a different row.
                string sql_update = "update Mail_Account set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,AccountName=@AccountName,DisplayName=@DisplayName,PopHost=@PopHost,Port=@Port,UseSSL=@UseSSL,SmtpHost=@SmtpHost,SmtpPort=@SmtpPort,LoginName=@LoginName,Password=@Password,SmtpPwd=@SmtpPwd,SmtpUser=@SmtpUser,SmtpUseSSL=@SmtpUseSSL,Signature=@Signature,Note=@Note,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Account=@pk_Account";
                
                SqlCommand sql_command = new SqlCommand(sql_update,db_connection);
				sql_command.Parameters.Add(new SqlParameter("@fk_User", SqlDbType.Int));
				sql_command.Parameters["@fk_User"].Value = _fk_User;
				sql_command.Parameters.Add(new SqlParameter("@fk_Department", SqlDbType.Int));
				sql_command.Parameters["@fk_Department"].Value = _fk_Department;
				sql_command.Parameters.Add(new SqlParameter("@TypeID", SqlDbType.Int));
				sql_command.Parameters["@TypeID"].Value = _TypeID;
				sql_command.Parameters.Add(new SqlParameter("@StatusID", SqlDbType.Int));
				sql_command.Parameters["@StatusID"].Value = _StatusID;
				sql_command.Parameters.Add(new SqlParameter("@AccountName", SqlDbType.NVarChar,100));
				sql_command.Parameters["@AccountName"].Value = _AccountName;
				sql_command.Parameters.Add(new SqlParameter("@DisplayName", SqlDbType.NVarChar,50));
				sql_command.Parameters["@DisplayName"].Value = _DisplayName;
				sql_command.Parameters.Add(new SqlParameter("@PopHost", SqlDbType.VarChar,100));
				sql_command.Parameters["@PopHost"].Value = _PopHost;
				sql_command.Parameters.Add(new SqlParameter("@Port", SqlDbType.Int));
				sql_command.Parameters["@Port"].Value = _Port;
                sql_command.Parameters.Add(new SqlParameter("@UseSSL", SqlDbType.Bit));
                sql_command.Parameters["@UseSSL"].Value = _UseSSL;
                sql_command.Parameters.Add(new SqlParameter("@SmtpHost", SqlDbType.VarChar, 100));
                sql_command.Parameters["@SmtpHost"].Value = _SmtpHost;
                sql_command.Parameters.Add(new SqlParameter("@SmtpPort", SqlDbType.Int));
                sql_command.Parameters["@SmtpPort"].Value = _SmtpPort;
				sql_command.Parameters.Add(new SqlParameter("@LoginName", SqlDbType.VarChar,100));
				sql_command.Parameters["@LoginName"].Value = _LoginName;
				sql_command.Parameters.Add(new SqlParameter("@Password", SqlDbType.VarChar,100));
				sql_command.Parameters["@Password"].Value = _Password;
				sql_command.Parameters.Add(new SqlParameter("@SmtpPwd", SqlDbType.VarChar,100));
				sql_command.Parameters["@SmtpPwd"].Value = _SmtpPwd;
				sql_command.Parameters.Add(new SqlParameter("@SmtpUser", SqlDbType.VarChar,100));
				sql_command.Parameters["@SmtpUser"].Value = _SmtpUser;
                sql_command.Parameters.Add(new SqlParameter("@SmtpUseSSL", SqlDbType.Bit));
                sql_command.Parameters["@SmtpUseSSL"].Value = _SmtpUseSSL;
				sql_command.Parameters.Add(new SqlParameter("@Signature", SqlDbType.NVarChar,1000));
				sql_command.Parameters["@Signature"].Value = _Signature;
				sql_command.Parameters.Add(new SqlParameter("@Note", SqlDbType.NVarChar,500));
				sql_command.Parameters["@Note"].Value = _Note;
				sql_command.Parameters.Add(new SqlParameter("@fk_Company", SqlDbType.Int));
				sql_command.Parameters["@fk_Company"].Value = _fk_Company;
				sql_command.Parameters.Add(new SqlParameter("@CreateUser", SqlDbType.Int));
				sql_command.Parameters["@CreateUser"].Value = _CreateUser;
				sql_command.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
				sql_command.Parameters["@CreateDate"].Value = _CreateDate;
				sql_command.Parameters.Add(new SqlParameter("@ModifyUser", SqlDbType.Int));
				sql_command.Parameters["@ModifyUser"].Value = _ModifyUser;
				sql_command.Parameters.Add(new SqlParameter("@ModifyDate", SqlDbType.DateTime));
				sql_command.Parameters["@ModifyDate"].Value = _ModifyDate;
				// Bound last, after the value columns, but matched by name, so the order of Add
				// calls does not matter.
				sql_command.Parameters.Add(new SqlParameter("@pk_Account", SqlDbType.Int));
				sql_command.Parameters["@pk_Account"].Value = id;
				
				// The affected-row count is ignored, so an id matching no row completes without
				// any signal.
				sql_command.ExecuteNonQuery();
            }
            finally
            {
                db_connection.Close();
            }
        }
        /// <summary>
        /// 删除Account一条记录
        /// </summary>
        public void DeleteData( int id)
        {
            // Builds the statement by appending the integer id to the text and passes it to
            // Sql.SqlQuery; an id that matches no row makes the delete touch nothing.
            Sql.SqlQuery("delete from Mail_Account where pk_Account="+id);
        }
        #endregion
    }
}
