/*
 * Exercises process approvals on the running office site through SiteClient, checking both pages
 * and the Process_List and notice tables. Insert makes a process for a given owner without the UI,
 * and tests open it with its key encrypted into the URL. In the main flow the order matters:
 * creating a process with a receiver sends a notice, the receiver's check then approves it, and
 * only after that does the creator's view lock.
 */
using System;
using System.Text.RegularExpressions;
using NUnit.Framework;
using SolneLia.Api.Text;

namespace SolneLia.Tests.Site
{
    /// <summary>
    /// Process approvals of the running office site: creation, the receiver pick-list, approval and
    /// rejection, the list, and the creator-only edit.
    /// </summary>
    public class ProcessTests
    {
        /// <summary>
        /// Sets both owner columns to the given user and returns the key of the first row with that
        /// title, so titles must be unique.
        /// </summary>
        private static string Insert(string title, int user)
        {
            SolneLia.Office.Sql.SqlQuery("insert into Process_List (fk_User, CreateUser, Title, Description) values (" + user + ", " + user + ", N'" + title + "', N'')");
            return SolneLia.Office.Sql.SqlQueryDS("select pk_Process from Process_List where Title=N'" + title + "'").Tables[0].Rows[0][0].ToString();
        }

        [Test]
        public void ProcessGoesFromCreationToApprovalByItsReceiver()
        {
            string title = "process " + Guid.NewGuid();
            // The notice count and the highest notice key (0 when Notice_List is empty) are taken
            // first, so the test can detect the new notice and delete only notices added after
            // this point.
            int notices = SolneLia.Office.Sql.GetResultCount("Notice_Receiver", "fk_User=1");
            string lastNotice = SolneLia.Office.Sql.SqlQueryDS("select coalesce(max(pk_Notice), 0) from Notice_List").Tables[0].Rows[0][0].ToString();
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Process/Edit.aspx?active=29,30");
            // Name and id are posted as the pick list would fill them in.
            client.Post("ctl00$cphMain$btnSave", "保存", "ctl00$cphMain$txtTitle", title, "ctl00$cphMain$txtReceiver", "管理员", "ctl00$cphMain$txtReceiverID", "1");
            StringAssert.EndsWith("/Process/List.aspx?active=29,30", client.Url);
            StringAssert.Contains(title, client.Html);
            Assert.Greater(SolneLia.Office.Sql.GetResultCount("Notice_Receiver", "fk_User=1"), notices);

            client.Get("Process/CheckList.aspx?active=29,32");
            client.PostBack("ctl00$cphMain$lnbSearch", "", "ctl00$cphMain$txtKeyword", title);
            client.Get("Process/" + Regex.Match(client.Html, "href=\"(Check\\.aspx[^\"]*)\"").Groups[1].Value.Replace("&amp;", "&"));
            // Status 1 with a note approves; the check list then shows 已批准 with the note as the
            // title attribute.
            client.Post("ctl00$cphMain$btnSave", "保存", "ctl00$cphMain$ddlStatus", "1", "ctl00$cphMain$txtNote", "同意");
            client.PostBack("ctl00$cphMain$lnbSearch", "", "ctl00$cphMain$txtKeyword", title);
            StringAssert.Contains("title=\"同意\">已批准<", client.Html);

            client.Get("Process/List.aspx");
            client.PostBack("ctl00$cphMain$lnbSearch", "", "ctl00$cphMain$txtKeyword", title);
            // After approval the creator's list has no delete button, and the edit page shows
            // status and note in a success alert with save disabled.
            StringAssert.DoesNotContain("gvDelete", client.Html);
            client.Get("Process/" + Regex.Match(client.Html, "href=\"(Edit\\.aspx\\?id=[^\"]*)\"").Groups[1].Value.Replace("&amp;", "&"));
            StringAssert.Contains("alert-success\">【已批准】同意", client.Html);
            StringAssert.Contains("disabled", Regex.Match(client.Html, "<input[^>]*btnSave[^>]*>").Value);
            SolneLia.Office.Sql.SqlQuery("delete from Process_List where Title=N'" + title + "' delete from Notice_Receiver where fk_Notice>" + lastNotice + " delete from Notice_List where pk_Notice>" + lastNotice);
        }

