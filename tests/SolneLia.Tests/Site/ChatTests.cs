/*
 * Drives the live office site over HTTP through SiteClient sessions. One client plays a shop
 * member, and the others play the staff account that the fixture creates. Both accounts share a
 * random key as their user name, with the password "chat123". All tests share this fixture's
 * state, so tests that change it, such as the password or the history rows, put it back
 * themselves. The teardown then deletes the chat, online, document and account rows, and the file
 * folders named after the staff id.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using NUnit.Framework;
using SolneLia.Api.Text;

namespace SolneLia.Tests.Site
{
    using Sql = SolneLia.Office.Sql;

    /// <summary>
    /// The staff chat (~/Chat/) of the running office site, used by a staff account and a member that
    /// the fixture inserts and removes again, and the notice pages of the free edition.
    /// </summary>
    public class ChatTests
    {
        /// <summary>
        /// 'c' followed by an eight-digit random number. It serves as the user name and the phone
        /// number, and it is appended to the display names.
        /// </summary>
        private string key;
        private int userId;
        private int memberId;

        /// <summary>
        /// Returns the first column of the first row, which the callers use for a single key
        /// lookup.
        /// </summary>
        private static int Id(string sql) { return Convert.ToInt32(Sql.SqlQueryDS(sql).Tables[0].Rows[0][0]); }
        /// <summary>
        /// Lowercase hex MD5 of the text, the form the fixture writes into both password columns.
        /// </summary>
        private static string Md5(string text) { return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(text, "MD5").ToLower(); }
        /// <summary>
        /// The chat page takes the member id encrypted with Security.EncryptString, not as a plain
        /// number.
        /// </summary>
        private string Chat { get { return "Chat/Chat.aspx?id=" + Security.EncryptString(memberId.ToString()); } }

        [OneTimeSetUp]
        public void AddStaffAndMember()
        {
            key = "c" + new Random().Next(10000000, 99999999);
            // The staff account goes into department 1 with role 1 and the default skin.
            Sql.SqlQuery("insert into User_List (UserName, Password, FullName, fk_Department, fk_Role, Skin) values ('" + key + "', '" + Md5("chat123") + "', N'客服" + key + "', 1, 1, 'default')");
            userId = Id("select pk_User from User_List where UserName='" + key + "'");
            Sql.SqlQuery("insert into Member_List (UserName, UserPass, FullName, Phone1) values ('" + key + "', '" + Md5("chat123") + "', N'会员" + key + "', '" + key + "')");
            memberId = Id("select pk_Member from Member_List where UserName='" + key + "'");
        }

        [OneTimeTearDown]
        public void RemoveThem()
        {
            // Dependent rows (chat, online status, documents) are deleted before the member and
            // user rows they refer to.
            Sql.SqlQuery("delete from Member_Chat where fk_Member=" + memberId);
            Sql.SqlQuery("delete from Member_Online where fk_Member=" + memberId);
            Sql.SqlQuery("delete from Member_List where pk_Member=" + memberId);
            Sql.SqlQuery("delete from Document_List where fk_User=" + userId);
            Sql.SqlQuery("delete from User_List where pk_User=" + userId);
            foreach (string folder in new[] { "Document/", "User/" })
            {
                // Goes five levels up from the test output folder to the site's Office/Files
                // folder, where uploads are stored per user id.
                string path = Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../../Office/Files", folder + userId);
                if (Directory.Exists(path)) Directory.Delete(path, true);
            }
        }

        private SiteClient StaffLogin(string password = "chat123")
        {
            SiteClient client = new SiteClient(SiteClient.Office);
            client.Get("Chat/Login.aspx");
            // Post takes the button name and value followed by field name and value pairs.
            client.Post("btnLogin", "登录", "txtUserName", key, "txtPassword", password);
            return client;
        }

        [Test]
        public void MemberAndStaffAnswerEachOther()
        {
            // The member signs in to the shop area under the office site and sends the question
            // from its chat page.
            SiteClient member = new SiteClient(SiteClient.Office + "Shop/");
            member.Get("Login.aspx");
            member.Post("btnLogin", "登录", "txtUserName", key, "txtPassword", "chat123");
            member.Get("Chat.aspx");
            member.Post("btnSend", "发送", "txtContent", "请问几点营业");

            SiteClient staff = StaffLogin();
            // Opening the conversation shows the member's message and name to the staff.
            StringAssert.Contains("请问几点营业", staff.Get(Chat));
            StringAssert.Contains("会员" + key, staff.Html);
            // Opening the conversation marks the member's messages as seen, so none are left with
            // StatusID 0.
            Assert.AreEqual(0, Sql.GetResultCount("Member_Chat", "fk_Member=" + memberId + " and StatusID=0"), "seen by the staff");
            StringAssert.Contains("九点开门", staff.Post("btnSend", "发送", "txtContent", "九点开门"));
            // The reply is stored against the same member, with ReplyUser set to the staff id.
            Assert.AreEqual(1, Sql.GetResultCount("Member_Chat", "fk_Member=" + memberId + " and ReplyUser=" + userId));
            StringAssert.Contains("九点开门", member.Get("Chat.aspx"));
        }

        [Test]
        public void HistorySearchesAndPages()
        {
            // Inserts 25 history messages directly into the table, numbered 1 to 25.
            for (int i = 1; i <= 25; i++)
            {
                Sql.SqlQuery("insert into Member_Chat (fk_Member, ReceiveUser, Contents) values (" + memberId + ", 1, N'旧消息" + i + "号')");
            }
            SiteClient staff = StaffLogin();
            staff.Get(Chat);
            // Follows the history link that the chat page renders, which carries its own encrypted
            // id.
            staff.Get("Chat/" + Regex.Match(staff.Html, "href=\"(History.aspx\\?id=[^\"]+)\"").Groups[1].Value);
            StringAssert.Contains("旧消息1号", staff.Html);
            // The first page does not reach message 25, and the pager postback to page 2 shows it.
            StringAssert.DoesNotContain("旧消息25号", staff.Html);
            StringAssert.Contains("旧消息25号", staff.PostBack("ListPager", "2"));
            // The keyword matches message 7 but not message 17, because in message 17 a '1' sits
            // between the words and the 7.
            staff.PostBack("lnbSearch", "", "txtKeyword", "消息7号");
            StringAssert.Contains("旧消息7号", staff.Html);
            StringAssert.DoesNotContain("旧消息17号", staff.Html);
            // The history rows are removed here rather than in the teardown.
            Sql.SqlQuery("delete from Member_Chat where fk_Member=" + memberId + " and Contents like N'旧消息%'");
        }

        /// <summary>
        /// An image extension is expected to produce an image link; other files produce a file
        /// link.
        /// </summary>
        [TestCase("a.png", "Files.aspx?image=")]
        [TestCase("a.txt", "Files.aspx?file=")]
        public void UploadGoesIntoTheConversation(string name, string link)
        {
            SiteClient staff = StaffLogin();
            staff.Get("Chat/Upload.aspx");
            // After the upload, the page lists the file name inside a span.
            StringAssert.Contains(">" + name + "</span>", staff.Upload("fuAttachment", name, Encoding.UTF8.GetBytes("chat " + name), "btnUploadFile", "上传"));
            // Sending the upload writes a sendMsg('...') script call; Regex.Unescape turns the
            // escaped URL in it back into plain text.
            string url = Regex.Unescape(Regex.Match(staff.Post("btnSend", "发送"), "sendMsg\\('(.*)'\\)").Groups[1].Value);
            StringAssert.Contains(link, url);
            // Takes the encoded file name that follows the link prefix, up to a quote or an '&'.
            string file = Regex.Match(url, Regex.Escape(link) + "([^\"&]+)").Groups[1].Value;
            staff.Get(Chat);
            // A URL posted into the conversation is rendered relative to the chat folder, with a
            // "../../" prefix.
            StringAssert.Contains("../../" + link + file, staff.PostBack("lnbSend", "", "txtFile", url));
            // Downloading through the same link returns exactly the uploaded bytes.
            Assert.AreEqual("chat " + name, staff.Get(link + file));
        }

        [Test]
        public void PhotoIsStoredAndShown()
        {
            SiteClient staff = StaffLogin();
            staff.Get("Chat/Photo.aspx");
            // The photo page reports success, and its HTML then contains the image link that the
            // next line downloads.
            StringAssert.Contains("头像上传成功", staff.Upload("upLoad", "me.png", Encoding.UTF8.GetBytes("photo"), "btnSave", "保存"));
            string image = Regex.Match(staff.Html, "Files.aspx\\?image=([^\"&]+)").Groups[1].Value;
            Assert.AreEqual("photo", staff.Get("Files.aspx?image=" + image));
        }

        [Test]
        public void PasswordNeedsTheOldOne()
        {
            SiteClient staff = StaffLogin();
            staff.Get("Chat/Password.aspx");
            // A wrong current password is rejected; the correct one with two matching new
            // passwords is accepted.
            StringAssert.Contains("原始密码不正确", staff.Post("btnSave", "保存", "txtPassword", "wrong1", "txtPassword1", "newpass1", "txtPassword2", "newpass1"));
            StringAssert.Contains("密码修改成功", staff.Post("btnSave", "保存", "txtPassword", "chat123", "txtPassword1", "newpass1", "txtPassword2", "newpass1"));
            // Signing in with the new password lands on the dashboard.
            StringAssert.Contains("Dashboard", StaffLogin("newpass1").Url);
            // Restores the original hash so the other tests that call StaffLogin with "chat123"
            // still sign in.
            Sql.SqlQuery("update User_List set Password='" + Md5("chat123") + "' where pk_User=" + userId);
        }

        [Test]
        public void LogoutSetsOfflineAndGoesToChatLogin()
        {
            SiteClient staff = StaffLogin();
            staff.Get("Chat/Logout.aspx");
            // Logout sends the client to the chat login page.
            StringAssert.EndsWith("Chat/Login.aspx", staff.Url);
            // Logging out writes the offline status text into the user's Status column.
            StringAssert.Contains("离线", Sql.SqlQueryDS("select Status from User_List where pk_User=" + userId).Tables[0].Rows[0][0].ToString());
            staff.Get(Chat);
            // Without a session, the chat page redirects to the login page.
            StringAssert.Contains("Login.aspx", staff.Url);
        }

        [TestCase("Chat/Default.aspx")]
        [TestCase("Mail/SendList.aspx")]
        [TestCase("Mail/Template.aspx")]
        public void NoticePagePrintsTheNotice(string page)
        {
            // These pages are fetched without signing in, and each response starts with the
            // free-edition notice.
            StringAssert.StartsWith("免费版不提供该功能", new SiteClient(SiteClient.Office).Get(page));
        }
    }
}
