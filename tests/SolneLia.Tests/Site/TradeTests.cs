/*
 * Drives the office site's cashier pages end to end through SiteClient sessions, then reads back
 * the rows those pages wrote and compares them as strings. Each test gets a fresh member and two
 * products from the set-up, all marked with a random tag. The tear-down removes every row a test
 * can leave, found by that tag or by the member's key. Form fields are posted under the P prefix,
 * and the member is chosen through the same fields the pick-list fills. Checkouts set their remark
 * to the tag, so each order is found by remark and TypeID.
 */
using System;
using System.Web;
using NUnit.Framework;
using SolneLia.Api.Text;
using Db = SolneLia.Office.Sql;

namespace SolneLia.Tests.Site
{
    /// <summary>
    /// The cashier of the running office site: quick, product, times, timer and room checkouts,
    /// balance top-up, held orders, rooms and the member pick-list; each with the member's balance,
    /// points or times as the pages compute them.
    /// </summary>
    public class TradeTests
    {
        /// <summary>
        /// ASP.NET naming-container prefix of the controls inside the cphMain placeholder; every
        /// posted field name and postback target below is built on it.
        /// </summary>
        const string P = "ctl00$cphMain$";
        /// <summary>
        /// Unique per test and reused as user name, phone, product-name prefix, order remark, timer
        /// description and room title, which is what lets the tear-down find each row it must
        /// delete.
        /// </summary>
        string tag;
        /// <summary>
        /// The member's key and the two product keys, kept as text so they can be spliced straight
        /// into SQL.
        /// </summary>
        string member;
        string goods;
        string card;

        /// <summary>
        /// Returns the first column of the first row as text, so decimals come back formatted, such
        /// as 30.00; a query with no rows makes it throw rather than return empty.
        /// </summary>
        static string Value(string sql)
        {
            return Db.SqlQueryDS(sql).Tables[0].Rows[0][0].ToString();
        }

        [SetUp]
        public void AddMemberAndProducts()
        {
            // "t" plus the first ten hex digits of a new GUID, eleven characters, so rows from
            // different runs don't collide.
            tag = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // The member starts with Powers 100, Point 50 and level 1; every balance the tests
            // expect is counted from these, such as 100 - 30 = 70.
            Db.SqlQuery("insert into Member_List (UserName, Phone1, FullName, Powers, Point, LevelID) values ('" + tag + "', '" + tag + "', N'会员" + tag + "', '100', 50, 1)");
            member = Value("select pk_Member from Member_List where UserName='" + tag + "'");
            // Goods cost 12.5 with 20 in stock and score 2; the card is TypeID 1 at 100 with score
            // 10. The checks show sales charging CustomerPrice: 2 x 12.5 = 25.00.
            Db.SqlQuery("insert into Product_List (fk_User, ProductName, CustomerPrice, SpecialPrice, Qty, Score, TypeID) values (1, '" + tag + "g', 12.5, 10, 20, 2, 0), (1, '" + tag + "c', 100, 90, 0, 10, 1)");
            goods = Value("select pk_Product from Product_List where ProductName='" + tag + "g'");
            card = Value("select pk_Product from Product_List where ProductName='" + tag + "c'");
        }

        [TearDown]
        public void RemoveTestRows()
        {
            // Items go before their orders, because they are found through the orders' remark.
            Db.SqlQuery("delete from Order_Item where fk_Order in (select pk_Order from Order_List where Remark='" + tag + "')");
            Db.SqlQuery("delete from Order_List where Remark='" + tag + "'");
            // The member's balance, point, times, timer and room history rows.
            foreach (string table in new[] { "Member_Balance", "Member_Point", "Member_Times", "Member_TimesLog", "Member_Timer", "Member_Room" })
            {
                Db.SqlQuery("delete from " + table + " where fk_Member=" + member);
            }
            // Walk-in timers carry member 0, so they are found by description instead.
            Db.SqlQuery("delete from Member_Timer where Description='" + tag + "'");
            Db.SqlQuery("delete from Member_RoomSet where Title='" + tag + "'");
            // Must run before products are deleted, since the subquery finds the cart rows by
            // product name.
            Db.SqlQuery("delete from Cart_List where fk_Product in (select pk_Product from Product_List where ProductName like '" + tag + "%')");
            Db.SqlQuery("delete from Cart_Pending where Remark='" + tag + "'");
            Db.SqlQuery("delete from Product_Inventory where fk_Product=" + goods);
            Db.SqlQuery("delete from Product_List where ProductName like '" + tag + "%'");
            Db.SqlQuery("delete from Member_List where pk_Member=" + member);
            // This row exists only if the test called OtherCashier.
            Db.SqlQuery("delete from User_List where UserName='" + tag + "'");
        }

