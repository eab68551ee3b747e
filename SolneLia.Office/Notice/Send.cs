/*
 * Creates notices and the receiver rows that deliver them. NotifyUser inserts one Notice_List row
 * and, when the insert returns a positive key, one Notice_Receiver row for the given user.
 * NotifyUsers inserts one notice and then one receiver row for each row of User_List. Both take
 * the session user id when an HTTP context and that session value exist, set the unused text
 * columns to empty strings, and make the notice run from now until one hour later. The key from
 * List.InsertData links the two tables, and 0 means nothing further is written.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Notice
{
    /// <summary>
    /// Has only static methods and keeps no state between calls.
    /// </summary>
    public class Send
    {
        /// <summary>
        /// Notify to a specific user
        /// </summary>
        /// <param name="userId">User ID to receive notification</param>
        /// <param name="departmentId">Department ID of receiver</param>
        /// <param name="typeId">Notification type</param>
        /// <param name="statusId">Notification status</param>
        /// <param name="title">Notification title</param>
        /// <param name="description">Notification description</param>
        /// <param name="url">URL to redirect when clicked</param>
        /// <param name="isTop">Pin to top?</param>
        public static void NotifyUser(int userId, int departmentId, int typeId, int statusId, string title, string description, string url, bool isTop)
        {
            List cls = new List();

            cls.fk_User = userId;
            cls.fk_Department = departmentId;
            cls.TypeID = typeId;
            cls.StatusID = statusId;
            cls.Title = title;
            cls.Description = description;
            // The unused text columns get empty strings so that every parameter bound by
            // InsertData has a value.
            cls.Note = string.Empty;
            cls.ImagePath = string.Empty;
            cls.FilePath = string.Empty;
            cls.UserList = string.Empty;
            cls.DepartmentList = string.Empty;
            cls.RoleList = string.Empty;
            cls.Url = url;
            // The dates are built as current-culture text and converted back when bound to
            // DateTime parameters. A notice sent at 09:00 gets an EndDate of 10:00 the same day.
            cls.StartDate = DateTime.Now.ToString();
            cls.EndDate = DateTime.Now.AddHours(1).ToString();
            cls.IsTop = isTop;
            cls.fk_Company = 0;
            
            // Outside a web request or without a logged-in session, the creator is 0. A session
            // value that is not an integer string makes int.Parse throw before anything is saved.
            if (HttpContext.Current != null && HttpContext.Current.Session["UserID"] != null)
            {
                cls.CreateUser = int.Parse(HttpContext.Current.Session["UserID"].ToString());
            }
            else
            {
                cls.CreateUser = 0;
            }
            
            cls.CreateDate = DateTime.Now.ToString();
            cls.ModifyUser = 0;
            cls.ModifyDate = DateTime.Now.ToString();

            // Returns 0 when the insert fails, because List.InsertData catches every exception.
            int newId = cls.InsertData();

            // Receivers are written only for a notice that exists, so a failed insert leaves both
            // tables untouched.
            if (newId > 0)
            {
                Receiver receiver = new Receiver();
                receiver.fk_Notice = newId;
                receiver.fk_User = cls.fk_User;
                receiver.fk_Department = cls.fk_Department;
                receiver.IsRead = false;
                // ReadDate gets the current time so its DateTime parameter has a value, and IsRead
                // false marks the row as unread.
                receiver.ReadDate = DateTime.Now.ToString();
                // The returned key is not used, and a 0 from a failed insert passes silently.
                receiver.InsertData();
            }
        }

        /// <summary>
        /// Notify to all users
        /// </summary>
        /// <param name="typeId">Notification type</param>
        /// <param name="statusId">Notification status</param>
        /// <param name="title">Notification title</param>
        /// <param name="description">Notification description</param>
        /// <param name="url">URL to redirect when clicked</param>
        /// <param name="isTop">Pin to top?</param>
        public static void NotifyUsers(int typeId, int statusId, string title, string description, string url, bool isTop)
        {
            List cls = new List();

            // Here the sender from the session becomes fk_User, whereas NotifyUser stores the
            // recipient in that field.
            if (HttpContext.Current != null && HttpContext.Current.Session["UserID"] != null)
            {
                cls.fk_User = int.Parse(HttpContext.Current.Session["UserID"].ToString());
            }
            else
            {
                cls.fk_User = 0;
            }
            
            // The department is read from the session in the same way, and falls back to 0 when no
            // context or value exists.
            if (HttpContext.Current != null && HttpContext.Current.Session["DepartmentID"] != null)
            {
                cls.fk_Department = int.Parse(HttpContext.Current.Session["DepartmentID"].ToString());
            }
            else
            {
                cls.fk_Department = 0;
            }

            cls.TypeID = typeId;
            cls.StatusID = statusId;
            cls.Title = title;
            cls.Description = description;
            cls.Note = string.Empty;
            cls.ImagePath = string.Empty;
            cls.FilePath = string.Empty;
            cls.UserList = string.Empty;
            cls.DepartmentList = string.Empty;
            cls.RoleList = string.Empty;
            cls.Url = url;
            cls.StartDate = DateTime.Now.ToString();
            cls.EndDate = DateTime.Now.AddHours(1).ToString();
            cls.IsTop = isTop;
            cls.fk_Company = 0;
            
            // The creator is the same id as fk_User, so it is 0 when there is no session.
            cls.CreateUser = cls.fk_User;
            cls.CreateDate = DateTime.Now.ToString();
            cls.ModifyUser = 0;
            cls.ModifyDate = DateTime.Now.ToString();

            int newId = cls.InsertData();

            if (newId > 0)
            {
                // Reads every row of User_List with no filter, so every listed user gets a
                // receiver row.
                DataTable dt = SolneLia.Office.Sql.SqlQueryDS(
                    "select pk_User,fk_Department from User_List").Tables[0];

                if (dt.Rows.Count > 0)
                {
                    // One Receiver object is reused across the loop. Each pass sets all five
                    // fields that InsertData sends, so no value carries over from the previous
                    // user.
                    Receiver receiver = new Receiver();

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        receiver.fk_Notice = newId;
                        // A NULL pk_User or fk_Department becomes an empty string, and int.Parse
                        // throws on it. That stops the loop, and rows already inserted remain.
                        receiver.fk_User = int.Parse(dt.Rows[i]["pk_User"].ToString());
                        receiver.fk_Department = int.Parse(dt.Rows[i]["fk_Department"].ToString());
                        receiver.IsRead = false;
                        receiver.ReadDate = DateTime.Now.ToString();
                        // Each insert opens and closes its own connection, so 50 users mean 50
                        // separate inserts, and a 0 result for any one of them is ignored.
                        receiver.InsertData();
                    }
                }
            }
        }
    }
}