        [Test]
        public void RejectedProcessShowsTheReceiversNote()
        {
            string title = "process " + Guid.NewGuid();
            string id = Insert(title, 1);
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Process/Check.aspx?id=" + Security.EncryptString(id));
            // Status 0 rejects, and the creator then sees 未批准 with the note in a danger alert.
            client.Post("ctl00$cphMain$btnSave", "保存", "ctl00$cphMain$ddlStatus", "0", "ctl00$cphMain$txtNote", "不同意");
            client.Get("Process/Edit.aspx?id=" + Security.EncryptString(id));
            StringAssert.Contains("alert-danger\">【未批准】不同意", client.Html);
            SolneLia.Office.Sql.SqlQuery("delete from Process_List where pk_Process=" + id);
        }

        [Test]
        public void ReceiverPickListWritesNamesAndIdsIntoTheEditPage()
        {
            SiteClient client = SiteClient.StaffLogin();
            StringAssert.Contains("id=\"ctl00_cphMain_txtReceiverID\"", client.Get("Process/Edit.aspx"));
            client.Get("Process/Receiver.aspx");
            // These controls have no ctl00$cphMain$ prefix. lnbAdd on the ticked first row emits
            // script that replaces the parent page's name and id fields, while lnbAddTo appends
            // '|1' to the ids already there.
            client.PostBack("lnbSearch", "", "txtKeyword", "admin");
            client.PostBack("lnbAdd", "", "GridView1$ctl02$cbSelect", "on");
            StringAssert.Contains("getElementById('ctl00_cphMain_txtReceiver').value='管理员';window.parent.document.getElementById('ctl00_cphMain_txtReceiverID').value='1';", client.Html);
            client.PostBack("lnbAddTo", "", "GridView1$ctl02$cbSelect", "on");
            StringAssert.Contains("getElementById('ctl00_cphMain_txtReceiverID').value+'|1';", client.Html);
        }

        [Test]
        public void OthersProcessRedirectsToInfo()
        {
            // A process owned by user 0 is not the logged-in user's, so its edit page redirects to
            // the info page.
            string id = Insert("process " + Guid.NewGuid(), 0);
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Process/Edit.aspx?id=" + Security.EncryptString(id));
            StringAssert.EndsWith("/Commons/Info.aspx?type=1", client.Url);
            SolneLia.Office.Sql.SqlQuery("delete from Process_List where pk_Process=" + id);
        }

        [Test]
        public void ListSearchesSortsPagesAndDeletes()
        {
            string prefix = "p" + Guid.NewGuid().ToString("N").Substring(0, 8) + "-";
            for (int i = 0; i < 21; i++)
            {
                Insert(prefix + i.ToString("00"), 1);
            }
            // 21 own rows plus one of user 0 share the prefix; only the own rows are listed, 20
            // and then 1 over two pages.
            Insert(prefix + "other", 0);
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Process/List.aspx");
            client.PostBack("ctl00$cphMain$lnbSearch", "", "ctl00$cphMain$txtKeyword", prefix);
            Assert.AreEqual(20, Regex.Matches(client.Html, prefix + "\\d\\d").Count);
            StringAssert.DoesNotContain(prefix + "other", client.Html);
            client.PostBack("ctl00$cphMain$ListPager", "2");
            Assert.AreEqual(1, Regex.Matches(client.Html, prefix + "\\d\\d").Count);

            // Sorting by title twice gives descending order, so page 1 starts with 20; deleting it
            // leaves 21 of the 22 prefixed rows, user 0's included.
            client.PostBack("ctl00$cphMain$GridView1", "Sort$Title");
            client.PostBack("ctl00$cphMain$GridView1", "Sort$Title");
            client.PostBack("ctl00$cphMain$ListPager", "1");
            Assert.AreEqual(prefix + "20", Regex.Match(client.Html, prefix + "\\d\\d").Value);

            client.PostBack("ctl00$cphMain$GridView1$ctl02$gvDelete", "");
            Assert.AreEqual(21, SolneLia.Office.Sql.GetResultCount("Process_List", "Title like '" + prefix + "%'"));
            StringAssert.DoesNotContain(prefix + "20", client.Html);
            SolneLia.Office.Sql.SqlQuery("delete from Process_List where Title like '" + prefix + "%'");
        }
    }
}
