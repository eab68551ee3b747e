using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Web;
using System.Web.SessionState;

namespace SolneLia.Web.Member
{
    /// <summary>
    /// One Member_List row, a member of the public site, and the member's login state: the session
    /// keeps Member_UserID and Member_UserName, and the cookie Member_Token (the row's Token) logs the
    /// member in again when the session has ended. UserPass holds the lower-case MD5 hex of the password.
    /// </summary>
    public class List
    {
        //the columns this class reads and writes, each the name of a property
        private static readonly string[] Columns = { "UserName", "UserPass", "PayPass", "Token", "NickName", "FirstName", "LastName", "Sex",
            "Phone1", "Phone2", "Mobile", "Fax", "Email", "Country", "CountryID", "Province", "ProvinceID", "City", "CityID", "Zip", "Address",
            "Powers", "TypeID", "Remark", "IsLock", "LastLogin", "LastLoginIP", "LoginTimes", "ImagePath", "IsCheck", "CheckDate", "CheckCode",
            "AboutMe", "Clicks", "IsReceiveNews", "IsPublic", "IsLockBlog", "Following", "Followers", "Question", "Answer", "Birthday", "CreateDate" };
        private static readonly string[] DateColumns = { "LastLogin", "CheckDate", "Birthday", "CreateDate" };
        private const string TokenCookie = "Member_Token";

