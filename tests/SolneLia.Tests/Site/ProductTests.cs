/*
 * Exercises the product pages of the running office site through SiteClient, checking both pages
 * and the product tables directly. Every row a test creates has a name starting with ptest, so the
 * TearDown method can remove it after each test, deleting inventory moves before the products they
 * refer to. AddProduct and Value insert and read rows without the UI, and record keys reach pages
 * encrypted with Security.EncryptString.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using NUnit.Framework;
using SolneLia.Api.Text;
using Db = SolneLia.Office.Sql;

namespace SolneLia.Tests.Site
{
    /// <summary>
    /// Product pages of the running office site: category tree, product edit with image and the
    /// free-edition cap, stock in and out, product list.
    /// </summary>
    public class ProductTests
    {
        /// <summary>
        /// Prefix of control names inside the master page's content area, prepended to posted field
        /// names on content pages.
        /// </summary>
        const string P = "ctl00$cphMain$";

        static string Value(string sql)
        {
            return Db.SqlQueryDS(sql).Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// Returns the newest key for the name, so repeated names such as ptestcap still give the
        /// row just added.
        /// </summary>
        static string AddProduct(string name, int qty)
        {
            Db.SqlQuery("insert into Product_List (fk_User, ProductName, Qty) values (1, '" + name + "', " + qty + ")");
            return Value("select max(pk_Product) from Product_List where ProductName='" + name + "'");
        }

        /// <summary>
        /// Runs after every test, passed or failed; the renamed child category keeps the prefix
        /// because its name begins with top.
        /// </summary>
        [TearDown]
        public void RemoveTestRows()
        {
            Db.SqlQuery("delete from Product_Inventory where fk_Product in (select pk_Product from Product_List where ProductName like 'ptest%')");
            Db.SqlQuery("delete from Product_List where ProductName like 'ptest%'");
            Db.SqlQuery("delete from Product_Category where CategoryName like 'ptest%'");
        }

        [Test]
        public void CategoryTreeAddsEditsMovesAndDeletes()
        {
            string top = "ptest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Product/CategoryEdit.aspx");
            client.Post(P + "btnSave", "保存", P + "txtCategoryName", top);
            string id = Value("select pk_Category from Product_Category where CategoryName='" + top + "'");
            client.Get("Product/CategoryEdit.aspx?parentId=" + Security.EncryptString(id));
            client.Post(P + "btnSave", "保存", P + "txtCategoryName", top + "child");
            string child = Value("select pk_Category from Product_Category where ParentID=" + id);
            client.Get("Product/CategoryEdit.aspx?id=" + Security.EncryptString(child));
            client.Post(P + "btnSave", "保存", P + "txtCategoryName", top + "renamed");
            StringAssert.Contains(top + "renamed", client.Html);

            // Singleline lets . cross lines and the lookahead keeps the match inside one row, so
            // this is the table row holding the renamed child; the ctlNN prefix taken from it
            // addresses that row's buttons.
            string row = Regex.Match(client.Html, "<tr>((?!</tr>).)*" + top + "renamed.*?</tr>", RegexOptions.Singleline).Value;
            string buttons = Regex.Match(row, "ctl00\\$cphMain\\$GridView1\\$ctl\\d+\\$").Value;
            client.PostBack(buttons + "gvUp", "");
            // Moving the child up sets its SortID to -1; the top category is left for TearDown.
            Assert.AreEqual("-1", Value("select SortID from Product_Category where pk_Category=" + child));
            client.PostBack(buttons + "gvDelete", "");
            Assert.AreEqual(0, Db.GetResultCount("Product_Category", "pk_Category=" + child));
        }

        [Test]
        public void EditSavesProductAndItsImageComesBackThroughFiles()
        {
            // More than ten products would trigger the free-edition cap and refuse the save, so in
            // that case the test is inconclusive instead of failed.
            Assume.That(Db.GetResultCount("Product_List", "1=1"), Is.LessThanOrEqualTo(10));
            string name = "ptest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Product/Edit.aspx");
            client.Upload(P + "fuPortrait", "p.png", Encoding.UTF8.GetBytes("png bytes"),
                P + "btnSave", "保存", P + "txtProductName", name, P + "txtCustomerPrice", "12.5", P + "ddlType", "2");
            StringAssert.EndsWith("/Product/List.aspx?active=", client.Url);
            StringAssert.Contains(name, client.Html);

            string id = Value("select pk_Product from Product_List where ProductName='" + name + "'");
            client.Get("Product/Edit.aspx?id=" + Security.EncryptString(id));
            // Price 12.5 comes back as 12.50, with type 2 preselected.
            StringAssert.Contains("value=\"12.50\"", client.Html);
            StringAssert.Contains("<option selected=\"selected\" value=\"2\">", client.Html);
            // The image src is relative to the Product folder; dropping "../" and unescaping &amp;
            // gives a site-level path the client can request.
            string image = Regex.Match(client.Html, "src=\"../(Files.aspx\\?image=[^\"]+)\"").Groups[1].Value;
            Assert.AreEqual("png bytes", client.Get(image.Replace("&amp;", "&")));
        }

        [Test]
        public void SaveIsRefusedWhenMoreThanTenProductsExist()
        {
            // Adds products until there are 11, or none if there are already more; the save must
            // then be refused with the cap message and the count must stay the same.
            for (int i = Db.GetResultCount("Product_List", "1=1"); i < 11; i++)
            {
                AddProduct("ptestcap", 0);
            }
            int count = Db.GetResultCount("Product_List", "1=1");
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Product/Edit.aspx");
            StringAssert.Contains("免费版商品限制为10个", client.Post(P + "btnSave", "保存", P + "txtProductName", "ptestcap"));
            Assert.AreEqual(count, Db.GetResultCount("Product_List", "1=1"));
        }

        [Test]
        public void StockInAndOutChangeQuantityAndLogMoves()
        {
            string id = AddProduct("pteststock", 5);
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Product/InventoryEdit.aspx?id=" + Security.EncryptString(id));
            // Starting from 5, stock in of 7 gives 12, taking out 13 is refused, and taking out 3
            // gives 9; each new quantity comes back through setQty.
            StringAssert.Contains("setQty('12')", client.Post(P + "btnGet", "入库", P + "txtQty", "7"));
            StringAssert.Contains("alert('库存不足')", client.Post(P + "btnPost", "出库", P + "txtQty", "13"));
            StringAssert.Contains("setQty('9')", client.Post(P + "btnPost", "出库", P + "txtQty", "3"));
            Assert.AreEqual("9", Value("select Qty from Product_List where pk_Product=" + id));
            DataTable moves = Db.SqlQueryDS("select TypeID, Qty, InventoryQty from Product_Inventory where fk_Product=" + id + " order by pk_Inventory").Tables[0];
            // Only accepted moves are logged, each as type, signed quantity and stock after: in as
            // 0 7 12, out as 1 -3 9.
            Assert.AreEqual("0 7 12|1 -3 9", string.Join("|", moves.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2])));

            // a user below full power does not move the stock of another user's product
            Db.SqlQuery("insert into User_List (UserName, Password, FullName, fk_Department, fk_Role) values ('pteststaff', '7fef6171469e80d32c0559f88b377245', 'pteststaff', 1, 2)");
            SiteClient staff = new SiteClient(SiteClient.Office);
            staff.Get("Login.aspx");
            staff.Post("btnLogin", "登录", "txtUserName", "pteststaff", "txtPassword", "admin888");
            staff.Get("Product/InventoryEdit.aspx?id=" + Security.EncryptString(id));
            staff.Post(P + "btnGet", "入库", P + "txtQty", "7");
            // Deleting the user before the check keeps a failure from leaving it behind; the
            // quantity must still be 9.
            Db.SqlQuery("delete from User_List where UserName='pteststaff'");
            Assert.AreEqual("9", Value("select Qty from Product_List where pk_Product=" + id));
        }

        [Test]
        public void ListSearchFiltersAndDeleteRemoves()
        {
            string id = AddProduct("ptestfind", 1);
            AddProduct("ptestother", 1);
            SiteClient client = SiteClient.StaffLogin();
            // The unfiltered list shows both products; the search leaves only ptestfind, so the
            // first row deleted is that product.
            StringAssert.Contains("ptestother", client.Get("Product/List.aspx"));
            client.PostBack(P + "lnbSearch", "", P + "txtKeyword", "ptestfind");
            StringAssert.Contains("ptestfind", client.Html);
            StringAssert.DoesNotContain("ptestother", client.Html);
            client.PostBack(P + "GridView1$ctl02$gvDelete", "");
            Assert.AreEqual(0, Db.GetResultCount("Product_List", "pk_Product=" + id));
        }
    }
}
