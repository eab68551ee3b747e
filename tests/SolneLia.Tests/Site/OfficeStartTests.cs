/*
 * Checks staff login, the dashboard and file download of the running office site through
 * SiteClient, creating rows and files with GUID names and removing them at the end.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using NUnit.Framework;

namespace SolneLia.Tests.Site
{
    /// <summary>
    /// Staff login, the dashboard, the memo and file download of the running office site.
    /// </summary>
    public class OfficeStartTests
    {
        [Test]
        public void WrongPasswordIsRefused()
        {
            SiteClient client = new SiteClient(SiteClient.Office);
            client.Get("Login.aspx");
            StringAssert.Contains("用户名或密码不正确", client.Post("btnLogin", "登录", "txtUserName", "admin", "txtPassword", "wrong"));
            // Without a session the dashboard request redirects to the login page.
            client.Get("Dashboard/Default.aspx");
            StringAssert.EndsWith("/Login.aspx", client.Url);
        }

        [Test]
        public void DashboardCountsCustomersAndShowsSavedMemo()
        {
            string memo = "memo " + Guid.NewGuid();
            SolneLia.Office.Sql.SqlQuery("insert into Customer_List (FullName, fk_User) values ('" + memo + "', 1)");
            // The count is taken after the insert, so the dashboard heading must include the new
            // customer.
            int customers = SolneLia.Office.Sql.GetResultCount("Customer_List", "1=1");
            SiteClient client = SiteClient.StaffLogin();
            StringAssert.Contains("<div id=\"ctl00_cphMain_DocumentDiv\"><h3>" + customers + "</h3>", client.Html);

            client.PostBack("ctl00$cphMain$lnbSaveMemo", "", "ctl00$cphMain$txtMemoContent", memo);
            // The rows are deleted before the memo check so that a failed assertion leaves no data
            // behind; the page HTML is already captured.
            SolneLia.Office.Sql.SqlQuery("delete from Customer_List where FullName='" + memo + "' delete from Memo_List where Description='" + memo + "'");
            StringAssert.Contains(memo, client.Html);
        }

        [Test]
        public void StoredFileComesBackInBothEncodings()
        {
            string path = "Test/" + Guid.NewGuid() + ".txt";
            // Five levels above the test output folder is expected to be the Office site, whose
            // Files folder Files.aspx serves.
            string full = Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../../Office/Files", path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllText(full, "stored file");
            SiteClient client = SiteClient.StaffLogin();
            // The same path must work both encrypted and as URL-encoded Base64 of its UTF-8 bytes.
            Assert.AreEqual("stored file", client.Get("Files.aspx?file=" + SolneLia.Api.Text.Security.EncryptString(path)));
            Assert.AreEqual("stored file", client.Get("Files.aspx?file=" + HttpUtility.UrlEncode(Convert.ToBase64String(Encoding.UTF8.GetBytes(path)))));
            File.Delete(full);
        }
    }
}