        // the member box as the pick-list fills it
        string[] Picked()
        {
            // The keyword box, hidden customer ID and full-name label as name/value pairs. Posting
            // them chooses the member without opening the pick-list.
            return new[] { P + "txtKeyword", tag, P + "txtCustomerID", member, P + "lblFullName", "会员" + tag };
        }

        /// <summary>
        /// Joins two name/value lists, a before b; both hold pairs, so the result stays paired.
        /// </summary>
        string[] With(string[] a, params string[] b)
        {
            string[] all = new string[a.Length + b.Length];
            a.CopyTo(all, 0);
            b.CopyTo(all, a.Length);
            return all;
        }

        // a second staff member at the cashier, password admin888
        SiteClient OtherCashier()
        {
            // Department 1, role 2, user name the tag, so the tear-down removes it.
            Db.SqlQuery("insert into User_List (UserName, Password, FullName, fk_Department, fk_Role) values ('" + tag + "', '7fef6171469e80d32c0559f88b377245', '" + tag + "', 1, 2)");
            // A separate client keeps its own session and cart, apart from the first cashier's.
            SiteClient other = new SiteClient(SiteClient.Office);
            other.Get("Login.aspx");
            other.Post("btnLogin", "登录", "txtUserName", tag, "txtPassword", "admin888");
            return other;
        }

        string Order(string column, int typeId)
        {
            // TypeIDs the tests rely on: 0 product sale, 1 fast checkout, 2 balance top-up, 3
            // times top-up, 4 timer, 5 room.
            return Value("select " + column + " from Order_List where Remark='" + tag + "' and TypeID=" + typeId);
        }

        [Test]
        public void PickListFindsMemberWithTheFieldsTheCashierReads()
        {
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Trade/SelectMember.aspx");
            string html = HttpUtility.HtmlDecode(client.PostBack("lnbSearch", "", "txtKeyword", tag));
            // The arguments are user name, key, full name, level, Powers 100 and Point 50, which
            // is the data the cashier pages receive from the list.
            StringAssert.Contains("setMember('" + tag + "','" + member + "','会员" + tag + "','1','100','50')", html);
            // A keyword with an extra character matches no member, so no setMember call is
            // rendered.
            StringAssert.DoesNotContain("setMember('", HttpUtility.HtmlDecode(client.PostBack("lnbSearch", "", "txtKeyword", tag + "x")));
        }

        [Test]
        public void FastCheckoutChargesBalanceAndAddsPoints()
        {
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Trade/Fast.aspx");
            // 300 with 5 points for the picked member; 300 exceeds the balance of 100, so the
            // pay-by-balance checkout below is refused and no order is written.
            client.PostBack(P + "txtAmount", "", With(Picked(), P + "txtAmount", "300", P + "txtPoint", "5"));
            client.PostBack(P + "lnbOrder", "");
            StringAssert.Contains("余额不足", client.Post(P + "btnOrder", "确认结算", P + "ddlPayType", "1", P + "txtOrderRemark", tag));
            Assert.AreEqual(0, Db.GetResultCount("Order_List", "Remark='" + tag + "'"));

            // Only the amount is sent again; the member chosen earlier still applies, as the
            // fk_Customer check shows.
            client.PostBack(P + "txtAmount", "", P + "txtAmount", "30");
            StringAssert.Contains("openOrder('会员：会员" + tag, client.PostBack(P + "lnbOrder", ""));
            StringAssert.Contains("结算成功", client.Post(P + "btnOrder", "确认结算", P + "ddlPayType", "1", P + "txtOrderRemark", tag));
            // Pay type 1 charges the balance and is recorded as fk_Account 1.
            Assert.AreEqual("30.00|1|" + member, Order("Amount", 1) + "|" + Order("fk_Account", 1) + "|" + Order("fk_Customer", 1));
            // Powers 100 - 30 = 70; Point 50 + the 5 entered = 55.00.
            Assert.AreEqual("70|55.00", Value("select Powers from Member_List where pk_Member=" + member) + "|" + Value("select Point from Member_List where pk_Member=" + member));
            // The charge is logged as a TypeID 1 balance row, and the earned points as a TypeID 0
            // point row.
            Assert.AreEqual("30.00", Value("select Amount1 from Member_Balance where TypeID=1 and fk_Member=" + member));
            Assert.AreEqual("5.00", Value("select Amount from Member_Point where TypeID=0 and fk_Member=" + member));
        }

