/*
 * Drives the contract, invoice, chance, campaign and supplier pages of the live office site
 * through SiteClient sessions. SiteClient.StaffLogin signs in the default account, and
 * StaffMemberLogin signs in a second account with role 2 that the fixture creates. The second
 * account reviews contracts, and it is the "other user" for ownership checks. Each test inserts
 * rows named with a fresh random key, posts forms and postbacks using the master-page control
 * names, and checks both the returned HTML and the database. It then deletes its rows and any
 * uploaded files.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using NUnit.Framework;
using SolneLia.Api.Text;

namespace SolneLia.Tests.Site
{
    using Sql = SolneLia.Office.Sql;

    /// <summary>
    /// Contracts, invoices, chances, campaigns, suppliers and the customer pick-list of the running office site.
    /// </summary>
    public class ContractTests
    {
        /// <summary>
        /// Full name of the list grid; sort and row commands are posted back to this target.
        /// </summary>
        private const string Grid = "ctl00$cphMain$GridView1";
        private string staff;

        /// <summary>
        /// Prefixes a control id with the master page and content placeholder names, so the posted
        /// fields match what the page reads.
        /// </summary>
        private static string F(string id) { return "ctl00$cphMain$" + id; }
        /// <summary>
        /// 't' plus the first ten hex digits of a new GUID, an 11-character text that no other test
        /// uses.
        /// </summary>
        private static string Key() { return "t" + Guid.NewGuid().ToString("N").Substring(0, 10); }
        private static int Id(string sql) { return Convert.ToInt32(Sql.SqlQueryDS(sql).Tables[0].Rows[0][0]); }
        /// <summary>
        /// Edit and check pages take the record id encrypted, in the same form the site puts into
        /// its links.
        /// </summary>
        private static string Enc(int id) { return Security.EncryptString(id.ToString()); }

        [OneTimeSetUp]
        public void AddStaffMember()
        {
            staff = Key();
            // The second account has department 1 and role 2 and a fixed password hash; it is
            // deleted by user name in the teardown.
            Sql.SqlQuery("insert into User_List (UserName, Password, FullName, fk_Department, fk_Role) values ('" + staff + "', '7fef6171469e80d32c0559f88b377245', '" + staff + "', 1, 2)");
        }

        [OneTimeTearDown]
        public void RemoveStaffMember()
        {
            Sql.SqlQuery("delete from User_List where UserName='" + staff + "'");
        }

        private SiteClient StaffMemberLogin()
        {
            SiteClient client = new SiteClient(SiteClient.Office);
            client.Get("Login.aspx");
            client.Post("btnLogin", "登录", "txtUserName", staff, "txtPassword", "admin888");
            return client;
        }

        [TestCase("Contract/List.aspx", "Contract_List", "Title")]
        [TestCase("Invoice/List.aspx", "Invoice_List", "Title")]
        [TestCase("Chance/List.aspx", "Chance_List", "Title")]
        [TestCase("Campaign/List.aspx", "Campaign_List", "Title")]
        [TestCase("Supplier/List.aspx", "Supplier_List", "FullName")]
        [TestCase("Supplier/Follow.aspx", "Supplier_Follow", "Title")]
        public void ListSearchesPagesSortsAndDeletes(string page, string table, string column)
        {
            string key = Key();
            // i = -1 inserts one row titled "x" that the keyword does not match; i = 0..20 inserts
            // 21 rows named key00 to key20.
            for (int i = -1; i <= 20; i++)
            {
                Sql.SqlQuery("insert into " + table + " (" + column + ", fk_User, CreateUser) values ('" + (i < 0 ? "x" : key + i.ToString("00")) + "', 1, 1)");
            }
            SiteClient client = SiteClient.StaffLogin();
            // The edit link of the first grid row shows that the list rendered rows.
            StringAssert.Contains("GridView1_ctl02_gvEdit", client.Get(page));

            client.PostBack(F("lnbSearch"), "", F("txtKeyword"), key);
            StringAssert.Contains(key + "19", client.Html);
            client.PostBack(F("ListPager"), "2");
            // With 21 matches, page 2 is expected to show exactly one row, key20, which means
            // twenty rows per page.
            Assert.AreEqual(1, Regex.Matches(client.Html, "_gvEdit\"").Count);
            StringAssert.Contains(key + "20", client.Html);

            // Sorting the same column twice flips the direction, after which key00 is in the first
            // data row (ctl02), the row the delete targets.
            client.PostBack(Grid, "Sort$" + column);
            client.PostBack(Grid, "Sort$" + column);
            StringAssert.Contains(key + "00", client.Html);

            client.PostBack(Grid + "$ctl02$gvDelete", "");
            StringAssert.DoesNotContain(key + "00", client.Html);
            // Only the key00 row is gone; the other 20 keyed rows remain.
            Assert.AreEqual(20, Sql.GetResultCount(table, column + " like '" + key + "%'"));
            // Removes the keyed rows and the "x" row.
            Sql.SqlQuery("delete from " + table + " where " + column + " like '" + key + "%' or " + column + "='x'");
        }

        [Test]
        public void QuoteInTheKeywordStillListsTheContracts()
        {
            string key = Key();
            // The stored title has no quote; the search below types a quote after the 'O'.
            Sql.SqlQuery("insert into Contract_List (Title, fk_User, CreateUser) values ('O" + key + "', 1, 1)");
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Contract/List.aspx");
            client.PostBack(F("lnbSearch"), "", F("txtKeyword"), "O'" + key);
            // The row is deleted before the asserts, so it is removed even when they fail.
            Sql.SqlQuery("delete from Contract_List where Title='O" + key + "'");
            // The quote causes no server error, and the search still finds the title without it.
            Assert.AreEqual(200, client.Status);
            StringAssert.Contains("O" + key, client.Html);
        }

        [Test]
        public void ContractSavesAttachmentAndIsApprovedOrRejected()
        {
            string key = Key();
            // A customer row to name as the contract's receiver, by id.
            Sql.SqlQuery("insert into Customer_List (FullName, fk_User) values ('" + key + "c', 1)");
            int customer = Id("select pk_Customer from Customer_List where FullName='" + key + "c'");
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Contract/Edit.aspx");
            // Upload takes the file field, the file name and bytes, the button and its value, and
            // then field name and value pairs.
            client.Upload(F("fuAttachment"), "a.txt", Encoding.UTF8.GetBytes("contract file"), F("btnSave"), "保存",
                F("txtNumber"), key, F("txtTitle"), key + "t", F("txtAmount"), "1234.5", F("txtReceiverID"), customer.ToString(), F("ddlType"), "1");
            // A successful save redirects to the list with an active= query.
            StringAssert.EndsWith("/Contract/List.aspx?active=", client.Url);
            client.PostBack(F("lnbSearch"), "", F("txtKeyword"), key);
            StringAssert.Contains(key + "c", client.Html);
            // Takes the attachment link from the searched list and checks that it downloads the
            // uploaded text.
            string file = Regex.Match(client.Html, "Files.aspx\\?file=([^\"]+)").Groups[1].Value;
            Assert.AreEqual("contract file", client.Get("Files.aspx?file=" + file));

            int id = Id("select pk_Contract from Contract_List where Number='" + key + "'");
            client.Get("Contract/Edit.aspx?id=" + Enc(id));
            StringAssert.Contains("value=\"" + key + "t\"", client.Html);
            // The amount 1234.5 is shown with a thousands separator and two decimals.
            StringAssert.Contains("value=\"1,234.50\"", client.Html);
            StringAssert.Contains("<option selected=\"selected\" value=\"1\">", client.Html);
            client.Post(F("btnSave"), "保存", F("txtTitle"), key + "u");
            // The stored attachment path stays under Contract/1/ after the second save.
            string path = Sql.SqlQueryDS("select FilePath from Contract_List where Title='" + key + "u'").Tables[0].Rows[0][0].ToString();
            StringAssert.StartsWith("Contract/1/", path);

            client.Get("Contract/Check.aspx?id=" + Enc(id));
            // The account that saved the contract is sent to the info page instead of the check
            // page.
            StringAssert.EndsWith("/Commons/Info.aspx?type=1", client.Url);
            SiteClient reviewer = StaffMemberLogin();
            reviewer.Get("Contract/CheckList.aspx");
            reviewer.PostBack(F("lnbSearch"), "", F("txtKeyword"), key);
            // The link comes from an href attribute, so HTML entities such as &amp; are decoded
            // before it is requested.
            reviewer.Get("Contract/" + HttpUtility.HtmlDecode(Regex.Match(reviewer.Html, "href=\"(Check.aspx\\?id=[^\"]+)\"").Groups[1].Value));
            reviewer.Post(F("btnSave"), "审核通过");
            StringAssert.Contains("/Contract/CheckList.aspx", reviewer.Url);
            int user = Id("select pk_User from User_List where UserName='" + staff + "'");
            // Approval sets StatusID 1 and IsCheck 1, and records the reviewer's user id as
            // CheckUser.
            Assert.AreEqual(1, Sql.GetResultCount("Contract_List", "pk_Contract=" + id + " and StatusID=1 and IsCheck=1 and CheckUser=" + user));
            // Once approved, the edit page disables its save button and the list offers no delete
            // link.
            StringAssert.Contains("disabled", Regex.Match(client.Get("Contract/Edit.aspx?id=" + Enc(id)), "<input[^>]*btnSave[^>]*>").Value);
            client.Get("Contract/List.aspx");
            client.PostBack(F("lnbSearch"), "", F("txtKeyword"), key);
            StringAssert.DoesNotContain("gvDelete", client.Html);

            reviewer.Get("Contract/Check.aspx?id=" + Enc(id));
            // Rejecting afterwards moves the contract to StatusID 2.
            reviewer.Post(F("btnReject"), "驳回");
            Assert.AreEqual(1, Sql.GetResultCount("Contract_List", "pk_Contract=" + id + " and StatusID=2"));
            // Removes the uploaded file from the site's Files folder before deleting the rows.
            File.Delete(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../../Office/Files", path));
            Sql.SqlQuery("delete from Contract_List where pk_Contract=" + id + "; delete from Customer_List where pk_Customer=" + customer);
        }

        [Test]
        public void InvoiceSavesAttachmentAndShowsSavedValues()
        {
            string key = Key();
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Invoice/Edit.aspx");
            client.Upload(F("fuAttachment"), "b.txt", Encoding.UTF8.GetBytes("invoice file"), F("btnSave"), "保存",
                F("txtNumber"), key, F("txtInvoiceNumber"), key + "n", F("txtTitle"), key + "t", F("txtHandler"), "handler", F("txtAmount"), "88");
            // A successful save redirects to the invoice list with an active= query.
            StringAssert.EndsWith("/Invoice/List.aspx?active=", client.Url);
            client.PostBack(F("lnbSearch"), "", F("txtKeyword"), key);
            string file = Regex.Match(client.Html, "Files.aspx\\?file=([^\"]+)").Groups[1].Value;
            Assert.AreEqual("invoice file", client.Get("Files.aspx?file=" + file));

            int id = Id("select pk_Invoice from Invoice_List where Number='" + key + "'");
            client.Get("Invoice/Edit.aspx?id=" + Enc(id));
            StringAssert.Contains("value=\"" + key + "n\"", client.Html);
            StringAssert.Contains("value=\"handler\"", client.Html);
            client.Post(F("btnSave"), "保存", F("txtAmount"), "99");
            // The row must now have Amount 99, and its attachment path still starts with
            // Invoice/1/.
            string path = Sql.SqlQueryDS("select FilePath from Invoice_List where Amount=99 and pk_Invoice=" + id).Tables[0].Rows[0][0].ToString();
            StringAssert.StartsWith("Invoice/1/", path);
            File.Delete(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../../Office/Files", path));
            Sql.SqlQuery("delete from Invoice_List where pk_Invoice=" + id);
        }

        /// <summary>
        /// Chance stores its money value in Amount and Campaign stores it in Budget; the form field
        /// is "txt" plus that column name.
        /// </summary>
        [TestCase("Chance", "txtSource", "pk_Chance", "Amount")]
        [TestCase("Campaign", "txtTarget", "pk_Campaign", "Budget")]
        public void EditSavesAndShowsSavedValues(string module, string field, string pk, string amount)
        {
            string key = Key();
            SiteClient client = SiteClient.StaffLogin();
            client.Get(module + "/Edit.aspx");
            client.Post(F("btnSave"), "保存", F("txtTitle"), key, F(field), key + "f", F("ddlStatus"), "1", F("txt" + amount), "1234.56");
            StringAssert.EndsWith("/" + module + "/List.aspx?active=", client.Url);
            int id = Id("select " + pk + " from " + module + "_List where Title='" + key + "'");
            client.Get(module + "/Edit.aspx?id=" + Enc(id));
            StringAssert.Contains("value=\"" + key + "f\"", client.Html);
            StringAssert.Contains("<option selected=\"selected\" value=\"1\">", client.Html);
            // Saving again without changing any field must keep the amount at 1234.56, which shows
            // the value survives being displayed and posted back.
            client.Post(F("btnSave"), "保存");
            Assert.AreEqual(1, Sql.GetResultCount(module + "_List", pk + "=" + id + " and " + amount + "=1234.56"));
            Sql.SqlQuery("delete from " + module + "_List where " + pk + "=" + id);
        }

        [Test]
        public void SupplierAndFollowUpSaveToTheirLists()
        {
            string key = Key();
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Supplier/Edit.aspx");
            client.Post(F("btnSave"), "保存", F("txtFullName"), key, F("txtMobile"), "13800000000", F("ddlSupplierLevel"), "B");
            StringAssert.EndsWith("/Supplier/List.aspx?active=", client.Url);
            int id = Id("select pk_Supplier from Supplier_List where FullName='" + key + "' and SupplierLevel='B'");
            client.Get("Supplier/Edit.aspx?id=" + Enc(id));
            StringAssert.Contains("value=\"13800000000\"", client.Html);
            StringAssert.Contains("<option selected=\"selected\" value=\"B\">", client.Html);
            client.Get("Supplier/Edit.aspx");
            // A second supplier with the same full name is refused with the duplicate-name
            // message.
            StringAssert.Contains("供应商名称已存在", client.Post(F("btnSave"), "保存", F("txtFullName"), key));

            // FollowEdit with type= takes the encrypted supplier id and adds a follow-up to that
            // supplier.
            client.Get("Supplier/FollowEdit.aspx?type=" + Enc(id));
            client.Post(F("btnSave"), "保存", F("txtTitle"), key + "f");
            // Saving returns to that supplier's follow-up list, which shows the new title.
            StringAssert.Contains("/Supplier/Follow.aspx?type=", client.Url);
            StringAssert.Contains(key + "f", client.Html);
            // another user's follow-up stays theirs when an administrator saves it
            int follow = Id("select pk_Follow from Supplier_Follow where fk_Supplier=" + id);
            int user = Id("select pk_User from User_List where UserName='" + staff + "'");
            // Moves the follow-up to the second account before the default account saves it again.
            Sql.SqlQuery("update Supplier_Follow set fk_User=" + user + " where pk_Follow=" + follow);
            client.Get("Supplier/FollowEdit.aspx?id=" + Enc(follow));
            client.Post(F("btnSave"), "保存");
            Assert.AreEqual(1, Sql.GetResultCount("Supplier_Follow", "pk_Follow=" + follow + " and fk_User=" + user));
            Sql.SqlQuery("delete from Supplier_Follow where fk_Supplier=" + id + "; delete from Supplier_List where pk_Supplier=" + id);
        }

        [TestCase("Customer/Search.aspx", "Customer_List", "pk_Customer")]
        [TestCase("Supplier/Search.aspx", "Supplier_List", "pk_Supplier")]
        public void PickListFindsAndHandsBackARow(string page, string table, string pk)
        {
            string key = Key();
            Sql.SqlQuery("insert into " + table + " (FullName, fk_User) values ('" + key + "', 1)");
            int id = Id("select " + pk + " from " + table + " where FullName='" + key + "'");
            SiteClient client = SiteClient.StaffLogin();
            client.Get(page);
            client.PostBack("lnbSearch", "", "txtKeyword", key);
            // One setReceiver1( occurrence on the page is not a result link, so exactly one row
            // must match the key.
            Assert.AreEqual(1, Regex.Matches(client.Html, "setReceiver1\\(").Count - 1);
            // The link passes the name and the id as JavaScript strings, with the apostrophes
            // HTML-encoded as &#39;.
            StringAssert.Contains("javascript:setReceiver1(&#39;" + key + "&#39;,&#39;" + id + "&#39;);", client.Html);
            Sql.SqlQuery("delete from " + table + " where " + pk + "=" + id);
        }

        [TestCase("Contract/Edit.aspx", "Contract_List", "pk_Contract")]
        [TestCase("Invoice/Edit.aspx", "Invoice_List", "pk_Invoice")]
        [TestCase("Chance/Edit.aspx", "Chance_List", "pk_Chance")]
        [TestCase("Campaign/Edit.aspx", "Campaign_List", "pk_Campaign")]
        [TestCase("Supplier/FollowEdit.aspx", "Supplier_Follow", "pk_Follow")]
        public void AnotherUsersRecordRedirectsToInfo(string page, string table, string pk)
        {
            string key = Key();
            // The row belongs to user 1 and not to the second account, which opens it next.
            Sql.SqlQuery("insert into " + table + " (Title, fk_User, CreateUser) values ('" + key + "', 1, 1)");
            int id = Id("select " + pk + " from " + table + " where Title='" + key + "'");
            SiteClient client = StaffMemberLogin();
            client.Get(page + "?id=" + Enc(id));
            // Opening another user's record sends the second account to the info page.
            StringAssert.EndsWith("/Commons/Info.aspx?type=1", client.Url);
            Sql.SqlQuery("delete from " + table + " where " + pk + "=" + id);
        }

        [Test]
        public void StaffMemberListsOnlyOwnContracts()
        {
            string key = Key();
            int user = Id("select pk_User from User_List where UserName='" + staff + "'");
            // One contract belongs to user 1 and one to the second account; searching for the
            // shared key must show only the second.
            Sql.SqlQuery("insert into Contract_List (Title, fk_User) values ('" + key + "a', 1); insert into Contract_List (Title, fk_User) values ('" + key + "b', " + user + ")");
            SiteClient client = StaffMemberLogin();
            client.Get("Contract/List.aspx");
            client.PostBack(F("lnbSearch"), "", F("txtKeyword"), key);
            StringAssert.Contains(key + "b", client.Html);
            StringAssert.DoesNotContain(key + "a", client.Html);
            Sql.SqlQuery("delete from Contract_List where Title like '" + key + "%'");
        }
    }
}
