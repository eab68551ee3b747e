/*
 * Drives the member shop pages of a running site over HTTP through SiteClient and checks the
 * results directly in the database. OneTimeSetUp creates one member with a random 139 phone, a
 * balance of 100, 50 points and an address. It also adds one product priced 5 with 10 in stock,
 * and the tests share both. OneTimeTearDown deletes the rows tied to that member, product or
 * phone, children before parents, and tests that insert extra rows remove them themselves.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using NUnit.Framework;
using SolneLia.Api.Text;

namespace SolneLia.Tests.Site
{
    using Sql = SolneLia.Office.Sql;

    /// <summary>
    /// The member shop of the running office site, used by one member and one product that the
    /// fixture inserts and removes again (the free edition takes at most a few members).
    /// </summary>
    public class ShopTests
    {
        /// <summary>
        /// Plain-text password of the fixture member; NewMember stores its lowercase MD5 hex and
        /// Login posts it.
        /// </summary>
        private const string Password = "shop123";
        private int memberId;
        private int productId;
        private string phone;

        [OneTimeSetUp]
        public void AddMemberAndProduct()
        {
            // Eight random digits after 139 give an 11-digit phone that also appears in product
            // names and notice text, so teardown can find this run's rows by it.
            phone = "139" + new Random().Next(10000000, 99999999);
            memberId = NewMember(phone);
            Sql.SqlQuery("update Member_List set Powers='100',Point=50,Address=N'北京路1号' where pk_Member=" + memberId);
            Sql.SqlQuery("insert into Product_List (TypeID,ProductName,CustomerPrice,Qty,IsSale,Score) values (2,N'商城测试" + phone + "',5,10,1,3)");
            // The product is found again by its phone-based name, taking the highest id if several
            // match.
            productId = Int("select max(pk_Product) from Product_List where ProductName=N'商城测试" + phone + "'");
        }

        [OneTimeTearDown]
        public void RemoveThem()
        {
            foreach (string table in new[] { "Member_Cart", "Member_Favorite", "Member_History", "Member_Online", "Member_Balance", "Member_Point", "Member_Chat" })
            {
                Sql.SqlQuery("delete from " + table + " where fk_Member=" + memberId);
            }
            // Notices are matched by the phone in their text or by an Url built as the order page
            // builds its notification link, one or clause per shop order (TypeID 6) of the member;
            // receivers are deleted before notices and items before orders.
            string notices = "select pk_Notice from Notice_List where Description like N'%" + phone + "%'";
            foreach (DataRow row in Sql.SqlQueryDS("select pk_Order from Order_List where TypeID=6 and fk_Customer=" + memberId).Tables[0].Rows)
            {
                notices += " or Url='../Order/Edit.aspx?id=" + Security.EncryptString(row[0].ToString()) + "'";
            }
            Sql.SqlQuery("delete from Notice_Receiver where fk_Notice in (" + notices + ")");
            Sql.SqlQuery("delete from Notice_List where pk_Notice in (" + notices + ")");
            Sql.SqlQuery("delete from Order_Item where fk_Order in (select pk_Order from Order_List where TypeID=6 and fk_Customer=" + memberId + ")");
            Sql.SqlQuery("delete from Order_List where TypeID=6 and fk_Customer=" + memberId);
            Sql.SqlQuery("delete from Member_Message where ReceiveUserID=" + memberId);
            Sql.SqlQuery("delete from Member_Forgot where Phone='" + phone + "'");
            Sql.SqlQuery("delete from Member_List where pk_Member=" + memberId);
            Sql.SqlQuery("delete from Product_Inventory where fk_Product=" + productId);
            Sql.SqlQuery("delete from Product_List where pk_Product=" + productId);
        }

        private static int NewMember(string phone)
        {
            SolneLia.Office.Member.List m = new SolneLia.Office.Member.List();
            // The user name is VIP plus the phone's last eight digits. The welcome message sent
            // below is what the messages test expects to find.
            m.UserName = "VIP" + phone.Substring(3);
            m.UserPass = Md5(Password);
            m.Token = m.NickName = m.FirstName = m.LastName = m.Phone2 = m.Fax = m.Country = m.Province = m.City = m.Zip = "";
            m.Address = m.Powers = m.Remark = m.Email = m.LastLoginIP = m.ImagePath = m.CheckCode = m.AboutMe = "";
            m.Following = m.Followers = m.Question = m.Answer = "";
            m.FullName = "测试会员";
            m.Phone1 = m.Mobile = phone;
            m.LastLogin = m.CheckDate = m.CreateDate = DateTime.Now.ToString();
            m.Birthday = "1980-01-01 00:00:00";
            m.LevelID = 1;
            int id = m.InsertData();
            SolneLia.Office.Member.Message.Send("欢迎", "欢迎加入", 0, "admin", id, m.UserName);
            return id;
        }

        private static string Md5(string text)
        {
            return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(text, "MD5").ToLower();
        }

        private static int Int(string sql)
        {
            // Returns the first column of the first row; a query with no rows throws.
            return Convert.ToInt32(Sql.SqlQueryDS(sql).Tables[0].Rows[0][0]);
        }

        private decimal Balance()
        {
            // Powers is read as text and converted, as the order page also stores it as a string.
            return Convert.ToDecimal(Sql.SqlQueryDS("select Powers from Member_List where pk_Member=" + memberId).Tables[0].Rows[0][0].ToString());
        }

        private SiteClient Login()
        {
            SiteClient client = new SiteClient(SiteClient.Office + "Shop/");
            client.Get("Login.aspx");
            client.Post("btnLogin", "登录", "txtUserName", phone, "txtPassword", Password);
            return client;
        }

        private string Detail
        {
            // The detail page takes the product id encrypted with Security.EncryptString.
            get { return "ProductDetail.aspx?id=" + Security.EncryptString(productId.ToString()); }
        }

        [Test]
        public void RegisterNeedsTheCaptchaOfTheSessionAndAFreePhone()
        {
            SiteClient client = new SiteClient(SiteClient.Office + "Shop/");
            Func<string, string> register = mobile => client.Post("btnSubmit", "注册", "txtName", "张三", "txtPhone", mobile, "txtPassword1", "abc123", "txtPassword2", "abc123", "txtCode", "x");
            client.Get("Register.aspx");
            StringAssert.Contains("ShowAttention('请填写验证码')", register("13900000000"));
            client.Get("../CheckCode.aspx");
            Assert.AreEqual(200, client.Status);
            client.Get("Register.aspx");
            StringAssert.Contains("ShowAttention('验证码错误')", register("13900000000"));
            StringAssert.Contains("ShowAttention('用户名或手机号已存在')", register(phone));
        }

        [Test]
        public void RegisterIsRefusedBeyondFiveMembers()
        {
            // Tops Member_List up to six rows: with 2 members already, i runs from 2 to 5 and adds
            // four. The helper members are deleted before the assertion, so a failure still
            // removes them.
            for (int i = Sql.GetResultCount("Member_List", "1=1"); i <= 5; i++)
            {
                NewMember("1370000000" + i);
            }
            SiteClient client = new SiteClient(SiteClient.Office + "Shop/");
            client.Get("Register.aspx");
            string html = client.Post("btnSubmit", "注册");
            Sql.SqlQuery("delete from Member_Message where ReceiveUserID in (select pk_Member from Member_List where Phone1 like '1370000000%')");
            Sql.SqlQuery("delete from Member_List where Phone1 like '1370000000%'");
            StringAssert.Contains("免费版会员限制为5个", html);
        }

        [Test]
        public void LoginComesBackToThePageAndTheTokenLogsInAgainUntilLogout()
        {
            // An anonymous visit to Cart.aspx is sent to Login.aspx with a url parameter, and a
            // successful login returns to Cart.aspx with one Member_Online row.
            SiteClient client = new SiteClient(SiteClient.Office + "Shop/");
            client.Get("Cart.aspx");
            StringAssert.Contains("Login.aspx?url=", client.Url);
            StringAssert.Contains("用户名或密码错误", client.Post("btnLogin", "登录", "txtUserName", phone, "txtPassword", "wrong"));
            client.Post("btnLogin", "登录", "txtUserName", phone, "txtPassword", Password);
            StringAssert.EndsWith("/Shop/Cart.aspx", client.Url);
            Assert.AreEqual(1, Sql.GetResultCount("Member_Online", "fk_Member=" + memberId));

            HttpWebRequest request = WebRequest.CreateHttp(SiteClient.Office + "Shop/Member.aspx");
            request.CookieContainer = new CookieContainer();
            request.CookieContainer.Add(new Cookie("Member_Token", Sql.SqlQueryDS("select Token from Member_List where pk_Member=" + memberId).Tables[0].Rows[0][0].ToString(), "/", "127.0.0.1"));
            using (WebResponse response = request.GetResponse())
            {
                StringAssert.EndsWith("/Shop/Member.aspx", response.ResponseUri.ToString());
            }

            // After logout, Member.aspx redirects to login again for this client.
            client.Get("MemberDetail.aspx");
            client.Post("btnLogout", "退出登录");
            client.Get("Member.aspx");
            StringAssert.Contains("Login.aspx?url=", client.Url);
        }

        [Test]
        public void ForgotStoresARequestForAKnownPhoneOnly()
        {
            SiteClient client = new SiteClient(SiteClient.Office + "Shop/");
            client.Get("Forgot.aspx");
            // An unknown phone is refused; the fixture's phone gets exactly one Member_Forgot row.
            StringAssert.Contains("手机号码不存在", client.Post("btnSubmit", "提交", "txtPhone", "13600000000"));
            StringAssert.Contains("请求已发送", client.Post("btnSubmit", "提交", "txtPhone", phone));
            Assert.AreEqual(1, Sql.GetResultCount("Member_Forgot", "Phone='" + phone + "'"));
        }

        [Test]
        public void ProfileEditIsShownInTheDetail()
        {
            SiteClient client = Login();
            // item picks the field MemberEdit edits: 1 the true name, 2 the nickname, which may
            // not be empty.
            client.Get("MemberEdit.aspx?item=1");
            client.Post("btnSubmit", "保存", "txtTrueName", "李四");
            StringAssert.Contains("<span id=\"lblTrueName\">李四</span>", client.Get("MemberDetail.aspx"));
            client.Get("MemberEdit.aspx?item=2");
            StringAssert.Contains("请填写昵称", client.Post("btnSubmit", "保存", "txtNickName", ""));
        }

        [Test]
        public void PhotoUploadComesBackThroughFiles()
        {
            SiteClient client = Login();
            client.Get("MemberPhoto.aspx");
            client.Post("btnUploadFile", "上传", "txtImage", "data:image/jpeg;base64,iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");
            StringAssert.EndsWith("/MemberDetail.aspx", client.Url);
            // The img src is HTML-decoded before fetching because attribute text escapes the query
            // string.
            string src = Regex.Match(client.Html, "id=\"ImgPhoto\" src=\"([^\"]*)\"").Groups[1].Value;
            string path = Sql.SqlQueryDS("select ImagePath from Member_List where pk_Member=" + memberId).Tables[0].Rows[0][0].ToString();
            StringAssert.StartsWith("Member/" + memberId + "/", path);
            // The served content must equal the stored file under Office/Files, five levels above
            // the test directory; the member's folder is deleted afterwards.
            string file = Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../../Office/Files", path);
            Assert.AreEqual(File.ReadAllText(file), client.Get(System.Web.HttpUtility.HtmlDecode(src)));
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        [Test]
        public void PasswordChangeNeedsTheOldPassword()
        {
            SiteClient client = Login();
            client.Get("MemberPwd.aspx");
            StringAssert.Contains("原密码不正确", client.Post("btnSubmit", "保存", "txtOldPsd", "wrong", "txtNewPsd", "newpass", "txtPsd", "newpass"));
            client.Post("btnSubmit", "保存", "txtOldPsd", Password, "txtNewPsd", "newpass", "txtPsd", "newpass");
            Assert.AreEqual(1, Sql.GetResultCount("Member_List", "pk_Member=" + memberId + " and UserPass='" + Md5("newpass") + "'"));
            // Restores the original hash so Login keeps working for the other tests.
            Sql.SqlQuery("update Member_List set UserPass='" + Md5(Password) + "' where pk_Member=" + memberId);
        }

        [Test]
        public void ProductListSearchesSortsAndOpensTheDetail()
        {
            // A second, pricier product (9, stock 1) with 贵 appended to the name lets the sort
            // order be seen.
            Sql.SqlQuery("insert into Product_List (TypeID,ProductName,CustomerPrice,Qty,IsSale) values (2,N'商城测试" + phone + "贵',9,1,1)");
            SiteClient client = new SiteClient(SiteClient.Office + "Shop/");
            StringAssert.Contains("商城测试" + phone, client.Get("Product.aspx?q=" + phone));
            StringAssert.DoesNotContain("商城测试", client.Get("Product.aspx?q=none" + phone));
            client.Get("Product.aspx?q=" + phone);
            // Each lnbSort2 postback flips the order: first the 贵 product comes ahead of the plain
            // one, whose name ends at a "<", then after it.
            StringAssert.IsMatch(phone + "贵.*" + phone + "<", client.PostBack("lnbSort2", ""));
            StringAssert.IsMatch(phone + "<.*" + phone + "贵", client.PostBack("lnbSort2", ""));
            Sql.SqlQuery("delete from Product_List where ProductName=N'商城测试" + phone + "贵'");
            // The extra product is deleted first; the detail shows price 5 with one decimal.
            StringAssert.Contains("id=\"lblPrice1\">5.0</span>", client.Get(Detail));
        }

        [Test]
        public void CartAddsRaisesLowersAndDeletes()
        {
            SiteClient client = Login();
            client.Get(Detail);
            client.PostBack("lnbAddToCart", "", "txtQty", "2");
            client.Get("Cart.aspx");
            // Captures the row's control-name prefix, such as GridView1$ctl02, to address its
            // buttons and text box in postbacks.
            string row = Regex.Match(client.Html, "name=\"(GridView1\\$ctl\\d+)\\$txtQty\"").Groups[1].Value;
            client.PostBack(row + "$lnbAdd", "");
            Assert.AreEqual(3, Int("select Qty from Member_Cart where fk_Member=" + memberId));
            // A non-numeric quantity must not produce an error page and must leave the quantity at
            // 3.
            client.PostBack(row + "$txtQty", "", row + "$txtQty", "x");
            Assert.AreEqual(200, client.Status);
            Assert.AreEqual(3, Int("select Qty from Member_Cart where fk_Member=" + memberId));
            // a selection left behind on an earlier visit does not place the order
            client.PostBack(row + "$cbSelect", "", row + "$cbSelect", "on");
            client.Get("Cart.aspx");
            client.PostBack("lnbOrder", "");
            StringAssert.EndsWith("/Shop/Cart.aspx", client.Url);
            client.PostBack(row + "$lnbReduce", "");
            // Reducing takes 3 to 2, then deleting leaves no Member_Cart row.
            Assert.AreEqual(2, Int("select Qty from Member_Cart where fk_Member=" + memberId));
            client.PostBack(row + "$lnbDelete", "");
            Assert.AreEqual(0, Sql.GetResultCount("Member_Cart", "fk_Member=" + memberId));
        }

        [Test]
        public void OrderPaidFromTheBalanceLowersBalanceAndStock()
        {
            SiteClient client = Login();
            client.Get(Detail);
            client.PostBack("lnbAddToCart", "", "txtQty", "2");
            client.Get("Cart.aspx");
            string row = Regex.Match(client.Html, "name=\"(GridView1\\$ctl\\d+)\\$txtQty\"").Groups[1].Value;
            client.PostBack(row + "$cbSelect", "", row + "$cbSelect", "on");
            // Two at price 5 give the one-decimal total 10.0 on the order page.
            StringAssert.Contains("id=\"lblTotal\">10.0<", client.PostBack("lnbOrder", ""));
            decimal balance = Balance();
            // The order page's HTML and URL are saved so the same form can be posted again after
            // the first order.
            string form = client.Html, page = client.Url;
            client.Post("btnSubmit", "提交订单", "rblPay", "1");
            StringAssert.EndsWith("/OrderList.aspx", client.Url);
            // a second click on the same form, the cart already ordered, places no second order
            client.Html = form;
            // The checks after both posts expect a single deduction of 10, stock 10 - 2 = 8 and
            // one balance ledger row of 10.
            client.Url = page;
            client.Post("btnSubmit", "提交订单", "rblPay", "1");
            Assert.AreEqual(balance - 10, Balance());
            Assert.AreEqual(8, Int("select Qty from Product_List where pk_Product=" + productId));
            Assert.AreEqual(1, Sql.GetResultCount("Member_Balance", "fk_Member=" + memberId + " and TypeID=1 and AmountTotal=10"));

            client.Get(Detail);
            client.PostBack("lnbBuy", "", "txtQty", "2");
            client.Get("Order.aspx");
            // Points are lowered to 1 after the order page loads, so paying 10.0 with points fails
            // where the fixture's 50 would have covered it.
            Sql.SqlQuery("update Member_List set Point=1 where pk_Member=" + memberId);
            StringAssert.Contains("ShowAttention('积分不足')", client.Post("btnSubmit", "提交订单", "rblPay", "2"));
        }

        [Test]
        public void CancellingAnOrderRefundsItAndOtherMembersOrdersStayUntouched()
        {
            // Two shop orders of 7 paid from the balance (fk_Account 1) are inserted directly, one
            // for the member and one for member 0.
            Sql.SqlQuery("insert into Order_List (fk_Customer,TypeID,OrderNumber,Amount,fk_Account) values (" + memberId + ",6,'T" + phone + "',7,1)");
            Sql.SqlQuery("insert into Order_List (fk_Customer,TypeID,OrderNumber,Amount,fk_Account) values (0,6,'O" + phone + "',7,1)");
            int own = Int("select pk_Order from Order_List where OrderNumber='T" + phone + "'");
            int other = Int("select pk_Order from Order_List where OrderNumber='O" + phone + "'");
            decimal balance = Balance();
            SiteClient client = Login();
            StringAssert.Contains("cancelOrder('" + own + "'", client.Get("OrderList.aspx?statusId=0"));
            // Cancelling another member's order must not change it; cancelling the member's own
            // order twice must set StatusID 4 and refund 7 only once.
            client.PostBack("lnbSubmit", "", "txtOrderID", other.ToString(), "txtTypeID", "0");
            client.PostBack("lnbSubmit", "", "txtOrderID", own.ToString(), "txtTypeID", "0", "txtOrderNum", "T" + phone);
            client.PostBack("lnbSubmit", "", "txtOrderID", own.ToString(), "txtTypeID", "0", "txtOrderNum", "T" + phone);
            int otherStatus = Int("select StatusID from Order_List where pk_Order=" + other);
            // The other order is deleted before the assertions, so a failure cannot leave it
            // behind.
            Sql.SqlQuery("delete from Order_List where pk_Order=" + other);
            Assert.AreEqual(0, otherStatus);
            Assert.AreEqual(4, Int("select StatusID from Order_List where pk_Order=" + own));
            Assert.AreEqual(balance + 7, Balance());
            StringAssert.Contains("商城消费退回7元", client.Get("Balance.aspx"));
        }

        [Test]
        public void BalanceAndPointListsShowAndFilterTheLedger()
        {
            // Two point rows with distinct titles show whether the keyword search filters.
            Sql.SqlQuery("insert into Member_Point (fk_Member,TypeID,Amount,Title) values (" + memberId + ",0,5,N'签到奖励')");
            Sql.SqlQuery("insert into Member_Point (fk_Member,TypeID,Amount,Title) values (" + memberId + ",1,2,N'兑换扣除')");
            SiteClient client = Login();
            string html = client.Get("Point.aspx");
            StringAssert.Contains("我的积分：", html);
            StringAssert.Contains("签到奖励", html);
            html = client.PostBack("lnbSearch", "", "txtKeyword", "兑换");
            StringAssert.Contains("兑换扣除", html);
            StringAssert.DoesNotContain("签到奖励", html);
        }

        [Test]
        public void HistoryAndFavoritesListAndDeleteViewedProducts()
        {
            SiteClient client = Login();
            // Viewing the detail adds a history row and lnbFav adds a favorite; History deletes by
            // product id, while Favorite deletes by pk_Favorite.
            client.Get(Detail);
            client.PostBack("lnbFav", "");
            StringAssert.Contains("商城测试" + phone, client.Get("History.aspx"));
            client.PostBack("lnbDelete", "", "txtFavID", productId.ToString());
            Assert.AreEqual(0, Sql.GetResultCount("Member_History", "fk_Member=" + memberId));
            StringAssert.Contains("商城测试" + phone, client.Get("Favorite.aspx"));
            client.PostBack("lnbDelete", "", "txtFavID", Int("select pk_Favorite from Member_Favorite where fk_Member=" + memberId).ToString());
            Assert.AreEqual(0, Sql.GetResultCount("Member_Favorite", "fk_Member=" + memberId));
        }

        [Test]
        public void MessagesAreShownAndMarkedReadAndTheCardShowsTheNumber()
        {
            SiteClient client = Login();
            // Opening Message.aspx shows the welcome message from NewMember and marks it read.
            StringAssert.Contains("欢迎加入", client.Get("Message.aspx"));
            Assert.AreEqual(0, Sql.GetResultCount("Member_Message", "ReceiveUserID=" + memberId + " and IsRead=0"));
            string card = Sql.SqlQueryDS("select UserName from Member_List where pk_Member=" + memberId).Tables[0].Rows[0][0].ToString();
            StringAssert.Contains("DrawQR.aspx?data=" + card, client.Get("Card.aspx"));
            // Bytes 1 to 3 of a PNG file are the ASCII letters PNG, so this checks that DrawQR
            // returns a PNG image.
            Assert.AreEqual("PNG", System.Text.Encoding.ASCII.GetString(client.GetBytes("../DrawQR.aspx?data=" + card), 1, 3));
        }

        [Test]
        public void ChatSendsToTheStaffAndKeepsHistory()
        {
            SiteClient client = Login();
            client.Get("Chat.aspx");
            string text = "咨询 " + phone;
            StringAssert.Contains(text, client.Post("btnSend", "发送", "txtContent", text));
            // The message must be stored once, addressed to staff user 1 and not yet replied to.
            Assert.AreEqual(1, Sql.GetResultCount("Member_Chat", "fk_Member=" + memberId + " and ReceiveUser=1 and ReplyUser=0"));
            StringAssert.Contains(text, client.Get("ChatHistory.aspx"));
        }
    }
}