        [Test]
        public void ProductSaleIsHeldRestoredAndPaidWithPoints()
        {
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Trade/Product.aspx");
            client.PostBack(P + "lnbSearch", "", P + "txtSearch", tag);
            // ctl02 is the first data row of the search grid, the tagged goods product.
            client.PostBack(P + "GridView2$ctl02$gvAdd", "");
            // 21 is more than the 20 in stock, so the page refuses the quantity.
            StringAssert.Contains("库存不足", client.PostBack(P + "GridView1$ctl02$txtQty", "", P + "GridView1$ctl02$txtQty", "21"));
            // 2 x 12.5 = 25.00.
            StringAssert.Contains("lblTotalAmount\">25.00<", client.PostBack(P + "GridView1$ctl02$txtQty", "", P + "GridView1$ctl02$txtQty", "2"));

            // a second cashier neither sees nor clears the first one's selection, and takes over the held sale
            SiteClient other = OtherCashier();
            // Carts belong to the staff user, so the second cashier's counter is 0.
            StringAssert.Contains("lblCounter\">0<", other.Get("Trade/Product.aspx"));
            other.Post(P + "btnClear", "清空");
            // Clearing by the second cashier leaves the first cashier's row in place.
            Assert.AreEqual(1, Db.GetResultCount("Cart_List", "fk_Product=" + goods));

            client.Post(P + "btnPending", "挂单", P + "txtRemark", tag);
            // Holding the sale leaves no cart row for customer 0.
            Assert.AreEqual(0, Db.GetResultCount("Cart_List", "fk_Customer=0 and fk_Product=" + goods));
            other.Get("Trade/Pending.aspx");
            // The held list shows the product name cut short with "...".
            StringAssert.Contains(tag + "g...", other.PostBack(P + "lnbSearch", "", P + "txtKeyword", tag));
            other.PostBack(P + "GridView1$ctl02$gvRestore", "");
            // Restoring deletes the held row and sends the second cashier back to the product page
            // with the sale in their cart.
            StringAssert.EndsWith("Trade/Product.aspx", other.Url);
            Assert.AreEqual(0, Db.GetResultCount("Cart_Pending", "Remark='" + tag + "'"));

            other.PostBack(P + "lnbOrder", "", Picked());
            // Pay type 2 pays with points and is recorded as fk_Account 2.
            StringAssert.Contains("结算成功", other.Post(P + "btnOrder", "确认结算", P + "ddlPayType", "2", P + "txtOrderRemark", tag));
            string order = Order("pk_Order", 0);
            Assert.AreEqual("25.00|2", Order("Amount", 0) + "|" + Order("fk_Account", 0));
            Assert.AreEqual("2|25.00", Value("select Qty from Order_Item where fk_Order=" + order) + "|" + Value("select Amount from Order_Item where fk_Order=" + order));
            // Stock 20 - 2 = 18, with the movement logged as -2 in the inventory table.
            Assert.AreEqual("18", Value("select Qty from Product_List where pk_Product=" + goods));
            Assert.AreEqual("-2", Value("select Qty from Product_Inventory where fk_Product=" + goods));
            // 50 points - 25 paid + 2 x 2 earned
            Assert.AreEqual("29.00", Value("select Point from Member_List where pk_Member=" + member));
            // Checkout empties the cart.
            Assert.AreEqual(0, Db.GetResultCount("Cart_List", "fk_Product=" + goods));
        }

        [Test]
        public void ProductSaleChargesTheAmountDue()
        {
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Trade/Product.aspx");
            client.PostBack(P + "lnbSearch", "", P + "txtSearch", tag);
            client.PostBack(P + "GridView2$ctl02$gvAdd", "");
            client.PostBack(P + "GridView1$ctl02$txtQty", "", P + "GridView1$ctl02$txtQty", "2");
            client.PostBack(P + "lnbOrder", "", Picked());
            // The amount due of 20 replaces the 25 total, so only 20 is taken: 100 - 20 = 80.
            StringAssert.Contains("结算成功", client.Post(P + "btnOrder", "确认结算", P + "ddlPayType", "1", P + "txtYingFu", "20", P + "txtOrderRemark", tag));
            Assert.AreEqual("20.00|80.00", Order("Amount", 0) + "|" + Value("select Powers from Member_List where pk_Member=" + member));
        }

