/*
 * Maps one Forum_List row to an object with a private field and a get/set property for each
 * column, and moves that row between the object and the database. GetData fills the fields from
 * the row whose pk_Forum equals the given id. InsertData writes the fields as a new row and
 * returns its identity value, UpdateData writes them over an existing row, and DeleteData removes
 * a row by id. The write methods send every column except pk_Forum, so whatever the fields hold at
 * that moment is stored, including defaults that were never loaded. GetData, InsertData and
 * UpdateData each open their own connection and close it in a finally block.
 */
using System.Data.SqlClient;

namespace SolneLia.Office.Forum
{
    /// <summary>
    /// A new instance holds zero, false and null in every field; nothing is read until GetData is
    /// called.
    /// </summary>
    public class List
    {
        /// <summary>
        /// Set only by GetData or the property. InsertData ignores it and UpdateData takes the key
        /// as an argument, so setting it does not choose which row is written.
        /// </summary>
        int _pk_Forum;

        public int pk_Forum
        {
            get { return _pk_Forum; }
            set { _pk_Forum = value; }
        }

        int _fk_User;

        public int fk_User
        {
            get { return _fk_User; }
            set { _fk_User = value; }
        }

        int _fk_Department;

        public int fk_Department
        {
            get { return _fk_Department; }
            set { _fk_Department = value; }
        }

        int _TypeID;

        public int TypeID
        {
            get { return _TypeID; }
            set { _TypeID = value; }
        }

        int _StatusID;

        public int StatusID
        {
            get { return _StatusID; }
            set { _StatusID = value; }
        }

        /// <summary>
        /// Sent as NVarChar with an explicit size of 100, so SqlClient cuts a longer title to 100
        /// characters when it is sent.
        /// </summary>
        string _Title;

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        /// <summary>
        /// Sent with size -1, the NVarChar(max) form, so the parameter puts no length cap on it.
        /// </summary>
        string _Description;

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        string _Note;

        public string Note
        {
            get { return _Note; }
            set { _Note = value; }
        }

        string _ImagePath;

        public string ImagePath
        {
            get { return _ImagePath; }
            set { _ImagePath = value; }
        }

        string _FilePath;

        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }

        /// <summary>
        /// Kept and sent as plain text (NVarChar 1000). The class never splits or checks it, so its
        /// list format is left to callers.
        /// </summary>
        string _UserList;

        public string UserList
        {
            get { return _UserList; }
            set { _UserList = value; }
        }

        string _DepartmentList;

        public string DepartmentList
        {
            get { return _DepartmentList; }
            set { _DepartmentList = value; }
        }

        string _RoleList;

        public string RoleList
        {
            get { return _RoleList; }
            set { _RoleList = value; }
        }