        public int pk_Member { get; set; }
        public string UserName { get; set; }
        public string UserPass { get; set; }
        public string PayPass { get; set; }
        public string Token { get; set; }
        public string NickName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int Sex { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Mobile { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Country { get; set; }
        public int CountryID { get; set; }
        public string Province { get; set; }
        public int ProvinceID { get; set; }
        public string City { get; set; }
        public int CityID { get; set; }
        public string Zip { get; set; }
        public string Address { get; set; }
        public string Powers { get; set; }
        public int TypeID { get; set; }
        public string Remark { get; set; }
        public bool IsLock { get; set; }
        public string LastLogin { get; set; }
        public string LastLoginIP { get; set; }
        public int LoginTimes { get; set; }
        public string ImagePath { get; set; }
        public bool IsCheck { get; set; }
        public string CheckDate { get; set; }
        public string CheckCode { get; set; }
        public string AboutMe { get; set; }
        public int Clicks { get; set; }
        public bool IsReceiveNews { get; set; }
        public bool IsPublic { get; set; }
        public bool IsLockBlog { get; set; }
        public string Following { get; set; }
        public string Followers { get; set; }
        public string Question { get; set; }
        public string Answer { get; set; }
        public string Birthday { get; set; }
        public string CreateDate { get; set; }

        private static HttpSessionState Session
        {
            get { return HttpContext.Current.Session; }
        }

        #region 会话

        //logs the member of the token cookie in again when the session has none
        public static void WriteSession()
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[TokenCookie];
            if (Session["Member_UserID"] == null && cookie != null && cookie.Value != "")
            {
                List list = new List();
                if (list.Load("select * from Member_List where Token=@Key", cookie.Value) && !list.IsLock)
                {
                    list.SetLoginSession();
                }
            }
        }

        //ends the session of a member that has been locked or deleted meanwhile
        public static void IsLogin()
        {
            if (Session["Member_UserID"] != null)
            {
                List list = new List();
                if (!list.Load("select * from Member_List where pk_Member=@Key", Session["Member_UserID"]) || list.IsLock)
                {
                    SetLogout();
                    RemoveSession();
                }
            }
        }

        //pages for members only: without a member the visitor is sent to the login page, which comes back here
        public static void ChkLogin()
        {
            WriteSession();
            if (Session["Member_UserID"] == null)
            {
                HttpContext context = HttpContext.Current;
                context.Response.Redirect(Site.Cache.GetUrlExtension("Login", SolneLia.Api.UI.Language.GetLanguage()) + "?url=" + HttpUtility.UrlEncode(context.Request.RawUrl), true);
            }
        }

        //keeps the token that UpdateMember_Token made in the cookie
        public static void SetLogin()
        {
            HttpCookie cookie = new HttpCookie(TokenCookie, (string)Session["Member_Token"]);
            cookie.HttpOnly = true;
            cookie.Expires = DateTime.Now.AddDays(30);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        //the token cookie is dropped and the member's token no longer logs in
        public static void SetLogout()
        {
            if (Session["Member_UserID"] != null)
            {
                SqlCommand cmd = new SqlCommand("update Member_List set Token='' where pk_Member=@pk_Member");
                cmd.Parameters.AddWithValue("@pk_Member", Convert.ToInt32(Session["Member_UserID"]));
                SqlHelper.ExecuteNonQuery(cmd);
            }
            HttpCookie cookie = new HttpCookie(TokenCookie, "");
            cookie.Expires = DateTime.Now.AddDays(-1);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        public static void RemoveSession()
        {
            Session.Remove("Member_UserID");
            Session.Remove("Member_UserName");
            Session.Remove("Member_Token");
        }

        public void SetLoginSession()
        {
            Session["Member_UserID"] = pk_Member;
            Session["Member_UserName"] = UserName;
            Session["Member_Token"] = Token;
        }

        #endregion

        #region 数据

        public void GetData(int id)
        {
            Load("select * from Member_List where pk_Member=@Key", id);
        }

        //true and the row loaded when the user name and password hash match
        public bool IsUser(string userName, string passwordMd5)
        {
            SqlCommand cmd = new SqlCommand("select * from Member_List where UserName=@UserName and UserPass=@UserPass");
            cmd.Parameters.AddWithValue("@UserName", userName);
            cmd.Parameters.AddWithValue("@UserPass", passwordMd5);
            return Load(cmd);
        }

        //the login time, LastLoginIP as set and one more login
        public void UpdateLastLogin(int id)
        {
            SqlCommand cmd = new SqlCommand("update Member_List set LastLogin=getdate(),LastLoginIP=@LastLoginIP,LoginTimes=LoginTimes+1 where pk_Member=@pk_Member");
            cmd.Parameters.AddWithValue("@LastLoginIP", LastLoginIP);
            cmd.Parameters.AddWithValue("@pk_Member", id);
            SqlHelper.ExecuteNonQuery(cmd);
        }

        //a new token for the member's cookie
        public void UpdateMember_Token(int id)
        {
            Token = Guid.NewGuid().ToString("N");
            Session["Member_Token"] = Token;
            SqlCommand cmd = new SqlCommand("update Member_List set Token=@Token where pk_Member=@pk_Member");
            cmd.Parameters.AddWithValue("@Token", Token);
            cmd.Parameters.AddWithValue("@pk_Member", id);
            SqlHelper.ExecuteNonQuery(cmd);
        }

        //true when the user name is taken
        public bool ChkUserName(string userName)
        {
            return Count("UserName=@Value", userName, 0) > 0;
        }

        //true when another member has the e-mail address
        public bool ChkUserEmail(string email)
        {
            return ChkUserEmail(email, 0);
        }

        public bool ChkUserEmail(string email, int excludeMemberId)
        {
            return Count("Email=@Value", email, excludeMemberId) > 0;
        }

        //insert row; returns the new key
        public int InsertData()
        {
            return SqlHelper.Insert("Member_List", this, Columns, DateColumns);
        }

        public void UpdateData(int id)
        {
            SqlCommand cmd = SqlHelper.Command("update Member_List set " + string.Join(",", Array.ConvertAll(Columns, c => c + "=@" + c)) + " where pk_Member=@pk_Member", this, Columns, DateColumns);
            cmd.Parameters.AddWithValue("@pk_Member", id);
            SqlHelper.ExecuteNonQuery(cmd);
        }

        private int Count(string where, string value, int excludeMemberId)
        {
            SqlCommand cmd = new SqlCommand("select count(*) from Member_List where " + where + " and pk_Member<>@pk_Member");
            cmd.Parameters.AddWithValue("@Value", value);
            cmd.Parameters.AddWithValue("@pk_Member", excludeMemberId);
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                cmd.Connection = conn;
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        private bool Load(string sql, object key)
        {
            SqlCommand cmd = new SqlCommand(sql);
            cmd.Parameters.AddWithValue("@Key", key);
            return Load(cmd);
        }

        //fills the properties from the first row; false, and nothing changed, when there is none
        private bool Load(SqlCommand cmd)
        {
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                cmd.Connection = conn;
                new SqlDataAdapter(cmd).Fill(dt);
            }
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            DataRow row = dt.Rows[0];
            pk_Member = Convert.ToInt32(row["pk_Member"]);
            foreach (string column in Columns)
            {
                PropertyInfo property = GetType().GetProperty(column);
                property.SetValue(this, property.PropertyType == typeof(string) ? row[column].ToString() : Convert.ChangeType(row[column], property.PropertyType));
            }
            return true;
        }

        #endregion
    }
}
