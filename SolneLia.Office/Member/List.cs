/*
 * Maps one Member_List row onto the fields of a List object and keeps a member's login in the
 * session and in Member_Online. Every instance read goes through Load, which fills all fields from
 * the first row a query returns. Inserts and full updates go through AddParameters, which turns
 * every field into a parameter, so those two methods write all columns together. The static
 * helpers and the single-column updates run one statement each through Execute. SetLogin must
 * follow SetLoginSession, because it reads the member id that SetLoginSession stores.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace SolneLia.Office.Member
{
    /// <summary>
    /// One Member_List row, a shop member, and the member's login state. A logged-in member is
    /// kept in Session["Member_UserID"]; the cookie Member_Token holds the token stored in the row,
    /// with which the shop login page logs the member in again. Powers holds the balance as text.
    /// </summary>
    public class List
    {
        /// <summary>
        /// Set by Load; InsertData neither reads nor sets it, and UpdateData takes its key from its
        /// id argument.
        /// </summary>
        private int _pk_Member;
        private string _UserName;
        /// <summary>
        /// IsUser compares this column as stored text, so it must be in the same form that IsUser
        /// is given.
        /// </summary>
        private string _UserPass;
        /// <summary>
        /// Matched by GetDataToken; UpdateMember_Token writes the column directly and leaves this
        /// field unchanged.
        /// </summary>
        private string _Token;
        private string _NickName;
        private string _FirstName;
        private string _LastName;
        private string _FullName;
        private int _Sex;
        private string _Phone1;
        private string _Phone2;
        private string _Mobile;
        private string _Fax;
        private string _Email;
        private string _Country;
        private int _CountryID;
        private string _Province;
        private int _ProvinceID;
        private string _City;
        private int _CityID;
        private string _Zip;
        private string _Address;
        private string _Powers;
        private decimal _Point;
        private int _LevelID;
        private int _ParentID;
        private int _TypeID;
        private string _Remark;
        private bool _IsLock;
        /// <summary>
        /// The date columns (LastLogin, CheckDate, Birthday, CreateDate) are held as text. Load
        /// stores their ToString() form, which is "" for NULL, and AddParameters sends them to
        /// DateTime parameters, so each must parse as a date when a command runs.
        /// </summary>
        private string _LastLogin;
        private string _LastLoginIP;
        private int _LoginTimes;
        private string _ImagePath;
        private bool _IsCheck;
        private string _CheckDate;
        private string _CheckCode;
        private string _AboutMe;
        private int _Clicks;
        private bool _IsReceiveNews;
        private bool _IsPublic;
        private bool _IsLockBlog;
        /// <summary>
        /// Following and Followers go to parameters of size -1 (nvarchar(max)), so their length is
        /// not capped on the way in.
        /// </summary>
        private string _Following;
        private string _Followers;
        private string _Question;
        private string _Answer;
        private string _Birthday;
        private string _CreateDate;
        public int pk_Member
        {
            get { return _pk_Member; }
            set { _pk_Member = value; }
        }
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        public string UserPass
        {
            get { return _UserPass; }
            set { _UserPass = value; }
        }
        public string Token
        {
            get { return _Token; }
            set { _Token = value; }
        }
        public string NickName
        {
            get { return _NickName; }
            set { _NickName = value; }
        }
        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }
        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }
        public string FullName
        {
            get { return _FullName; }
            set { _FullName = value; }
        }
        public int Sex
        {
            get { return _Sex; }
            set { _Sex = value; }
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
        public string Mobile
        {
            get { return _Mobile; }
            set { _Mobile = value; }
        }
        public string Fax
        {
            get { return _Fax; }
            set { _Fax = value; }
        }
        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }
        public string Country
        {
            get { return _Country; }
            set { _Country = value; }
        }
        public int CountryID
        {
            get { return _CountryID; }
            set { _CountryID = value; }
        }
        public string Province
        {
            get { return _Province; }
            set { _Province = value; }
        }
        public int ProvinceID
        {
            get { return _ProvinceID; }
            set { _ProvinceID = value; }
        }
        public string City
        {
            get { return _City; }
            set { _City = value; }
        }
        public int CityID
        {
            get { return _CityID; }
            set { _CityID = value; }
        }
        public string Zip
        {
            get { return _Zip; }
            set { _Zip = value; }
        }
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }
        public string Powers
        {
            get { return _Powers; }
            set { _Powers = value; }
        }
        public decimal Point
        {
            get { return _Point; }
            set { _Point = value; }
        }
        public int LevelID
        {
            get { return _LevelID; }
            set { _LevelID = value; }
        }
        public int ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }
        public int TypeID
        {
            get { return _TypeID; }
            set { _TypeID = value; }
        }
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        public bool IsLock
        {
            get { return _IsLock; }
            set { _IsLock = value; }
        }
        public string LastLogin
        {
            get { return _LastLogin; }
            set { _LastLogin = value; }
        }
        public string LastLoginIP
        {
            get { return _LastLoginIP; }
            set { _LastLoginIP = value; }
        }
        public int LoginTimes
        {
            get { return _LoginTimes; }
            set { _LoginTimes = value; }
        }
        public string ImagePath
        {
            get { return _ImagePath; }
            set { _ImagePath = value; }
        }
        public bool IsCheck
        {
            get { return _IsCheck; }
            set { _IsCheck = value; }
        }
        public string CheckDate
        {
            get { return _CheckDate; }
            set { _CheckDate = value; }
        }
        public string CheckCode
        {
            get { return _CheckCode; }
            set { _CheckCode = value; }
        }
        public string AboutMe
        {
            get { return _AboutMe; }
            set { _AboutMe = value; }
        }
        public int Clicks
        {
            get { return _Clicks; }
            set { _Clicks = value; }
        }
        public bool IsReceiveNews
        {
            get { return _IsReceiveNews; }
            set { _IsReceiveNews = value; }
        }
        public bool IsPublic
        {
            get { return _IsPublic; }
            set { _IsPublic = value; }
        }
        public bool IsLockBlog
        {
            get { return _IsLockBlog; }
            set { _IsLockBlog = value; }
        }
        public string Following
        {
            get { return _Following; }
            set { _Following = value; }
        }
        public string Followers
        {
            get { return _Followers; }
            set { _Followers = value; }
        }
        public string Question
        {
            get { return _Question; }
            set { _Question = value; }
        }
        public string Answer
        {
            get { return _Answer; }
            set { _Answer = value; }
        }
        public string Birthday
        {
            get { return _Birthday; }
            set { _Birthday = value; }
        }
        public string CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        //shop pages call this first: a visitor who is not logged in goes to the shop login page,
        //which comes back to this page after the login
        public static void ChkLogin()
        {
            HttpContext context = HttpContext.Current;
            // Only the presence of the session key is tested; its value is not checked against
            // Member_List.
            if (context.Session["Member_UserID"] == null)
            {
                // Response.Redirect(url) ends the response, so page code after ChkLogin does not
                // run for a visitor who is not logged in. RawUrl is URL-encoded so that its own ?
                // and & stay inside the url value; for example, /Shop/Cart.aspx?id=5 becomes
                // url=%2fShop%2fCart.aspx%3fid%3d5.
                context.Response.Redirect("~/Shop/Login.aspx?url=" + HttpUtility.UrlEncode(context.Request.RawUrl));
            }
        }

        //a new login takes the member's earlier rows out of the online list; the login page adds the new one
        public static void SetLogin()
        {
            // The id comes from the session, so SetLoginSession must run first; a null value
            // leaves the parameter unsent and the delete fails. The stored string is converted to
            // int by the Int parameter.
            Execute("delete from Member_Online where fk_Member=@fk_Member", Parameter("@fk_Member", SqlDbType.Int, 0, HttpContext.Current.Session["Member_UserID"]));
        }

        //the session leaves the online list
        public static void SetLogout()
        {
            // Removes only this session's row; the member id stays in the session until
            // RemoveSession is called.
            Execute("delete from Member_Online where SessionID=@SessionID", Parameter("@SessionID", SqlDbType.NVarChar, 50, HttpContext.Current.Session.SessionID));
        }

        public static void RemoveSession()
        {
            HttpContext.Current.Session.Remove("Member_UserID");
        }

        public void SetLoginSession()
        {
            // Stored as text under the key that ChkLogin and SetLogin read; SetLogin's Int
            // parameter turns "42" back into 42.
            HttpContext.Current.Session["Member_UserID"] = _pk_Member.ToString();
        }

        //get single row; pk_Member stays 0 when there is none
        public void GetData(int id)
        {
            // Load leaves the fields unchanged when nothing matches, so pk_Member reads 0 only on
            // a fresh object; an object that already held a member keeps that member's values.
            Load("select * from Member_List where pk_Member=@Key", Parameter("@Key", SqlDbType.Int, 0, id));
        }

        //the member whose card number (UserName) or phone is the keyword
        public void GetData(string keyword)
        {
            // One parameter is matched against both columns; if several rows match, the query has
            // no order by, so which row loads is up to the server.
            Load("select top 1 * from Member_List where UserName=@Key or Phone1=@Key", Parameter("@Key", SqlDbType.NVarChar, 50, keyword));
        }

        //the member of a login token; an empty token belongs to nobody
        public void GetDataToken(string token)
        {
            // Without Token<>'', an empty token would match every member whose Token column is
            // empty.
            Load("select top 1 * from Member_List where Token=@Key and Token<>''", Parameter("@Key", SqlDbType.NVarChar, 50, token));
        }

        //true and the row loaded when phone and password (lower-case MD5 hex) match a member; a missing
        //phone or password (no token row found) matches nobody
        public bool IsUser(string phone, string password)
        {
            // Returns Load's result directly; the null checks give both parameters a value, since
            // a parameter with a null value would not be sent.
            return Load("select top 1 * from Member_List where Phone1=@Phone1 and UserPass=@UserPass",
                Parameter("@Phone1", SqlDbType.NVarChar, 50, phone ?? ""), Parameter("@UserPass", SqlDbType.NVarChar, 50, password ?? ""));
        }

        public void UpdateLastLogin(int id)
        {
            // LastLogin is taken from the web server's clock and LoginTimes is increased in SQL,
            // so neither field is read. Set the LastLoginIP field first (for example from
            // IP.Get()), because its value is what gets stored. The fields in memory are not
            // updated.
            Execute("update Member_List set LastLogin=@LastLogin,LastLoginIP=@LastLoginIP,LoginTimes=LoginTimes+1 where pk_Member=@pk_Member",
                Parameter("@LastLogin", SqlDbType.DateTime, 0, DateTime.Now), Parameter("@LastLoginIP", SqlDbType.NVarChar, 50, _LastLoginIP), Parameter("@pk_Member", SqlDbType.Int, 0, id));
        }

        public void UpdateMember_Token(int id, string token)
        {
            // Only the Token column changes, and this object's Token field is left as it was.
            Execute("update Member_List set Token=@Token where pk_Member=@pk_Member",
                Parameter("@Token", SqlDbType.NVarChar, 50, token), Parameter("@pk_Member", SqlDbType.Int, 0, id));
        }

        //insert row; returns the new pk_Member, 0 when the insert fails
        public int InsertData()
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
                {
                    conn.Open();
                    // pk_Member is not in the column list, so the database assigns it.
                    SqlCommand cmd = new SqlCommand("insert into Member_List(UserName,UserPass,Token,NickName,FirstName,LastName,FullName,Sex,Phone1,Phone2,Mobile,Fax,Email,Country,CountryID,Province,ProvinceID,City,CityID,Zip,Address,Powers,Point,LevelID,ParentID,TypeID,Remark,IsLock,LastLogin,LastLoginIP,LoginTimes,ImagePath,IsCheck,CheckDate,CheckCode,AboutMe,Clicks,IsReceiveNews,IsPublic,IsLockBlog,Following,Followers,Question,Answer,Birthday,CreateDate) values (@UserName,@UserPass,@Token,@NickName,@FirstName,@LastName,@FullName,@Sex,@Phone1,@Phone2,@Mobile,@Fax,@Email,@Country,@CountryID,@Province,@ProvinceID,@City,@CityID,@Zip,@Address,@Powers,@Point,@LevelID,@ParentID,@TypeID,@Remark,@IsLock,@LastLogin,@LastLoginIP,@LoginTimes,@ImagePath,@IsCheck,@CheckDate,@CheckCode,@AboutMe,@Clicks,@IsReceiveNews,@IsPublic,@IsLockBlog,@Following,@Followers,@Question,@Answer,@Birthday,@CreateDate)", conn);
                    // Every field becomes a parameter, so each string and date field must be set;
                    // a null value leaves its parameter unsent, and the insert fails and returns
                    // 0.
                    AddParameters(cmd);
                    cmd.ExecuteNonQuery();
                    // Runs on the same open connection as the insert, so @@identity gives this
                    // session's new key.
                    cmd.CommandText = "select @@identity";
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch
            {
                // Any failure gives 0, so a caller can tell success by a non-zero key.
                return 0;
            }
        }

        //update row: every column from the fields
        public void UpdateData(int id)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                // Every column is overwritten from the fields, so load the row with GetData first
                // and change only the fields needed; a field left at its default writes that
                // default. id chooses the row, and the pk_Member field is not read.
                SqlCommand cmd = new SqlCommand("update Member_List set UserName=@UserName,UserPass=@UserPass,Token=@Token,NickName=@NickName,FirstName=@FirstName,LastName=@LastName,FullName=@FullName,Sex=@Sex,Phone1=@Phone1,Phone2=@Phone2,Mobile=@Mobile,Fax=@Fax,Email=@Email,Country=@Country,CountryID=@CountryID,Province=@Province,ProvinceID=@ProvinceID,City=@City,CityID=@CityID,Zip=@Zip,Address=@Address,Powers=@Powers,Point=@Point,LevelID=@LevelID,ParentID=@ParentID,TypeID=@TypeID,Remark=@Remark,IsLock=@IsLock,LastLogin=@LastLogin,LastLoginIP=@LastLoginIP,LoginTimes=@LoginTimes,ImagePath=@ImagePath,IsCheck=@IsCheck,CheckDate=@CheckDate,CheckCode=@CheckCode,AboutMe=@AboutMe,Clicks=@Clicks,IsReceiveNews=@IsReceiveNews,IsPublic=@IsPublic,IsLockBlog=@IsLockBlog,Following=@Following,Followers=@Followers,Question=@Question,Answer=@Answer,Birthday=@Birthday,CreateDate=@CreateDate where pk_Member=@pk_Member", conn);
                AddParameters(cmd);
                // Parameters are matched by name, so the key can be added after the others.
                cmd.Parameters.Add(Parameter("@pk_Member", SqlDbType.Int, 0, id));
                // A key with no row updates nothing and raises no error; failures here reach the
                // caller, unlike in InsertData.
                cmd.ExecuteNonQuery();
            }
        }

        private void AddParameters(SqlCommand cmd)
        {
            cmd.Parameters.Add(Parameter("@UserName", SqlDbType.NVarChar, 50, _UserName));
            cmd.Parameters.Add(Parameter("@UserPass", SqlDbType.NVarChar, 50, _UserPass));
            cmd.Parameters.Add(Parameter("@Token", SqlDbType.NVarChar, 50, _Token));
            cmd.Parameters.Add(Parameter("@NickName", SqlDbType.NVarChar, 50, _NickName));
            cmd.Parameters.Add(Parameter("@FirstName", SqlDbType.NVarChar, 50, _FirstName));
            cmd.Parameters.Add(Parameter("@LastName", SqlDbType.NVarChar, 50, _LastName));
            cmd.Parameters.Add(Parameter("@FullName", SqlDbType.NVarChar, 50, _FullName));
            cmd.Parameters.Add(Parameter("@Sex", SqlDbType.Int, 0, _Sex));
            cmd.Parameters.Add(Parameter("@Phone1", SqlDbType.NVarChar, 50, _Phone1));
            cmd.Parameters.Add(Parameter("@Phone2", SqlDbType.NVarChar, 50, _Phone2));
            cmd.Parameters.Add(Parameter("@Mobile", SqlDbType.NVarChar, 50, _Mobile));
            cmd.Parameters.Add(Parameter("@Fax", SqlDbType.NVarChar, 50, _Fax));
            cmd.Parameters.Add(Parameter("@Email", SqlDbType.NVarChar, 100, _Email));
            cmd.Parameters.Add(Parameter("@Country", SqlDbType.NVarChar, 50, _Country));
            cmd.Parameters.Add(Parameter("@CountryID", SqlDbType.Int, 0, _CountryID));
            cmd.Parameters.Add(Parameter("@Province", SqlDbType.NVarChar, 50, _Province));
            cmd.Parameters.Add(Parameter("@ProvinceID", SqlDbType.Int, 0, _ProvinceID));
            cmd.Parameters.Add(Parameter("@City", SqlDbType.NVarChar, 50, _City));
            cmd.Parameters.Add(Parameter("@CityID", SqlDbType.Int, 0, _CityID));
            cmd.Parameters.Add(Parameter("@Zip", SqlDbType.NVarChar, 20, _Zip));
            cmd.Parameters.Add(Parameter("@Address", SqlDbType.NVarChar, 500, _Address));
            cmd.Parameters.Add(Parameter("@Powers", SqlDbType.NVarChar, 50, _Powers));
            cmd.Parameters.Add(Parameter("@Point", SqlDbType.Decimal, 0, _Point));
            cmd.Parameters.Add(Parameter("@LevelID", SqlDbType.Int, 0, _LevelID));
            cmd.Parameters.Add(Parameter("@ParentID", SqlDbType.Int, 0, _ParentID));
            cmd.Parameters.Add(Parameter("@TypeID", SqlDbType.Int, 0, _TypeID));
            cmd.Parameters.Add(Parameter("@Remark", SqlDbType.NVarChar, 500, _Remark));
            cmd.Parameters.Add(Parameter("@IsLock", SqlDbType.Bit, 0, _IsLock));
            cmd.Parameters.Add(Parameter("@LastLogin", SqlDbType.DateTime, 0, _LastLogin));
            cmd.Parameters.Add(Parameter("@LastLoginIP", SqlDbType.NVarChar, 50, _LastLoginIP));
            cmd.Parameters.Add(Parameter("@LoginTimes", SqlDbType.Int, 0, _LoginTimes));
            cmd.Parameters.Add(Parameter("@ImagePath", SqlDbType.NVarChar, 200, _ImagePath));
            cmd.Parameters.Add(Parameter("@IsCheck", SqlDbType.Bit, 0, _IsCheck));
            cmd.Parameters.Add(Parameter("@CheckDate", SqlDbType.DateTime, 0, _CheckDate));
            cmd.Parameters.Add(Parameter("@CheckCode", SqlDbType.NVarChar, 50, _CheckCode));
            cmd.Parameters.Add(Parameter("@AboutMe", SqlDbType.NVarChar, 1000, _AboutMe));
            cmd.Parameters.Add(Parameter("@Clicks", SqlDbType.Int, 0, _Clicks));
            cmd.Parameters.Add(Parameter("@IsReceiveNews", SqlDbType.Bit, 0, _IsReceiveNews));
            cmd.Parameters.Add(Parameter("@IsPublic", SqlDbType.Bit, 0, _IsPublic));
            cmd.Parameters.Add(Parameter("@IsLockBlog", SqlDbType.Bit, 0, _IsLockBlog));
            cmd.Parameters.Add(Parameter("@Following", SqlDbType.NVarChar, -1, _Following));
            cmd.Parameters.Add(Parameter("@Followers", SqlDbType.NVarChar, -1, _Followers));
            cmd.Parameters.Add(Parameter("@Question", SqlDbType.NVarChar, 200, _Question));
            cmd.Parameters.Add(Parameter("@Answer", SqlDbType.NVarChar, 200, _Answer));
            cmd.Parameters.Add(Parameter("@Birthday", SqlDbType.DateTime, 0, _Birthday));
            cmd.Parameters.Add(Parameter("@CreateDate", SqlDbType.DateTime, 0, _CreateDate));
        }

        private static SqlParameter Parameter(string name, SqlDbType type, int size, object value)
        {
            // The size is passed as given; a size of 0 on Int, Bit, DateTime and Decimal
            // parameters has no effect.
            SqlParameter param = new SqlParameter(name, type, size);
            // The value is kept as an object, and a string given to an Int or DateTime parameter
            // is converted only when the command executes, so a bad value fails at that point.
            param.Value = value;
            return param;
        }

        private static void Execute(string sql, params SqlParameter[] parameters)
        {
            // Each call opens its own connection, and its one statement commits on its own; two
            // calls do not share a transaction.
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddRange(parameters);
                cmd.ExecuteNonQuery();
            }
        }

        //fill the fields from the first row the query returns; false when there is none
        private bool Load(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.Parameters.AddRange(parameters);
                // The reader is not closed separately; disposing the connection at the end of the
                // using block closes it.
                SqlDataReader dr = cmd.ExecuteReader();
                // With no row the method returns false and the fields keep their earlier values.
                if (!dr.Read())
                {
                    return false;
                }
                // Numbers use Convert.ToInt32 on the raw value, which throws InvalidCastException
                // for NULL; text columns go through ToString(), so NULL becomes "".
                _pk_Member = Convert.ToInt32(dr["pk_Member"]);
                _UserName = dr["UserName"].ToString();
                _UserPass = dr["UserPass"].ToString();
                _Token = dr["Token"].ToString();
                _NickName = dr["NickName"].ToString();
                _FirstName = dr["FirstName"].ToString();
                _LastName = dr["LastName"].ToString();
                _FullName = dr["FullName"].ToString();
                _Sex = Convert.ToInt32(dr["Sex"]);
                _Phone1 = dr["Phone1"].ToString();
                _Phone2 = dr["Phone2"].ToString();
                _Mobile = dr["Mobile"].ToString();
                _Fax = dr["Fax"].ToString();
                _Email = dr["Email"].ToString();
                _Country = dr["Country"].ToString();
                _CountryID = Convert.ToInt32(dr["CountryID"]);
                _Province = dr["Province"].ToString();
                _ProvinceID = Convert.ToInt32(dr["ProvinceID"]);
                _City = dr["City"].ToString();
                _CityID = Convert.ToInt32(dr["CityID"]);
                _Zip = dr["Zip"].ToString();
                _Address = dr["Address"].ToString();
                _Powers = dr["Powers"].ToString();
                // A NULL Point also throws here, because Convert.ToDecimal does not accept DBNull.
                _Point = Convert.ToDecimal(dr["Point"]);
                _LevelID = Convert.ToInt32(dr["LevelID"]);
                _ParentID = Convert.ToInt32(dr["ParentID"]);
                _TypeID = Convert.ToInt32(dr["TypeID"]);
                _Remark = dr["Remark"].ToString();
                // Bit columns are converted with Convert.ToBoolean, which throws for NULL.
                _IsLock = Convert.ToBoolean(dr["IsLock"]);
                _LastLogin = dr["LastLogin"].ToString();
                _LastLoginIP = dr["LastLoginIP"].ToString();
                _LoginTimes = Convert.ToInt32(dr["LoginTimes"]);
                _ImagePath = dr["ImagePath"].ToString();
                _IsCheck = Convert.ToBoolean(dr["IsCheck"]);
                _CheckDate = dr["CheckDate"].ToString();
                _CheckCode = dr["CheckCode"].ToString();
                _AboutMe = dr["AboutMe"].ToString();
                _Clicks = Convert.ToInt32(dr["Clicks"]);
                _IsReceiveNews = Convert.ToBoolean(dr["IsReceiveNews"]);
                _IsPublic = Convert.ToBoolean(dr["IsPublic"]);
                _IsLockBlog = Convert.ToBoolean(dr["IsLockBlog"]);
                _Following = dr["Following"].ToString();
                _Followers = dr["Followers"].ToString();
                _Question = dr["Question"].ToString();
                _Answer = dr["Answer"].ToString();
                _Birthday = dr["Birthday"].ToString();
                _CreateDate = dr["CreateDate"].ToString();
                // If a conversion throws partway through, the fields assigned before it keep their
                // new values and the rest keep their old ones, and the exception reaches the
                // caller instead of a false result.
                return true;
            }
        }
    }
}
