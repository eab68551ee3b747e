/*
 * Drives the office site's service ticket and FAQ pages as a logged-in staff user, then checks the
 * rows those pages leave. Every test row has a title starting "stest", and the teardown removes
 * those titles from Service_List and Service_FAQ after each test. The helpers read single database
 * values and numeric report labels.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using NUnit.Framework;
using SolneLia.Api.Text;
using Db = SolneLia.Office.Sql;

namespace SolneLia.Tests.Site
{
    /// <summary>
    /// Service pages of the running office site: tickets, FAQ and the yearly report.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// Naming prefix of controls inside the master page's main content area.
        /// </summary>
        const string P = "ctl00$cphMain$";

        static string Value(string sql)
        {
            // Returns the first cell as a string; this throws if the query returns no rows.
            return Db.SqlQueryDS(sql).Tables[0].Rows[0][0].ToString();
        }

        static int Label(SiteClient client, string id)
        {
            // Reads the digits inside the span with the given id. If the span is missing,
            // Groups[1] is empty and int.Parse throws.
            return int.Parse(Regex.Match(client.Html, "id=\"ctl00_cphMain_" + id + "\">(\\d+)<").Groups[1].Value);
        }

        static void AddTicket(string number, int user, int type, int status)
        {
            // Number and Title both take number, so callers pass "stest..." values that the
            // teardown's Title filter covers.
            Db.SqlQuery("insert into Service_List (fk_User, CreateUser, Number, Title, TypeID, StatusID) values (" + user + ", " + user + ", '" + number + "', '" + number + "', " + type + ", " + status + ")");
        }

        [TearDown]
        public void RemoveTestRows()
        {
            Db.SqlQuery("delete from Service_List where Title like 'stest%'");
            Db.SqlQuery("delete from Service_FAQ where Title like 'stest%'");
        }

        [Test]
        public void EditSavesTicketWithAttachmentAndListDeletesIt()
        {
            string title = "stest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Service/Edit.aspx");
            // Posts a multipart form that carries the file together with the save button and
            // fields.
            client.Upload(P + "fuAttachment", "a.txt", Encoding.UTF8.GetBytes("attached"),
                P + "btnSave", "保存", P + "txtTitle", title, P + "ddlType", "1", P + "ddlServiceType", "上门");
            StringAssert.EndsWith("/Service/List.aspx?active=", client.Url);
            // Singleline lets .*? cross line breaks, and the lazy match takes the first Files.aspx
            // link after the title.
            string file = Regex.Match(client.Html, title + ".*?href=\"../(Files.aspx\\?file=[^\"]+)\"", RegexOptions.Singleline).Groups[1].Value;
            Assert.AreEqual("attached", client.Get(file));

            string id = Value("select pk_Service from Service_List where Title='" + title + "'");
            // Here the encrypted id goes into the query string without URL-encoding.
            client.Get("Service/Edit.aspx?id=" + Security.EncryptString(id));
            StringAssert.Contains("<option selected=\"selected\" value=\"上门\">", client.Html);
            client.Post(P + "btnSave", "保存", P + "txtTitle", title + "b", P + "ddlStatus", "2");
            Assert.AreEqual("2", Value("select StatusID from Service_List where pk_Service=" + id));

            client.PostBack(P + "lnbSearch", "", P + "txtKeyword", title + "b");
            client.PostBack(P + "GridView1$ctl02$gvDelete", "");
            Assert.AreEqual(0, Db.GetResultCount("Service_List", "pk_Service=" + id));
        }

        [Test]
        public void ListSearchesSortsAndPages()
        {
            string tag = "stest" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Adds 21 tickets, tag10 to tag30. The two-digit suffixes keep title order equal to
            // numeric order.
            for (int i = 10; i < 31; i++)
            {
                AddTicket(tag + i, 1, 0, 0);
            }
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Service/List.aspx");
            client.PostBack(P + "lnbSearch", "", P + "txtKeyword", tag);
            // Each grid row has one delete link, so counting them counts rows: 20 on page 1 and 1
            // on page 2.
            Assert.AreEqual(20, Regex.Matches(client.Html, "\\$gvDelete").Count);
            client.PostBack(P + "ListPager", "2");
            Assert.AreEqual(1, Regex.Matches(client.Html, "\\$gvDelete").Count);
            StringAssert.Contains(tag + "30", client.Html);
            client.PostBack(P + "GridView1", "Sort$Title");
            // The second sort by title reverses the order, so the page that held tag30 is expected
            // to show tag10.
            client.PostBack(P + "GridView1", "Sort$Title");
            StringAssert.Contains(tag + "10", client.Html);
        }

        [Test]
        public void EditingAnotherStaffsTicketRedirectsToInfo()
        {
            // Ticket owned by user 2, not the logged-in staff user.
            AddTicket("stestother", 2, 0, 0);
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Service/Edit.aspx?id=" + Security.EncryptString(Value("select pk_Service from Service_List where Number='stestother'")));
            StringAssert.EndsWith("/Commons/Info.aspx?type=1", client.Url);
        }

        [Test]
        public void FaqEditSavesAndListDeletes()
        {
            string title = "stest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Service/FAQEdit.aspx");
            client.Post(P + "btnSave", "保存", P + "txtTitle", title, P + "txtContent$KindEditor", "Hold the button");
            StringAssert.EndsWith("/Service/FAQ.aspx?active=", client.Url);
            string id = Value("select pk_FAQ from Service_FAQ where Title='" + title + "'");
            client.Get("Service/FAQEdit.aspx?id=" + Security.EncryptString(id));
            StringAssert.Contains("Hold the button</textarea>", client.Html);
            // Only the tags are posted; the search below shows they were saved.
            client.Post(P + "btnSave", "保存", P + "txtTags", "reboot");
            client.PostBack(P + "lnbSearch", "", P + "txtKeyword", title);
            StringAssert.Contains("reboot", client.Html);
            client.PostBack(P + "GridView1$ctl02$gvDelete", "");
            Assert.AreEqual(0, Db.GetResultCount("Service_FAQ", "pk_FAQ=" + id));
        }

        [Test]
        public void ReportCountsThisYearsTicketsOfTheChosenType()
        {
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Service/Report.aspx?type=0");
            // Baselines are read first, so tickets already in the table do not affect the check.
            int total = Label(client, "Label1"), doing = Label(client, "Label3");
            AddTicket("stestreport", 1, 0, 1);
            // Both tickets have status 1, but only the first is type 0; with type=0 each label is
            // expected to grow by exactly one.
            AddTicket("stestreport", 1, 1, 1);
            client.Get("Service/Report.aspx?type=0");
            Assert.AreEqual(total + 1, Label(client, "Label1"));
            Assert.AreEqual(doing + 1, Label(client, "Label3"));
        }
    }
}
