/*
 * Drives the office site's project pages through a SiteClient session and checks both the returned
 * HTML and the rows left in the database. Before each test a fresh tag is drawn. The helpers
 * insert projects, and a lower-role user, whose titles, numbers or names start with that tag.
 * After each test the teardown deletes items, follow-ups and members of tagged projects, then the
 * projects, then the tagged user, customer and customer follow-up. Form fields are posted under
 * their full control names. Record ids travel in query strings encrypted and URL-encoded.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using NUnit.Framework;

namespace SolneLia.Tests.Site
{
    using Sql = SolneLia.Office.Sql;

    /// <summary>
    /// The project pages of the running office site: list, edit, view, members, follow-ups, items, report.
    /// Every row a test adds carries the test's tag and is removed after it.
    /// </summary>
    public class ProjectTests
    {
        /// <summary>
        /// Naming prefix of controls inside the master page's main content area, put before every
        /// posted field and postback target that lives there.
        /// </summary>
        private const string M = "ctl00$cphMain$";
        /// <summary>
        /// Set anew by NewTag before each test; every helper and the teardown read it, which ties
        /// each row to the test that made it.
        /// </summary>
        private string tag;

        private static int Scalar(string sql)
        {
            // Takes the first column of the first row as an int; this throws when the result has
            // no rows, or when the value is DBNull, as max() over no rows gives.
            return Convert.ToInt32(Sql.SqlQueryDS(sql).Tables[0].Rows[0][0]);
        }

        private static string Enc(int id)
        {
            // Pages expect ids encrypted by the site's Security helper; the cipher text is then
            // URL-encoded so it survives in a query string.
            return HttpUtility.UrlEncode(SolneLia.Api.Text.Security.EncryptString(id.ToString()));
        }

        /// <summary>
        /// Inserts a project whose Title and Number are both tag+suffix, owned and created by user,
        /// running through January 2026.
        /// </summary>
        private int NewProject(string suffix, int user, int status = 0, int type = 0)
        {
            Sql.SqlQuery("insert into Project_List (fk_User, CreateUser, StatusID, TypeID, Title, Number, StartDate, EndDate) values ("
                + user + "," + user + "," + status + "," + type + ",N'" + tag + suffix + "',N'" + tag + suffix + "','2026-01-01','2026-01-31')");
            // The new key is read back as the highest key in the table, so it assumes no other
            // insert into Project_List happens in between.
            return Scalar("select max(pk_Project) from Project_List");
        }

        // a user below full power, named by the test's tag
        private SiteClient StaffMemberLogin()
        {
            // User name and full name are both the tag, so the teardown's delete by UserName
            // removes this user.
            Sql.SqlQuery("insert into User_List (UserName, Password, FullName, fk_Department, fk_Role) values (N'" + tag + "', N'7fef6171469e80d32c0559f88b377245', N'" + tag + "', 1, 2)");
            SiteClient client = new SiteClient(SiteClient.Office);
            client.Get("Login.aspx");
            // The login form is outside the master page, so its fields are posted by their bare
            // names.
            client.Post("btnLogin", "登录", "txtUserName", tag, "txtPassword", "admin888");
            return client;
        }

        [SetUp]
        public void NewTag()
        {
            // "pj" plus eight hex digits of a new GUID, e.g. "pj3f9a0c1b". Numbers such as
            // tag+"-01" then match the teardown's like 'tag%'.
            tag = "pj" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        [TearDown]
        public void DropTagged()
        {
            // Subquery picking every project whose Number starts with the tag, shared by the three
            // child-table deletes.
            string projects = " where fk_Project in (select pk_Project from Project_List where Number like '" + tag + "%')";
            // Child rows are deleted before Project_List so the subquery still finds their
            // projects. Rows left by a test that failed midway are removed here too.
            Sql.SqlQuery("delete from Project_Item" + projects + " delete from Project_Follow" + projects + " delete from Project_Member" + projects
                + " delete from Project_List where Number like '" + tag + "%' delete from User_List where UserName='" + tag + "' delete from Customer_Follow where Title='" + tag + "' delete from Customer_List where FullName='" + tag + "'");
        }

        [Test]
        public void ListSearchesPagesAndShowsItemsOfTheMonth()
        {
            // Creates 21 projects numbered -01 to -21. The asserts below expect -01 on page 1 and
            // -21 alone on page 2.
            for (int i = 1; i <= 21; i++) NewProject("-" + i.ToString("00"), 1);
            // Prefix such as "2026-05-" that each item's day completes to a date in the current
            // month, e.g. "2026-05-20".
            string month = DateTime.Now.ToString("yyyy-MM-");
            // Lowest key among the tagged projects, i.e. project -01, the one shown on page 1.
            int first = Scalar("select min(pk_Project) from Project_List where Number like '" + tag + "%'");
            // items are shown in the order of their start days, whatever the order they were added in
            foreach (string[] item in new[] { new[] { "-phase", "50", "01", "01" }, new[] { "-late", "0", "20", "21" }, new[] { "-early", "0", "05", "06" } })
            {
                // Each item row gives a title suffix, the Complete percentage, a start day and an
                // end day. For "-phase" that is 50%, shown as "（50%）" after the title.
                Sql.SqlQuery("insert into Project_Item (fk_Project, Title, Complete, StartDate, EndDate) values (" + first + ", N'" + tag + item[0] + "', " + item[1] + ", '" + month + item[2] + "', '" + month + item[3] + "')");
            }
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Project/List.aspx?active=");
            // Searching for the tag narrows the list to exactly the 21 projects made above.
            client.PostBack(M + "lnbSearch", "", M + "txtKeyword", tag);
            StringAssert.Contains(tag + "-01", client.Html);
            StringAssert.Contains(tag + "-phase（50%）", client.Html);
            StringAssert.Contains(tag + "-early（0%）", client.Html);
            StringAssert.Contains(tag + "-late（0%）", client.Html);
            StringAssert.DoesNotContain(tag + "-21", client.Html);

            // ListPager takes the page number as its event argument.
            client.PostBack(M + "ListPager", "2");
            StringAssert.Contains(tag + "-21", client.Html);
            StringAssert.DoesNotContain(tag + "-01", client.Html);

            client.PostBack(M + "ListPager", "1");
            // lnbNext moves the calendar to the next month. Its heading then shows that month as
            // yyyy年MM月, and the items, all dated in the current month, drop out.
            client.PostBack(M + "lnbNext", "");
            StringAssert.Contains(DateTime.Now.AddMonths(1).ToString("yyyy年MM月"), client.Html);
            StringAssert.DoesNotContain(tag + "-phase", client.Html);
        }

        [Test]
        public void StaffBelowFullPowerSeeOnlyTheirProjects()
        {
            // Owned by user 1, so the staff user made next is neither owner nor member.
            int project = NewProject("", 1);
            SiteClient client = StaffMemberLogin();
            // Wrapping the tag in > and < matches it only as a cell's whole text.
            StringAssert.DoesNotContain(">" + tag + "<", client.Get("Project/List.aspx"));
            // Making the staff user a member of the project is the only change before the second
            // look.
            Sql.SqlQuery("insert into Project_Member (fk_Project, fk_User) values (" + project + "," + Scalar("select pk_User from User_List where UserName='" + tag + "'") + ")");
            StringAssert.Contains(">" + tag + "<", client.Get("Project/List.aspx"));
        }

        [Test]
        public void EditSavesShowsSavedValuesAndRefusesADuplicateNumber()
        {
            // Customer whose key is then posted as txtReceiverID.
            Sql.SqlQuery("insert into Customer_List (FullName, fk_User) values ('" + tag + "', 1)");
            int customer = Scalar("select pk_Customer from Customer_List where FullName='" + tag + "'");
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Project/Edit.aspx?active=");
            client.Post(M + "btnSave", "保存", M + "txtTitle", tag + " title", M + "txtNumber", tag, M + "ddlType", "1", M + "ddlStatus", "2",
                M + "txtReceiverID", customer.ToString(), M + "txtContent$KindEditor", "about " + tag, M + "txtEndDate", "2027-03-04");
            // A successful save redirects to the project list.
            StringAssert.Contains("/Project/List.aspx", client.Url);
            // Scalar throws when no row matches, so this also checks that type 1, status 2 and the
            // customer were saved.
            int id = Scalar("select pk_Project from Project_List where Number='" + tag + "' and TypeID=1 and StatusID=2 and fk_Customer=" + customer);

            client.Get("Project/Edit.aspx?id=" + Enc(id) + "&active=");
            StringAssert.Contains("value=\"" + tag + " title\"", client.Html);
            StringAssert.Contains("value=\"2027-03-04\"", client.Html);
            StringAssert.Contains("about " + tag + "</textarea>", client.Html);
            // The status drop-down comes back with 2 preselected.
            StringAssert.Contains("<option selected=\"selected\" value=\"2\">", client.Html);

            // A blank form again, posting the Number already saved above.
            client.Get("Project/Edit.aspx?active=");
            client.Post(M + "btnSave", "保存", M + "txtTitle", "again", M + "txtNumber", tag);
            StringAssert.Contains("项目编号已存在", client.Html);
            // Besides the error text, the count of 1 shows the duplicate row was not inserted.
            Assert.AreEqual(1, Scalar("select count(*) from Project_List where Number='" + tag + "'"));
        }

        [Test]
        public void OthersRecordsRedirectToInfo()
        {
            // Owner and creator is user 2, not the staff user who logs in.
            int project = NewProject("", 2);
            // A follow-up and an item on that project, both created by user 2.
            Sql.SqlQuery("insert into Project_Follow (fk_Project, CreateUser) values (" + project + ", 2) insert into Project_Item (fk_Project, CreateUser) values (" + project + ", 2)");
            SiteClient client = SiteClient.StaffLogin();
            // Covers editing another user's project, viewing id 0 (which matches no project) and
            // editing another user's follow-up and item. Each must redirect to Info type=1, and
            // the page string names the failing case in the assert message.
            foreach (string page in new[] { "Edit.aspx?id=" + Enc(project), "View.aspx?id=" + Enc(0),
                "FollowEdit.aspx?id=" + Enc(Scalar("select max(pk_Follow) from Project_Follow")),
                "ItemEdit.aspx?id=" + Enc(Scalar("select max(pk_Item) from Project_Item")) })
            {
                client.Get("Project/" + page);
                StringAssert.EndsWith("/Commons/Info.aspx?type=1", client.Url, page);
            }
        }

        [Test]
        public void ViewShowsTheProjectAndDeleteRemovesItsRows()
        {
            // Status 1 and type 1; the view is expected to show them as "进行中" and "客户项目".
            int project = NewProject("", 1, 1, 1);
            Sql.SqlQuery("insert into Project_Member (fk_Project, fk_User, fk_Department) values (" + project + ", 1, 1)"
                + " insert into Project_Item (fk_Project, Title, UserList) values (" + project + ", N'" + tag + " phase', '1')"
                + " insert into Project_Follow (fk_Project, fk_User, fk_Department, Title) values (" + project + ", 1, 1, N'" + tag + " note')");
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Project/View.aspx?id=" + Enc(project) + "&active=");
            StringAssert.Contains(tag + " 进行中", client.Html);
            StringAssert.Contains("类型：客户项目", client.Html);
            StringAssert.Contains("2026-01-01 至 2026-01-31", client.Html);
            // User 1 is expected to appear as "管理员" in the member table and as the item's
            // participant.
            StringAssert.Contains("<td>管理员</td>", client.Html);
            StringAssert.Contains(tag + " phase</td><td>管理员</td>", client.Html);
            StringAssert.Contains("<b>" + tag + " note</b>", client.Html);

            // The delete button is outside the content placeholder, so its bare name is posted.
            client.Post("btnDelete", "删除");
            StringAssert.Contains("window.parent.location.href='List.aspx?active='", client.Html);
            string where = " where fk_Project=" + project;
            // Adds the four counts, so the sum is 0 only if the project and all of its child rows
            // are gone.
            Assert.AreEqual(0, Scalar("select count(*) from Project_List where pk_Project=" + project) + Scalar("select count(*) from Project_Item" + where)
                + Scalar("select count(*) from Project_Member" + where) + Scalar("select count(*) from Project_Follow" + where));
        }

        [Test]
        public void MembersAreSelectedMadeLeaderAndRemoved()
        {
            int project = NewProject("", 1);
            string members = "select count(*) from Project_Member where fk_Project=" + project;
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Project/SelectMember.aspx?projectId=" + Enc(project) + "&active=");
            // Adding with no row ticked returns a prompt instead of adding anyone.
            client.PostBack(M + "lnbAdd", "");
            StringAssert.Contains("请选择成员", client.Html);

            // In a GridView ctl02 is the first data row, so this ticks the first listed user.
            client.PostBack(M + "lnbAdd", "", M + "GridView1$ctl02$cbSelect", "on");
            StringAssert.Contains("/Project/Member.aspx", client.Url);
            StringAssert.Contains("项目成员：" + tag, client.Html);
            StringAssert.Contains(">管理员<", client.Html);
            Assert.AreEqual(1, Scalar(members));

            string member = Scalar("select pk_Member from Project_Member where fk_Project=" + project).ToString();
            // txtInfoID carries the member's key; ticking cbLeader makes that member leader.
            client.PostBack(M + "lnbSaveInfo", "", M + "txtInfoID", member, M + "cbLeader", "on");
            Assert.AreEqual(1, Scalar(members + " and IsLeader=1"));
            // A second session as a non-member staff user posts the same save without cbLeader;
            // the leader count staying at 1 shows the change was not applied.
            SiteClient other = StaffMemberLogin();
            other.Get("Project/Member.aspx?projectId=" + Enc(project) + "&active=");
            other.PostBack(M + "lnbSaveInfo", "", M + "txtInfoID", member);
            Assert.AreEqual(1, Scalar(members + " and IsLeader=1"));

            // Deletes the first grid row, which is the only member.
            client.PostBack(M + "GridView1$ctl02$gvDelete", "");
            Assert.AreEqual(0, Scalar(members));
        }

        [Test]
        public void FollowUpsAreAddedSortedEditedAndDeleted()
        {
            int project = NewProject("", 1);
            SiteClient client = SiteClient.StaffLogin();
            // Two follow-ups, each posted from a fresh form. The heading shows the project's
            // Number in 【】 followed by its Title, and both are the tag.
            foreach (string title in new[] { "A " + tag, "B " + tag })
            {
                client.Get("Project/FollowEdit.aspx?projectId=" + Enc(project) + "&active=");
                StringAssert.Contains("项目【" + tag + "】" + tag, client.Html);
                client.Post(M + "btnSave", "保存", M + "txtTitle", title, M + "txtDescription", "said " + title);
            }
            StringAssert.Contains("/Project/Follow.aspx", client.Url);
            client.PostBack(M + "lnbSearch", "", M + "txtKeyword", tag);
            // The first Sort$Title puts A before B; sorting the same column again reverses the
            // order.
            client.PostBack(M + "GridView1", "Sort$Title");
            Assert.Less(client.Html.IndexOf("A " + tag), client.Html.IndexOf("B " + tag));
            client.PostBack(M + "GridView1", "Sort$Title");
            Assert.Greater(client.Html.IndexOf("A " + tag), client.Html.IndexOf("B " + tag));

            int follow = Scalar("select pk_Follow from Project_Follow where Title='A " + tag + "'");
            client.Get("Project/FollowEdit.aspx?id=" + Enc(follow) + "&active=");
            StringAssert.Contains("said A " + tag + "</textarea>", client.Html);
            // Only the title is posted, so the follow-up keeps its key and is updated in place.
            client.Post(M + "btnSave", "保存", M + "txtTitle", "C " + tag);
            Assert.AreEqual(1, Scalar("select count(*) from Project_Follow where pk_Follow=" + follow + " and Title='C " + tag + "'"));

            // Searching for the new title leaves that follow-up as the first row, ctl02.
            client.PostBack(M + "lnbSearch", "", M + "txtKeyword", "C " + tag);
            client.PostBack(M + "GridView1$ctl02$gvDelete", "");
            Assert.AreEqual(0, Scalar("select count(*) from Project_Follow where pk_Follow=" + follow));
        }

        [Test]
        public void ItemsAreAddedWithReceiversViewedEditedAndDeleted()
        {
            int project = NewProject("", 1);
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Project/Receiver.aspx");
            // The receiver picker has no master page, so bare names are used. Ticking the first
            // row returns script that passes the name and id back to the opener.
            client.PostBack("lnbAdd", "", "GridView1$ctl02$cbSelect", "on");
            StringAssert.Contains("setReceiver1('管理员','1')", client.Html);

            client.Get("Project/ItemEdit.aspx?projectId=" + Enc(project) + "&active=");
            // Receiver id "1" is expected to be stored as UserList '1'.
            client.Post(M + "btnSave", "保存", M + "txtTitle", tag + " phase", M + "txtReceiverID", "1", M + "ddlComplete", "50",
                M + "txtStartDate", "2026-02-01", M + "txtEndDate", "2026-02-10");
            StringAssert.Contains("/Project/Item.aspx", client.Url);
            client.PostBack(M + "lnbSearch", "", M + "txtKeyword", tag);
            StringAssert.Contains(tag + " phase", client.Html);
            StringAssert.Contains(">管理员<", client.Html);
            int item = Scalar("select pk_Item from Project_Item where fk_Project=" + project + " and Complete=50 and UserList='1'");

            client.Get("Project/ItemEdit.aspx?id=" + Enc(item) + "&active=");
            StringAssert.Contains("value=\"管理员\"", client.Html);
            // Only the completion is posted, raising it from 50 to 80.
            client.Post(M + "btnSave", "保存", M + "ddlComplete", "80");
            Assert.AreEqual(80, Scalar("select Complete from Project_Item where pk_Item=" + item));

            client.Get("Project/ItemView.aspx?id=" + Enc(item) + "&projectId=" + Enc(project));
            StringAssert.Contains("参与：管理员&nbsp;&nbsp;&nbsp;完成：80%", client.Html);
            StringAssert.Contains("2026-02-01 至 2026-02-10", client.Html);
            // Deleting from the item view must remove the item row.
            client.Post("btnDelete", "删除");
            Assert.AreEqual(0, Scalar("select count(*) from Project_Item where pk_Item=" + item));
        }

        [Test]
        public void ReportCountsProjectsByStatusTypeAndFollowDay()
        {
            // Two projects with status 1 and type 1, so those counts cannot both be zero.
            NewProject("a", 1, 1, 1);
            NewProject("b", 1, 1, 1);
            Sql.SqlQuery("insert into Customer_Follow (fk_User, Title, CreateDate) values (1, N'" + tag + "', getdate())");
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // Counts today's customer follow-ups over the whole day, including the one just added.
            int follows = Scalar("select count(*) from Customer_Follow where CreateDate>='" + today + " 00:00:00' and CreateDate<='" + today + " 23:59:59'");
            string html = SiteClient.StaffLogin().Get("Project/Report.aspx");
            // Labels are compared with whole-table counts read at the same moment, so rows from
            // outside the test do not matter.
            StringAssert.Contains("id=\"ctl00_cphMain_Label1\">" + Scalar("select count(*) from Project_List") + "<", html);
            StringAssert.Contains("id=\"ctl00_cphMain_Label3\">" + Scalar("select count(*) from Project_List where StatusID=1") + "<", html);
            StringAssert.Contains("{ value: " + Scalar("select count(*) from Project_List where TypeID=1") + ", name: '客户项目' }", html);
            // Takes the first chart series' data array and splits it at commas into one count per
            // weekday.
            string[] week = Regex.Match(html, "series: \\[\\{data: \\[([^\\]]*)\\]").Groups[1].Value.Split(',');
            // Turns DayOfWeek into a Monday-first index: Monday (1) becomes (1+6)%7=0, and Sunday
            // (0) becomes 6.
            Assert.AreEqual(follows.ToString(), week[((int)DateTime.Now.DayOfWeek + 6) % 7].Trim());
        }
    }
}
