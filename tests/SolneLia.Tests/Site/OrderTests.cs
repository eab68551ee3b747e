/*
 * Drives the order pages of the running office site through SiteClient and checks results both in
 * the returned HTML and by querying the order and product tables directly. Scalar and Insert
 * create and read rows without the UI, and Link and Figures pull a URL or the report numbers out
 * of the last page. Record keys go into URLs encrypted with Security.EncryptString. Each test
 * names its rows with a fresh GUID and deletes them at the end.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using NUnit.Framework;
using SolneLia.Api.Text;

namespace SolneLia.Tests.Site
{
    /// <summary>
    /// Orders of the running office site: edit and status, items and their amounts, the list, the
    /// report and the rules for staff below administrator power.
    /// </summary>
    public class OrderTests
    {
        /// <summary>
        /// Returns the first cell of the first row as text; an empty result makes the row lookup
        /// throw.
        /// </summary>
        private static string Scalar(string sql)
        {
            return SolneLia.Office.Sql.SqlQueryDS(sql).Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// The amount is written with the invariant culture so the SQL literal always has a '.'
        /// decimal point, e.g. 12.5 never becomes 12,5; max(pk_Order) returns the newest row when
        /// titles repeat.
        /// </summary>
        private static string Insert(string title, int user, int statusId, decimal amount)
        {
            SolneLia.Office.Sql.SqlQuery("insert into Order_List (fk_User, StatusID, OrderNumber, Title, Amount) values (" + user + ", " + statusId + ", '" + Guid.NewGuid() + "', N'" + title + "', " + amount.ToString(CultureInfo.InvariantCulture) + ")");
            return Scalar("select max(pk_Order) from Order_List where Title=N'" + title + "'");
        }

        /// <summary>
        /// Returns the first href that starts with the regex pattern, with &amp;amp; turned back
        /// into &amp; so it can be requested; gives an empty string when nothing matches.
        /// </summary>
        private static string Link(SiteClient client, string pattern)
        {
            return Regex.Match(client.Html, "href=\"(" + pattern + "[^\"]*)\"").Groups[1].Value.Replace("&amp;", "&");
        }

        [Test]
        public void EditSavesOrderAndItsStatusFiltersTheList()
        {
            string title = "order " + Guid.NewGuid();
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Order/Edit.aspx?active=141,142");
            // Status 0 reads back as 新订单 in the grid's first data row, ctl02, once the search
            // narrows the list to this title.
            client.Post("ctl00$cphMain$btnSave", "保存", "ctl00$cphMain$txtTitle", title, "ctl00$cphMain$txtContact", "张三", "ctl00$cphMain$ddlStatus", "0");
            client.PostBack("ctl00$cphMain$lnbSearch", "", "ctl00$cphMain$txtKeyword", title);
            StringAssert.Contains("ctl02_lblStatus\">新订单<", client.Html);

            // The second save sends only status and freight; the later contact check shows that
            // the first save's value survives, and freight 10.5 comes back as 10.50.
            client.Get("Order/" + Link(client, "Edit\\.aspx\\?id="));
            client.Post("ctl00$cphMain$btnSave", "保存", "ctl00$cphMain$ddlStatus", "2", "ctl00$cphMain$txtFreight", "10.5");
            // With statusId=2 the order is found as 已完成; with statusId=0 the same keyword renders
            // no row at all.
            client.Get("Order/List.aspx?statusId=2");
            StringAssert.Contains("ctl02_lblStatus\">已完成<", client.PostBack("ctl00$cphMain$lnbSearch", "", "ctl00$cphMain$txtKeyword", title));
            client.Get("Order/List.aspx?statusId=0");
            StringAssert.DoesNotContain("ctl02_lblStatus", client.PostBack("ctl00$cphMain$lnbSearch", "", "ctl00$cphMain$txtKeyword", title));
            client.Get("Order/Edit.aspx?id=" + Security.EncryptString(Scalar("select pk_Order from Order_List where Title=N'" + title + "'")));
            StringAssert.Contains("value=\"10.50\"", client.Html);
            StringAssert.Contains("value=\"张三\"", client.Html);
            SolneLia.Office.Sql.SqlQuery("delete from Order_List where Title=N'" + title + "'");
        }

        [Test]
        public void TrackingLinkListsTheStationsOfTheWaybill()
        {
            string title = "order " + Guid.NewGuid();
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Order/Edit.aspx?active=141,142");
            client.Post("ctl00$cphMain$btnSave", "保存", "ctl00$cphMain$txtTitle", title, "ctl00$cphMain$txtContact", "张三",
                "ctl00$cphMain$ddlExpress", Scalar("select pk_Express from Sys_Express where ShortName='SF'"), "ctl00$cphMain$txtLogisticCode", "SF1000000001");
            client.Get("Order/Edit.aspx?id=" + Security.EncryptString(Scalar("select pk_Order from Order_List where Title=N'" + title + "'")));
            // The order is deleted right away; the tracking link is already in the fetched edit
            // page and is used on its own afterwards.
            SolneLia.Office.Sql.SqlQuery("delete from Order_List where Title=N'" + title + "'");
            // The openWin argument may be quoted with ' or its entity &#39;; the capture stops at
            // the next quote or & and is then URL-decoded.
            string link = HttpUtility.UrlDecode(Regex.Match(client.Html, "openWin\\((?:'|&#39;)([^'&]*)").Groups[1].Value);
            StringAssert.Contains("【北京市】快件已签收，签收人：本人<span>【2026-12-03 14:30:00】</span>", client.Get("Order/" + link));
            StringAssert.Contains("暂无物流信息", client.Get("Order/" + link.Replace("SF1000000001", "SF1999999999")));
        }

        [Test]
        public void ItemAmountsAddUpToTheOrderAndTheReceipt()
        {
            string id = Insert("order " + Guid.NewGuid(), 1, 0, 0);
            string orderId = Security.EncryptString(id);
            string product = "product " + Guid.NewGuid();
            SolneLia.Office.Sql.SqlQuery("insert into Product_List (fk_User, ProductName, CustomerPrice, Qty) values (1, N'" + product + "', 8, 10)");
            string productId = Scalar("select pk_Product from Product_List where ProductName=N'" + product + "'");
            try
            {
                SiteClient client = SiteClient.StaffLogin();
                client.Get("Order/ItemEdit.aspx?orderId=" + orderId);
                client.Post("ctl00$cphMain$btnSave", "保存", "ctl00$cphMain$txtProductName", "钢笔", "ctl00$cphMain$txtPrice", "12.5", "ctl00$cphMain$txtQty", "4");
                StringAssert.Contains("50.00", client.Html);

                client.Get("Order/SelectItem.aspx?orderId=" + orderId);
                // Asking for 11 with 10 in stock is refused. Picking 3 at 8 adds 24 to the typed
                // item's 12.5 × 4 = 50, so the order amount becomes 74.00 and stock falls to 10 −
                // 3 = 7.
                StringAssert.Contains("库存不足", client.PostBack("ctl00$cphMain$lnbSave", "", "ctl00$cphMain$txtID", productId, "ctl00$cphMain$txtPrice", "8", "ctl00$cphMain$txtQty", "11"));
                client.PostBack("ctl00$cphMain$lnbSave", "", "ctl00$cphMain$txtID", productId, "ctl00$cphMain$txtProductName", product, "ctl00$cphMain$txtPrice", "8", "ctl00$cphMain$txtQty", "3");
                StringAssert.Contains(product, client.Html);
                Assert.AreEqual("74.00", Scalar("select Amount from Order_List where pk_Order=" + id));
                Assert.AreEqual("7", Scalar("select Qty from Product_List where pk_Product=" + productId));

                string receipt = client.Get("Order/View.aspx?id=" + orderId);
                // The receipt totals both items, quantity 4 + 3 = 7 and 74.0, with one decimal
                // place where Order_List gave 74.00.
                StringAssert.Contains("<td>合计</td><td>7</td><td></td><td>74.0</td>", receipt);
                StringAssert.Contains("应付：74.0元", receipt);

                client.Get("Order/Item.aspx?orderId=" + orderId);
                client.PostBack("ctl00$cphMain$GridView1$ctl02$gvDelete", "");
                Assert.AreEqual(1, SolneLia.Office.Sql.GetResultCount("Order_Item", "fk_Order=" + id));
            }
            finally
            {
                // Runs even after a failed assertion, deleting items and inventory rows before the
                // order and product they refer to.
                SolneLia.Office.Sql.SqlQuery("delete from Order_Item where fk_Order=" + id + "; delete from Order_List where pk_Order=" + id + "; delete from Product_Inventory where fk_Product=" + productId + "; delete from Product_List where pk_Product=" + productId);
            }
        }

        [Test]
        public void ItemImageComesBackThroughFiles()
        {
            string id = Insert("order " + Guid.NewGuid(), 1, 0, 0);
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Order/ItemEdit.aspx?orderId=" + Security.EncryptString(id));
            client.Upload("ctl00$cphMain$fuPortrait", "item.png", Encoding.ASCII.GetBytes("item image"), "ctl00$cphMain$btnSave", "保存", "ctl00$cphMain$txtProductName", "钢笔");
            // ImagePath is relative to Office/Files, as the deletion below uses it; the page must
            // link to it through Files.aspx with the path encrypted.
            string path = Scalar("select ImagePath from Order_Item where fk_Order=" + id);
            StringAssert.Contains("Files.aspx?image=" + Security.EncryptString(path), client.Html);
            Assert.AreEqual("item image", client.Get("Files.aspx?image=" + Security.EncryptString(path)));
            File.Delete(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../../Office/Files", path));
            SolneLia.Office.Sql.SqlQuery("delete from Order_Item where fk_Order=" + id + "; delete from Order_List where pk_Order=" + id);
        }

        [Test]
        public void ListSearchesSortsPagesExportsAndDeletes()
        {
            // Titles 00 to 20 carry amounts 0 to 20, so a match of prefix plus two digits
            // identifies each row, and title order follows amount order.
            string prefix = "o" + Guid.NewGuid().ToString("N").Substring(0, 8) + "-";
            for (int i = 0; i < 21; i++)
            {
                Insert(prefix + i.ToString("00"), 1, 0, i);
            }
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Order/List.aspx?statusId=-1");
            client.PostBack("ctl00$cphMain$lnbSearch", "", "ctl00$cphMain$txtKeyword", prefix);
            // 21 matches split into 20 and 1, so pages hold 20 rows.
            Assert.AreEqual(20, Regex.Matches(client.Html, prefix + "\\d\\d").Count);
            client.PostBack("ctl00$cphMain$ListPager", "2");
            Assert.AreEqual(1, Regex.Matches(client.Html, prefix + "\\d\\d").Count);

            // The first Amount sort is ascending, putting 00 first on page 1. Sorting again
            // reverses it, so 20 comes first and is the row deleted below, leaving 20.
            client.PostBack("ctl00$cphMain$GridView1", "Sort$Amount");
            client.PostBack("ctl00$cphMain$ListPager", "1");
            Assert.AreEqual(prefix + "00", Regex.Match(client.Html, prefix + "\\d\\d").Value);
            client.PostBack("ctl00$cphMain$GridView1", "Sort$Amount");
            Assert.AreEqual(prefix + "20", Regex.Match(client.Html, prefix + "\\d\\d").Value);

            client.PostBack("ctl00$cphMain$GridView1$ctl02$gvDelete", "");
            Assert.AreEqual(20, SolneLia.Office.Sql.GetResultCount("Order_List", "Title like '" + prefix + "%'"));
            StringAssert.Contains(prefix + "19", client.PostBack("ctl00$cphMain$lnbExcel", ""));
            StringAssert.Contains("<th>订单编号</th>", client.Html);
            SolneLia.Office.Sql.SqlQuery("delete from Order_List where Title like '" + prefix + "%'");
        }

        [Test]
        public void ReportCountsAndSumsThisYearsOrders()
        {
            SiteClient client = SiteClient.StaffLogin();
            // Only the differences between two readings are compared, so other orders do not
            // matter as long as none change in between.
            decimal[] before = Figures(client.Get("Order/Report.aspx?type=0"));
            string title = "order " + Guid.NewGuid();
            Insert(title, 1, 2, 100);
            Insert(title, 1, 5, 30);
            decimal[] after = Figures(client.Get("Order/Report.aspx?type=0"));
            // An order of status 2 with 100 and one of status 5 with 30 must raise Label1 by 2,
            // Label2 by 130, Label3 by 100 (counting only the status-2 amount) and Label4 by 1.
            Assert.AreEqual(new decimal[] { 2, 130, 100, 1 }, new decimal[] { after[0] - before[0], after[1] - before[1], after[2] - before[2], after[3] - before[3] });
            SolneLia.Office.Sql.SqlQuery("delete from Order_List where Title=N'" + title + "'");
        }

        /// <summary>
        /// NumberStyles.Number with the invariant culture accepts thousands commas and a '.'
        /// decimal point; a missing label gives an empty string, which makes decimal.Parse throw.
        /// </summary>
        private static decimal[] Figures(string html)
        {
            decimal[] figures = new decimal[4];
            for (int i = 0; i < 4; i++)
            {
                figures[i] = decimal.Parse(Regex.Match(html, "ctl00_cphMain_Label" + (i + 1) + "\">([^<]*)<").Groups[1].Value, NumberStyles.Number, CultureInfo.InvariantCulture);
            }
            return figures;
        }

        [Test]
        public void StaffBelowAdminPowerSeeAndSaveOnlyTheirOwnOrders()
        {
            string name = "staff" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The user gets the lower-case MD5 hex of "pass" and the first role with Power under
            // 100, so it logs in below administrator power.
            SolneLia.Office.Sql.SqlQuery("insert into User_List (UserName, Password, FullName, fk_Department, fk_Role) values ('" + name + "', '" + FormsAuthentication.HashPasswordForStoringInConfigFile("pass", "MD5").ToLower() + "', N'员工', 1, (select top 1 pk_Role from Role_List where Power<100))");
            string user = Scalar("select pk_User from User_List where UserName='" + name + "'");
            // Both titles end in the same GUID, so one keyword search finds both and the like
            // cleanup removes both.
            string title = Guid.NewGuid().ToString();
            string others = Insert("others " + title, 1, 0, 0);
            Insert("own " + title, int.Parse(user), 0, 0);
            SiteClient client = new SiteClient(SiteClient.Office);
            client.Get("Login.aspx");
            client.Post("btnLogin", "登录", "txtUserName", name, "txtPassword", "pass");
            client.Get("Order/List.aspx");
            // This user sees no export link, finds only the own order, and gets user 1's order
            // with the save button disabled.
            StringAssert.DoesNotContain("lnbExcel", client.Html);
            client.PostBack("ctl00$cphMain$lnbSearch", "", "ctl00$cphMain$txtKeyword", title);
            StringAssert.Contains("own " + title, client.Html);
            StringAssert.DoesNotContain("others " + title, client.Html);
            client.Get("Order/Edit.aspx?id=" + Security.EncryptString(others));
            StringAssert.Contains("disabled", Regex.Match(client.Html, "<input[^>]*btnSave[^>]*>").Value);
            SolneLia.Office.Sql.SqlQuery("delete from Order_List where Title like N'%" + title + "'; delete from User_List where pk_User=" + user);
        }
    }
}