        [Test]
        public void TimesAreToppedUpThenUsed()
        {
            // A second card at 50 that the member holds no times of.
            Db.SqlQuery("insert into Product_List (fk_User, ProductName, CustomerPrice, TypeID) values (1, '" + tag + "c2', 50, 1)");
            // The member already holds 3 times on the first card.
            Db.SqlQuery("insert into Member_Times (fk_Member, fk_Product, TotalTimes, SurplusTimes) values (" + member + ", " + card + ", 3, 3)");
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Trade/TimesAdd.aspx");
            client.PostBack(P + "lnbSearch", "", P + "txtSearch", tag);
            client.PostBack(P + "GridView2$ctl02$gvAdd", "");
            client.PostBack(P + "GridView2$ctl03$gvAdd", "");
            // Five of the first card; the second keeps quantity 1, so 5 x 100 + 1 x 50 = 550.
            client.PostBack(P + "GridView1$ctl02$txtQty", "", P + "GridView1$ctl02$txtQty", "5");
            SiteClient other = OtherCashier();
            StringAssert.Contains("lblCounter\">0<", other.Get("Trade/TimesAdd.aspx"));
            other.Post(P + "btnClear", "清空");
            Assert.AreEqual(2, Db.GetResultCount("Cart_List", "fk_Product in (select pk_Product from Product_List where ProductName like '" + tag + "c%')"));
            // The remark goes with the member on this postback; the checkout post below sends
            // none, yet the order still carries it.
            client.PostBack(P + "lnbOrder", "", With(Picked(), P + "txtRemark", tag));
            // Pay type 0 is cash, so there is no balance check and fk_Account is 0.
            StringAssert.Contains("结算成功", client.Post(P + "btnOrder", "确认结算", P + "ddlPayType", "0"));
            Assert.AreEqual("550.00|0", Order("Amount", 3) + "|" + Order("fk_Account", 3));
            // 50 + 5 x 10 points from the first card; the second card was inserted without a
            // score.
            Assert.AreEqual("100.00", Value("select Point from Member_List where pk_Member=" + member));
            // each card keeps its own row: the times bought are added to the one held before, the new one is added
            Assert.AreEqual("8|1", Value("select SurplusTimes from Member_Times where fk_Product=" + card) + "|" + Value("select SurplusTimes from View_Member_Times where ProductName='" + tag + "c2'"));

            client.Get("Trade/Times.aspx");
            StringAssert.Contains("lblSurplusTimes\">8<", client.PostBack(P + "lnbSearch", "", P + "txtKeyword", tag));
            // Using one time turns 8 into 7 and logs a TypeID 0 row for one time.
            StringAssert.Contains("扣次成功", client.PostBack(P + "GridView1$ctl02$gvMinus", ""));
            StringAssert.Contains("lblSurplusTimes\">7<", client.Html);
            Assert.AreEqual("7", Value("select SurplusTimes from Member_Times where fk_Product=" + card));
            Assert.AreEqual(1, Db.GetResultCount("Member_TimesLog", "TypeID=0 and CurrentTimes=1 and fk_Member=" + member));
        }

        [Test]
        public void WalkInTimerStartsAndSettlesInCash()
        {
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Trade/Timer.aspx");
            // Timing can't start without a member.
            StringAssert.Contains("请选择会员", client.Post(P + "btnAdd", "开始计时", P + "txtRemark", tag));
            // Chooses the walk-in customer, member 0.
            client.PostBack(P + "btnSK", "");
            client.Post(P + "btnAdd", "开始计时", P + "txtRemark", tag);
            string timer = Value("select pk_Timer from Member_Timer where Description='" + tag + "'");
            // The arguments are timer key, member 0, 0 and the walk-in label.
            StringAssert.Contains("openPanel('" + timer + "','0','0','会员：散客')", HttpUtility.HtmlDecode(client.PostBack(P + "lnbSearch", "", P + "txtSearch", tag)));

            // 15 due, 20 given, cash; the order records 15, customer 0 and the walk-in name.
            StringAssert.Contains("结算成功", client.Post(P + "btnOrder", "结账", P + "txtID", timer, P + "txtMemberID", "0", P + "txtYingFu", "15", P + "txtShiFu", "20", P + "ddlPayType", "0", P + "txtOrderRemark", tag));
            Assert.AreEqual("15.00|0|散客", Order("Amount", 4) + "|" + Order("fk_Customer", 4) + "|" + Order("CustomerName", 4));
            // StatusID 1 marks the timer as settled.
            Assert.AreEqual("1", Value("select StatusID from Member_Timer where pk_Timer=" + timer));
            // A second settlement is refused, so only one order exists.
            StringAssert.Contains("该计时已结算", client.Post(P + "btnOrder", "结账", P + "txtID", timer, P + "txtMemberID", "0", P + "txtYingFu", "15", P + "txtShiFu", "20", P + "ddlPayType", "0", P + "txtOrderRemark", tag));
            Assert.AreEqual(1, Db.GetResultCount("Order_List", "Remark='" + tag + "'"));
        }