        string _Url;

        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }

        bool _IsStar;

        public bool IsStar
        {
            get { return _IsStar; }
            set { _IsStar = value; }
        }

        bool _IsTop;

        public bool IsTop
        {
            get { return _IsTop; }
            set { _IsTop = value; }
        }

        bool _IsVote;

        public bool IsVote
        {
            get { return _IsVote; }
            set { _IsVote = value; }
        }

        /// <summary>
        /// Stored as given; nothing here checks that ParentID or SortID refer to anything.
        /// </summary>
        int _ParentID;

        public int ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }

        int _SortID;

        public int SortID
        {
            get { return _SortID; }
            set { _SortID = value; }
        }

        bool _IsReply;

        public bool IsReply
        {
            get { return _IsReply; }
            set { _IsReply = value; }
        }

        int _LastReplyUser;

        public int LastReplyUser
        {
            get { return _LastReplyUser; }
            set { _LastReplyUser = value; }
        }

        /// <summary>
        /// Held as text but bound to a DateTime parameter, so it must hold text that converts to a
        /// date. GetData fills it with the reader's date value turned into text by ToString.
        /// </summary>
        string _LastReply;

        public string LastReply
        {
            get { return _LastReply; }
            set { _LastReply = value; }
        }

        /// <summary>
        /// UpdateData writes back the held Replies, Clicks and Likes counts, so a count changed in
        /// the database after GetData is replaced by the older value.
        /// </summary>
        int _Replies;

        public int Replies
        {
            get { return _Replies; }
            set { _Replies = value; }
        }

        int _Clicks;

        public int Clicks
        {
            get { return _Clicks; }
            set { _Clicks = value; }
        }

        int _Likes;

        public int Likes
        {
            get { return _Likes; }
            set { _Likes = value; }
        }

        string _Tags;

        public string Tags
        {
            get { return _Tags; }
            set { _Tags = value; }
        }

        int _fk_Company;

        public int fk_Company
        {
            get { return _fk_Company; }
            set { _fk_Company = value; }
        }

        int _CreateUser;

        public int CreateUser
        {
            get { return _CreateUser; }
            set { _CreateUser = value; }
        }

        /// <summary>
        /// Uses the same text-for-DateTime handling as _LastReply on both insert and update.
        /// </summary>
        string _CreateDate;

        public string CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        int _ModifyUser;

        public int ModifyUser
        {
            get { return _ModifyUser; }
            set { _ModifyUser = value; }
        }

        string _ModifyDate;

        public string ModifyDate
        {
            get { return _ModifyDate; }
            set { _ModifyDate = value; }
        }

        /// <summary>
        /// Loads the row whose pk_Forum equals id into the fields. If no row matches, Read returns
        /// false and every field keeps its previous value. A missing row can therefore only be told
        /// apart by checking pk_Forum, for example finding it still 0 on a new object. Exceptions
        /// reach the caller after the connection is closed.
        /// </summary>
        public void GetData(int id)
        {
            SqlConnection Conn = new SqlConnection(Connection.ConnString());

            try
            {
                Conn.Open();
                // select * is safe against column order here because every value below is taken by
                // column name.
                string SqlCommandText = "select * from Forum_List where pk_Forum=@pk_Forum";
                SqlCommand Command = new SqlCommand(SqlCommandText, Conn);

                // The id is bound as an Int parameter instead of being written into the SQL text.
                Command.Parameters.Add(new SqlParameter("@pk_Forum", System.Data.SqlDbType.Int));
                Command.Parameters["@pk_Forum"].Value = id;

                SqlDataReader Reader = Command.ExecuteReader();

                if (Reader.Read())
                {
                    // Each integer is converted through its text form: 42 becomes "42" and then
                    // 42. A NULL column yields DBNull, whose text is empty, and Convert.ToInt32
                    // throws FormatException on an empty string. That ends the load with only the
                    // fields assigned before it filled.
                    _pk_Forum = System.Convert.ToInt32(Reader["pk_Forum"].ToString());
                    _fk_User = System.Convert.ToInt32(Reader["fk_User"].ToString());
                    _fk_Department = System.Convert.ToInt32(Reader["fk_Department"].ToString());
                    _TypeID = System.Convert.ToInt32(Reader["TypeID"].ToString());
                    _StatusID = System.Convert.ToInt32(Reader["StatusID"].ToString());
                    // String columns go through ToString, so a NULL comes back as an empty string,
                    // not null.
                    _Title = Reader["Title"].ToString();
                    _Description = Reader["Description"].ToString();
                    _Note = Reader["Note"].ToString();
                    _ImagePath = Reader["ImagePath"].ToString();
                    _FilePath = Reader["FilePath"].ToString();
                    _UserList = Reader["UserList"].ToString();
                    _DepartmentList = Reader["DepartmentList"].ToString();
                    _RoleList = Reader["RoleList"].ToString();
                    _Url = Reader["Url"].ToString();
                    // A bit column comes back as a bool, and its text "True" or "False" is what
                    // Convert.ToBoolean parses back into a bool.
                    _IsStar = System.Convert.ToBoolean(Reader["IsStar"].ToString());
                    _IsTop = System.Convert.ToBoolean(Reader["IsTop"].ToString());
                    _IsVote = System.Convert.ToBoolean(Reader["IsVote"].ToString());
                    _ParentID = System.Convert.ToInt32(Reader["ParentID"].ToString());
                    _SortID = System.Convert.ToInt32(Reader["SortID"].ToString());
                    _IsReply = System.Convert.ToBoolean(Reader["IsReply"].ToString());
                    _LastReplyUser = System.Convert.ToInt32(Reader["LastReplyUser"].ToString());
                    // DateTime columns are kept as the text that ToString gives for the reader's
                    // value.
                    _LastReply = Reader["LastReply"].ToString();
                    _Replies = System.Convert.ToInt32(Reader["Replies"].ToString());
                    _Clicks = System.Convert.ToInt32(Reader["Clicks"].ToString());
                    _Likes = System.Convert.ToInt32(Reader["Likes"].ToString());
                    _Tags = Reader["Tags"].ToString();
                    _fk_Company = System.Convert.ToInt32(Reader["fk_Company"].ToString());
                    _CreateUser = System.Convert.ToInt32(Reader["CreateUser"].ToString());
                    _CreateDate = Reader["CreateDate"].ToString();
                    _ModifyUser = System.Convert.ToInt32(Reader["ModifyUser"].ToString());
                    _ModifyDate = Reader["ModifyDate"].ToString();
                }
            }
            finally
            {
                // Runs whether or not the read succeeded, closing the connection the reader was
                // using.
                Conn.Close();
            }
        }

        public int InsertData()
        {
            SqlConnection Conn = new SqlConnection(Connection.ConnString());

            try
            {
                Conn.Open();
                // The column list and the values list must stay in the same order. pk_Forum is
                // left out so the database assigns it.
                string SqlCommandText = "insert into Forum_List(fk_User,fk_Department,TypeID,StatusID,Title,Description,Note,ImagePath,FilePath,UserList,DepartmentList,RoleList,Url,IsStar,IsTop,IsVote,ParentID,SortID,IsReply,LastReplyUser,LastReply,Replies,Clicks,Likes,Tags,fk_Company,CreateUser,CreateDate,ModifyUser,ModifyDate) values (@fk_User,@fk_Department,@TypeID,@StatusID,@Title,@Description,@Note,@ImagePath,@FilePath,@UserList,@DepartmentList,@RoleList,@Url,@IsStar,@IsTop,@IsVote,@ParentID,@SortID,@IsReply,@LastReplyUser,@LastReply,@Replies,@Clicks,@Likes,@Tags,@fk_Company,@CreateUser,@CreateDate,@ModifyUser,@ModifyDate)";
                SqlCommand Command = new SqlCommand(SqlCommandText, Conn);

                // Each parameter is declared with its SQL type and then given a value; the value
                // is converted to that type when the command runs.
                Command.Parameters.Add(new SqlParameter("@fk_User", System.Data.SqlDbType.Int));
                Command.Parameters["@fk_User"].Value = _fk_User;

                Command.Parameters.Add(new SqlParameter("@fk_Department", System.Data.SqlDbType.Int));
                Command.Parameters["@fk_Department"].Value = _fk_Department;

                Command.Parameters.Add(new SqlParameter("@TypeID", System.Data.SqlDbType.Int));
                Command.Parameters["@TypeID"].Value = _TypeID;

                Command.Parameters.Add(new SqlParameter("@StatusID", System.Data.SqlDbType.Int));
                Command.Parameters["@StatusID"].Value = _StatusID;

                Command.Parameters.Add(new SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 100));
                // A string field that is still null here is not sent as SQL NULL. A null Value
                // counts as a missing parameter, so the insert throws and the catch turns that
                // into 0.
                Command.Parameters["@Title"].Value = _Title;

                Command.Parameters.Add(new SqlParameter("@Description", System.Data.SqlDbType.NVarChar, -1));
                Command.Parameters["@Description"].Value = _Description;

                Command.Parameters.Add(new SqlParameter("@Note", System.Data.SqlDbType.NVarChar, 1000));
                Command.Parameters["@Note"].Value = _Note;

                Command.Parameters.Add(new SqlParameter("@ImagePath", System.Data.SqlDbType.NVarChar, 200));
                Command.Parameters["@ImagePath"].Value = _ImagePath;

                Command.Parameters.Add(new SqlParameter("@FilePath", System.Data.SqlDbType.NVarChar, 200));
                Command.Parameters["@FilePath"].Value = _FilePath;

                Command.Parameters.Add(new SqlParameter("@UserList", System.Data.SqlDbType.NVarChar, 1000));
                Command.Parameters["@UserList"].Value = _UserList;

                Command.Parameters.Add(new SqlParameter("@DepartmentList", System.Data.SqlDbType.NVarChar, 1000));
                Command.Parameters["@DepartmentList"].Value = _DepartmentList;

                Command.Parameters.Add(new SqlParameter("@RoleList", System.Data.SqlDbType.NVarChar, 1000));
                Command.Parameters["@RoleList"].Value = _RoleList;

                Command.Parameters.Add(new SqlParameter("@Url", System.Data.SqlDbType.NVarChar, 200));
                Command.Parameters["@Url"].Value = _Url;

                Command.Parameters.Add(new SqlParameter("@IsStar", System.Data.SqlDbType.Bit));
                Command.Parameters["@IsStar"].Value = _IsStar;

                Command.Parameters.Add(new SqlParameter("@IsTop", System.Data.SqlDbType.Bit));
                Command.Parameters["@IsTop"].Value = _IsTop;

                Command.Parameters.Add(new SqlParameter("@IsVote", System.Data.SqlDbType.Bit));
                Command.Parameters["@IsVote"].Value = _IsVote;

                Command.Parameters.Add(new SqlParameter("@ParentID", System.Data.SqlDbType.Int));
                Command.Parameters["@ParentID"].Value = _ParentID;

                Command.Parameters.Add(new SqlParameter("@SortID", System.Data.SqlDbType.Int));
                Command.Parameters["@SortID"].Value = _SortID;

                Command.Parameters.Add(new SqlParameter("@IsReply", System.Data.SqlDbType.Bit));
                Command.Parameters["@IsReply"].Value = _IsReply;

                Command.Parameters.Add(new SqlParameter("@LastReplyUser", System.Data.SqlDbType.Int));
                Command.Parameters["@LastReplyUser"].Value = _LastReplyUser;

                // A string is bound to a DateTime parameter here. If the text does not convert to
                // a date, execution throws and InsertData returns 0.
                Command.Parameters.Add(new SqlParameter("@LastReply", System.Data.SqlDbType.DateTime));
                Command.Parameters["@LastReply"].Value = _LastReply;

                Command.Parameters.Add(new SqlParameter("@Replies", System.Data.SqlDbType.Int));
                Command.Parameters["@Replies"].Value = _Replies;

                Command.Parameters.Add(new SqlParameter("@Clicks", System.Data.SqlDbType.Int));
                Command.Parameters["@Clicks"].Value = _Clicks;

                Command.Parameters.Add(new SqlParameter("@Likes", System.Data.SqlDbType.Int));
                Command.Parameters["@Likes"].Value = _Likes;

                Command.Parameters.Add(new SqlParameter("@Tags", System.Data.SqlDbType.NVarChar, 200));
                Command.Parameters["@Tags"].Value = _Tags;

                Command.Parameters.Add(new SqlParameter("@fk_Company", System.Data.SqlDbType.Int));
                Command.Parameters["@fk_Company"].Value = _fk_Company;

                Command.Parameters.Add(new SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
                Command.Parameters["@CreateUser"].Value = _CreateUser;

                Command.Parameters.Add(new SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
                Command.Parameters["@CreateDate"].Value = _CreateDate;

                Command.Parameters.Add(new SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
                Command.Parameters["@ModifyUser"].Value = _ModifyUser;

                Command.Parameters.Add(new SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
                Command.Parameters["@ModifyDate"].Value = _ModifyDate;

                // The same command object and open connection are reused, so select @@identity
                // runs in the same session as the insert. @@identity is the last identity value
                // created in that session.
                Command.ExecuteNonQuery();
                Command.CommandText = "select @@identity";
                // ExecuteScalar returns the identity as a decimal, which Convert.ToInt32 narrows
                // to int.
                return System.Convert.ToInt32(Command.ExecuteScalar());
            }
            catch
            {
                // Every exception in the try is swallowed and shows up only as 0; the cause is not
                // kept anywhere.
                return 0;
            }
            finally
            {
                // The finally block runs after either return, so the connection is closed in both
                // outcomes.
                Conn.Close();
            }
        }

        /// <summary>
        /// Overwrites every non-key column of the row whose pk_Forum equals id with the current
        /// field values. Unlike InsertData it has no catch, so errors reach the caller. It also
        /// does not report how many rows changed, so an id with no row updates nothing without
        /// notice. The usual order is GetData, then change some properties, then UpdateData with
        /// the same id; otherwise unloaded fields overwrite the row with defaults.
        /// </summary>
        public void UpdateData(int id)
        {
            SqlConnection Conn = new SqlConnection(Connection.ConnString());

            try
            {
                Conn.Open();
                // The set list includes CreateUser and CreateDate, so those columns are rewritten
                // from the fields too. Keep them loaded to leave them unchanged.
                string SqlCommandText = "update Forum_List set fk_User=@fk_User,fk_Department=@fk_Department,TypeID=@TypeID,StatusID=@StatusID,Title=@Title,Description=@Description,Note=@Note,ImagePath=@ImagePath,FilePath=@FilePath,UserList=@UserList,DepartmentList=@DepartmentList,RoleList=@RoleList,Url=@Url,IsStar=@IsStar,IsTop=@IsTop,IsVote=@IsVote,ParentID=@ParentID,SortID=@SortID,IsReply=@IsReply,LastReplyUser=@LastReplyUser,LastReply=@LastReply,Replies=@Replies,Clicks=@Clicks,Likes=@Likes,Tags=@Tags,fk_Company=@fk_Company,CreateUser=@CreateUser,CreateDate=@CreateDate,ModifyUser=@ModifyUser,ModifyDate=@ModifyDate where pk_Forum=@pk_Forum";
                SqlCommand Command = new SqlCommand(SqlCommandText, Conn);

                Command.Parameters.Add(new SqlParameter("@fk_User", System.Data.SqlDbType.Int));
                Command.Parameters["@fk_User"].Value = _fk_User;

                Command.Parameters.Add(new SqlParameter("@fk_Department", System.Data.SqlDbType.Int));
                Command.Parameters["@fk_Department"].Value = _fk_Department;

                Command.Parameters.Add(new SqlParameter("@TypeID", System.Data.SqlDbType.Int));
                Command.Parameters["@TypeID"].Value = _TypeID;

                Command.Parameters.Add(new SqlParameter("@StatusID", System.Data.SqlDbType.Int));
                Command.Parameters["@StatusID"].Value = _StatusID;

                Command.Parameters.Add(new SqlParameter("@Title", System.Data.SqlDbType.NVarChar, 100));
                // As in InsertData, a null string field makes the command fail as a missing
                // parameter, and here that exception reaches the caller.
                Command.Parameters["@Title"].Value = _Title;

                Command.Parameters.Add(new SqlParameter("@Description", System.Data.SqlDbType.NVarChar, -1));
                Command.Parameters["@Description"].Value = _Description;

                Command.Parameters.Add(new SqlParameter("@Note", System.Data.SqlDbType.NVarChar, 1000));
                Command.Parameters["@Note"].Value = _Note;

                Command.Parameters.Add(new SqlParameter("@ImagePath", System.Data.SqlDbType.NVarChar, 200));
                Command.Parameters["@ImagePath"].Value = _ImagePath;

                Command.Parameters.Add(new SqlParameter("@FilePath", System.Data.SqlDbType.NVarChar, 200));
                Command.Parameters["@FilePath"].Value = _FilePath;

                Command.Parameters.Add(new SqlParameter("@UserList", System.Data.SqlDbType.NVarChar, 1000));
                Command.Parameters["@UserList"].Value = _UserList;

                Command.Parameters.Add(new SqlParameter("@DepartmentList", System.Data.SqlDbType.NVarChar, 1000));
                Command.Parameters["@DepartmentList"].Value = _DepartmentList;

                Command.Parameters.Add(new SqlParameter("@RoleList", System.Data.SqlDbType.NVarChar, 1000));
                Command.Parameters["@RoleList"].Value = _RoleList;

                Command.Parameters.Add(new SqlParameter("@Url", System.Data.SqlDbType.NVarChar, 200));
                Command.Parameters["@Url"].Value = _Url;

                Command.Parameters.Add(new SqlParameter("@IsStar", System.Data.SqlDbType.Bit));
                Command.Parameters["@IsStar"].Value = _IsStar;

                Command.Parameters.Add(new SqlParameter("@IsTop", System.Data.SqlDbType.Bit));
                Command.Parameters["@IsTop"].Value = _IsTop;

                Command.Parameters.Add(new SqlParameter("@IsVote", System.Data.SqlDbType.Bit));
                Command.Parameters["@IsVote"].Value = _IsVote;

                Command.Parameters.Add(new SqlParameter("@ParentID", System.Data.SqlDbType.Int));
                Command.Parameters["@ParentID"].Value = _ParentID;

                Command.Parameters.Add(new SqlParameter("@SortID", System.Data.SqlDbType.Int));
                Command.Parameters["@SortID"].Value = _SortID;

                Command.Parameters.Add(new SqlParameter("@IsReply", System.Data.SqlDbType.Bit));
                Command.Parameters["@IsReply"].Value = _IsReply;

                Command.Parameters.Add(new SqlParameter("@LastReplyUser", System.Data.SqlDbType.Int));
                Command.Parameters["@LastReplyUser"].Value = _LastReplyUser;

                Command.Parameters.Add(new SqlParameter("@LastReply", System.Data.SqlDbType.DateTime));
                Command.Parameters["@LastReply"].Value = _LastReply;

                Command.Parameters.Add(new SqlParameter("@Replies", System.Data.SqlDbType.Int));
                Command.Parameters["@Replies"].Value = _Replies;

                Command.Parameters.Add(new SqlParameter("@Clicks", System.Data.SqlDbType.Int));
                Command.Parameters["@Clicks"].Value = _Clicks;

                Command.Parameters.Add(new SqlParameter("@Likes", System.Data.SqlDbType.Int));
                Command.Parameters["@Likes"].Value = _Likes;

                Command.Parameters.Add(new SqlParameter("@Tags", System.Data.SqlDbType.NVarChar, 200));
                Command.Parameters["@Tags"].Value = _Tags;

                Command.Parameters.Add(new SqlParameter("@fk_Company", System.Data.SqlDbType.Int));
                Command.Parameters["@fk_Company"].Value = _fk_Company;

                Command.Parameters.Add(new SqlParameter("@CreateUser", System.Data.SqlDbType.Int));
                Command.Parameters["@CreateUser"].Value = _CreateUser;

                Command.Parameters.Add(new SqlParameter("@CreateDate", System.Data.SqlDbType.DateTime));
                // Same text-to-DateTime conversion as in InsertData; a string that does not
                // convert makes this method throw.
                Command.Parameters["@CreateDate"].Value = _CreateDate;

                Command.Parameters.Add(new SqlParameter("@ModifyUser", System.Data.SqlDbType.Int));
                Command.Parameters["@ModifyUser"].Value = _ModifyUser;

                Command.Parameters.Add(new SqlParameter("@ModifyDate", System.Data.SqlDbType.DateTime));
                Command.Parameters["@ModifyDate"].Value = _ModifyDate;

                // The key comes from the id argument, not _pk_Forum, so an object can write over a
                // different row from the one it was loaded from.
                Command.Parameters.Add(new SqlParameter("@pk_Forum", System.Data.SqlDbType.Int));
                Command.Parameters["@pk_Forum"].Value = id;

                // The affected-row count returned by ExecuteNonQuery is discarded.
                Command.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Removes the row whose pk_Forum equals id by passing SQL text to Sql.SqlQuery. The int is
        /// appended as its decimal text, so 15 gives "delete from Forum_List where pk_Forum=15".
        /// The object's fields are left unchanged.
        /// </summary>
        public void DeleteData(int id)
        {
            Sql.SqlQuery("delete from Forum_List where pk_Forum=" + id);
        }
    }
}
