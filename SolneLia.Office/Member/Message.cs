/*
 * Records a message in Member_Message from one member to another in a single insert, opening and
 * closing its own connection on each call. Sender and receiver are each stored by id and by name
 * exactly as given, with no lookup, and the creation time comes from the server clock.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SolneLia.Office.Member
{
    /// <summary>
    /// The members' inbox (Member_Message). A message starts unread and not deleted.
    /// </summary>
    public static class Message
    {
        public static void Send(string title, string contents, int sendUserId, string sendUserName, int receiveUserId, string receiveUserName)
        {
            using (SqlConnection conn = new SqlConnection(Connection.ConnString()))
            {
                conn.Open();
                // IsRead and IsDeleted are written as literal 0 in the SQL text rather than as
                // parameters, so a caller cannot send a message that is already read or deleted.
                SqlCommand cmd = new SqlCommand("insert into Member_Message(Title,Contents,SendUserID,SendUserName,ReceiveUserID,ReceiveUserName,IsRead,IsDeleted,CreateDate) values (@Title,@Contents,@SendUserID,@SendUserName,@ReceiveUserID,@ReceiveUserName,0,0,@CreateDate)", conn);
                cmd.Parameters.Add(new SqlParameter("@Title", SqlDbType.NVarChar, 100));
                cmd.Parameters["@Title"].Value = title;
                // A size of -1 declares nvarchar(max), so the body has no declared length limit,
                // unlike the 100-character title.
                cmd.Parameters.Add(new SqlParameter("@Contents", SqlDbType.NVarChar, -1));
                cmd.Parameters["@Contents"].Value = contents;
                cmd.Parameters.Add(new SqlParameter("@SendUserID", SqlDbType.Int));
                cmd.Parameters["@SendUserID"].Value = sendUserId;
                cmd.Parameters.Add(new SqlParameter("@SendUserName", SqlDbType.NVarChar, 50));
                cmd.Parameters["@SendUserName"].Value = sendUserName;
                cmd.Parameters.Add(new SqlParameter("@ReceiveUserID", SqlDbType.Int));
                cmd.Parameters["@ReceiveUserID"].Value = receiveUserId;
                cmd.Parameters.Add(new SqlParameter("@ReceiveUserName", SqlDbType.NVarChar, 50));
                cmd.Parameters["@ReceiveUserName"].Value = receiveUserName;
                cmd.Parameters.Add(new SqlParameter("@CreateDate", SqlDbType.DateTime));
                cmd.Parameters["@CreateDate"].Value = DateTime.Now;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