        [Test]
        public void RoomIsEditedOpenedSettledAndDeleted()
        {
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Trade/RoomSetEdit.aspx");
            // Creates a room of type 1 with status 1.
            client.Post(P + "btnSave", "保存", P + "txtTitle", tag, P + "ddlType", "1", P + "ddlStatus", "1");
            string set = Value("select pk_Set from Member_RoomSet where Title='" + tag + "'");
            // The edit page takes the key encrypted with Security.EncryptString.
            client.Get("Trade/RoomSetEdit.aspx?id=" + Security.EncryptString(set));
            StringAssert.Contains("value=\"" + tag + "\"", client.Html);
            // Searching the room list by title links to the same encrypted key.
            StringAssert.Contains("RoomEdit.aspx?id=" + Security.EncryptString(set), client.Get("Trade/Room.aspx?q=" + tag));

            client.Get("Trade/RoomEdit.aspx?id=" + Security.EncryptString(set));
            client.Post(With(Picked(), P + "btnAdd", "开台"));
            // Opening the room for the picked member sets it to status 2.
            Assert.AreEqual("2", Value("select StatusID from Member_RoomSet where pk_Set=" + set));
            string room = Value("select pk_Room from Member_Room where fk_Set=" + set);
            // 400 exceeds the balance of 100; the refused checkout leaves the open room at status
            // 0.
            StringAssert.Contains("余额不足", client.Post(P + "btnOrder", "结账", P + "txtID", room, P + "txtMemberID", member, P + "txtYingFu", "400", P + "txtShiFu", "400", P + "ddlPayType", "1", P + "txtOrderRemark", tag));
            Assert.AreEqual("0", Value("select StatusID from Member_Room where pk_Room=" + room));
            StringAssert.Contains("结算成功", client.Post(P + "btnOrder", "结账", P + "txtID", room, P + "txtMemberID", member, P + "txtYingFu", "40", P + "txtShiFu", "40", P + "ddlPayType", "1", P + "txtOrderRemark", tag));
            // A settled room can't be settled twice.
            StringAssert.Contains("该房台已结算", client.Post(P + "btnOrder", "结账", P + "txtID", room, P + "txtMemberID", member, P + "txtYingFu", "40", P + "txtShiFu", "40", P + "ddlPayType", "1", P + "txtOrderRemark", tag));
            Assert.AreEqual("40.00|1", Order("Amount", 5) + "|" + Order("fk_Account", 5));
            // 100 - 40 = 60.
            Assert.AreEqual("60.00", Value("select Powers from Member_List where pk_Member=" + member));
            // The room row becomes settled (1) and the room set returns to status 1.
            Assert.AreEqual("1|1", Value("select StatusID from Member_Room where pk_Room=" + room) + "|" + Value("select StatusID from Member_RoomSet where pk_Set=" + set));

            client.Get("Trade/RoomSet.aspx");
            // Room type 1 is listed as 包间.
            StringAssert.Contains("lblType\">包间<", client.PostBack(P + "lnbSearch", "", P + "txtKeyword", tag));
            client.PostBack(P + "GridView1$ctl02$gvDelete", "");
            // Deleting from the grid removes the room-set row.
            Assert.AreEqual(0, Db.GetResultCount("Member_RoomSet", "pk_Set=" + set));
        }

        [Test]
        public void BalanceTopUpAddsAmountAndBonus()
        {
            SiteClient client = SiteClient.StaffLogin();
            client.Get("Trade/Balance.aspx");
            // 200 paid plus 20 bonus: Powers 100 + 220 = 320, and a cash order of 220.
            StringAssert.Contains("充值成功", client.Post(With(Picked(), P + "btnOrder", "确认充值", P + "txtAmount1", "200", P + "txtAmount2", "20", P + "txtRemark", tag)));
            Assert.AreEqual("320", Value("select Powers from Member_List where pk_Member=" + member));
            Assert.AreEqual("220.00|0", Order("Amount", 2) + "|" + Order("fk_Account", 2));
            Assert.AreEqual("220.00", Value("select AmountTotal from Member_Balance where TypeID=0 and fk_Member=" + member));
            // the picked member is credited, whatever the search box holds afterwards
            client.Get("Trade/Balance.aspx");
            // The empty keyword doesn't stop the hidden customer ID from being credited: 320 + 10
            // = 330, with no bonus.
            StringAssert.Contains("充值成功", client.Post(With(Picked(), P + "btnOrder", "确认充值", P + "txtKeyword", "", P + "txtAmount1", "10", P + "txtRemark", tag)));
            Assert.AreEqual("330", Value("select Powers from Member_List where pk_Member=" + member));
        }
    }
}
