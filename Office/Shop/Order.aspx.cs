/*
 * Shows a logged-in member's selected cart rows as an order to confirm and, on submit, turns them
 * into a paid shop order. The first request renders the member's address card and fills the
 * payment choices. It also fixes an order number in ViewState and binds the cart rows named in
 * Session["Cart_IDList"]; row binding sums quantity and amount into Qty and Total, which end up in
 * lblQty and lblTotal. The submit handler reads those labels and grid rows back and checks balance
 * or points. It then writes the order, its items, stock moves and a ledger entry, deletes the
 * ordered cart rows and redirects.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Data.SqlClient;

public partial class Default_Order : WebUI.Page
{
    public string MainCss;
    /// <summary>
    /// Running sums filled by GridView1_RowDataBound during one DataBind; they start at zero on
    /// each request because the page object is new per request, and GridBind copies them into
    /// lblTotal and lblQty.
    /// </summary>
    public decimal Total;
    public int Qty;
    /// <summary>
    /// Static, so one lock object is shared by every request in the application domain;
    /// btnSubmit_Click holds it across its whole check-and-write sequence.
    /// </summary>
    private static readonly object SubmitLock = new object();

    /// <summary>
    /// Runs before Page_Load, so ChkLogin is called ahead of any code that reads
    /// Session["Member_UserID"].
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        MainCss = GetMainClass();

        SolneLia.Office.Member.List.ChkLogin();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Page.Title = lblTitle.Text = "确认订单";

        // Everything below runs only on the first GET; on the submit postback the grid rows,
        // labels and radio list rely on ViewState to keep what was bound here.
        if (!IsPostBack)
        {
            AddressDiv.InnerHtml = CreateAddress();
            PayListBind(rblPay);

            // Fixed once on the first GET and carried in ViewState, so the order saved on submit
            // and the inventory remarks written by AddInventory share this 14-digit,
            // second-precision number.
            ViewState["OrderNumber"] = DateTime.Now.ToString("yyyyMMddHHmmss");

            // Without a cart list the grid stays empty, and btnSubmit_Click's row count check then
            // reports no goods.
            if (Session["Cart_IDList"]!=null)
            {
                GridBind();
            }
        }
    }
    /// <summary>
    /// 绑定收款单类型
    /// </summary>
    /// <param name="rbl"></param>
    public static void PayListBind(RadioButtonList rbl)
    {
        // Only types 1 and 2 are offered; btnSubmit_Click treats 1 as paying from the member's
        // Powers balance and 2 as paying with Point.
        DataTable dt = SolneLia.Office.Sql.SqlQueryDS("select * from Sys_TypeID where TableName='Order_Payment' and ID in (1,2) order by ID asc").Tables[0];
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                rbl.Items.Add(new ListItem(dt.Rows[i]["TypeName_CHS"].ToString(), dt.Rows[i]["ID"].ToString()));
            }
            // The row with the lowest ID starts selected; with no rows the list stays empty.
            rbl.Items[0].Selected = true;
        }
    }
    /// <summary>
    /// 创建地址
    /// </summary>
    /// <returns></returns>
    private string CreateAddress()
    {
        // Builds the address card from the member's Member_List row; the card opens
        // MemberDetail.aspx on click. With no row or an empty Address, a placeholder card is shown
        // and the submit button is disabled and greyed, so no order can be placed until an address
        // is set.
        StringBuilder HTMLString = new StringBuilder();
        DataTable dt2 = SolneLia.Office.Sql.SqlQueryDS("select * from Member_List where pk_Member=" + Session["Member_UserID"].ToString()).Tables[0];
        if (dt2.Rows.Count > 0 && dt2.Rows[0]["Address"].ToString()!="")
        {
            HTMLString.Append("<table style=\"width:100%;\" onclick=\"openUrl('MemberDetail.aspx')\">");
            HTMLString.Append("<tr>");
            HTMLString.Append("<td style=\"width:20px;vertical-align:middle;\">");
            HTMLString.Append("<div style=\"width:35px; line-height:35px; border-radius:50px; background-image: linear-gradient(to right, #42A4FF , #6BB7FF); text-align:center\"><i class=\"icon iconfont\" style=\"font-size:15pt; color:#fff;\">&#xf0137;</i></div>");
            HTMLString.Append("</td>");
            HTMLString.Append("<td>");
            HTMLString.Append("<div style=\"padding:0px 10px 5px 10px; font-size:11pt;\">");
            HTMLString.Append(dt2.Rows[0]["FullName"].ToString() + "<span style=\"font-size:10pt; color:#BEBEBE; margin-left:10px;\">" + dt2.Rows[0]["Phone1"].ToString() + "</span>");
            HTMLString.Append("</div>");
            HTMLString.Append("<div style=\"padding:0px 10px; font-size:9pt; color:#333\">");
            HTMLString.Append(dt2.Rows[0]["Address"].ToString());
            HTMLString.Append("</div>");
            HTMLString.Append("</td>");
            HTMLString.Append("<td style=\"width:10px;vertical-align:middle;\">");
            HTMLString.Append("<i class=\"icon iconfont\" style=\"color:#BEBEBE;\">&#xf0116;</i>");
            HTMLString.Append("</td>");
            HTMLString.Append("</tr>");
            HTMLString.Append("</table>");

            ViewState["ContactName"] = dt2.Rows[0]["FullName"].ToString();
            ViewState["ContactPhone"] = dt2.Rows[0]["Phone1"].ToString();
            ViewState["ContactAddress"] = dt2.Rows[0]["Address"].ToString();
        }
        else
        {
            HTMLString.Append("<table style=\"width:100%;\" onclick=\"openUrl('MemberDetail.aspx')\">");
            HTMLString.Append("<tr>");
            HTMLString.Append("<td style=\"width:20px;vertical-align:middle;\">");
            HTMLString.Append("<div style=\"width:35px; line-height:35px; border-radius:50px; background-image: linear-gradient(to right, #42A4FF , #6BB7FF); text-align:center\"><i class=\"icon iconfont\" style=\"font-size:15pt; color:#fff;\">&#xf0137;</i></div>");
            HTMLString.Append("</td>");
            HTMLString.Append("<td>");
            HTMLString.Append("<div style=\"padding:0px 10px 5px 10px; font-size:11pt;\">");
            HTMLString.Append("暂无地址" + "<span style=\"font-size:10pt; color:#BEBEBE; margin-left:10px;\">" + "" + "</span>");
            HTMLString.Append("</div>");
            HTMLString.Append("<div style=\"padding:0px 10px; font-size:9pt; color:#333\">");
            HTMLString.Append("请先设置默认地址");
            HTMLString.Append("</div>");
            HTMLString.Append("</td>");
            HTMLString.Append("<td style=\"width:10px;vertical-align:middle;\">");
            HTMLString.Append("<i class=\"icon iconfont\" style=\"color:#BEBEBE;\">&#xf0116;</i>");
            HTMLString.Append("</td>");
            HTMLString.Append("</tr>");
            HTMLString.Append("</table>");

            btnSubmit.Enabled = false;
            btnSubmit.Attributes.Add("style", "width:100px; line-height:40px; background:#ccc; border-radius:50px; border:0px; font-size:10pt; margin:0px;");
            btnSubmit.Text = "提交订单";
        }
        return HTMLString.ToString();
    }
    private void GridBind()
    {


        // DataBind raises GridView1_RowDataBound for each row, which adds into Qty and Total, so
        // the labels can be set only after it. For example, one row at 5 × 2 gives lblQty "2" and
        // lblTotal "10.0". Rows must belong to the member, have StatusID 0 and be among the
        // session's cart ids.
        GridView1.ShowHeader = false;
        GridView1.DataSource = SolneLia.Office.Sql.SqlQueryDS("select * from View_Member_Cart where fk_Member=" + Session["Member_UserID"].ToString() + " and StatusID=0 and pk_Cart in ("+CartIdList()+") order by CreateDate desc").Tables[0];

        GridView1.DataBind();

        lblQty.Text = Qty.ToString();
        lblTotal.Text = Total.ToString("N1");
    }
    /// <summary>
    /// 购物车ID列表（仅整数）
    /// </summary>
    /// <returns></returns>
    private string CartIdList()
    {
        // Keeps only the comma-separated parts that parse as integers, so the result can be pasted
        // into an SQL in (...) list: "12, x,7" becomes "12,7". When nothing parses, "0" is
        // returned so the in (...) clause is never empty.
        StringBuilder ids = new StringBuilder();
        foreach (string part in Session["Cart_IDList"].ToString().Split(','))
        {
            int id;
            if (int.TryParse(part.Trim(), out id))
            {
                if (ids.Length > 0)
                {
                    ids.Append(",");
                }
                ids.Append(id);
            }
        }
        return ids.Length > 0 ? ids.ToString() : "0";
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // The image URL carries the label's path as the URL-encoded Base64 of its UTF-8 bytes,
        // with an 80 × 80 size.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ((Image)e.Row.FindControl("imgProduct")).ImageUrl = "../Files.aspx?image=" + Server.UrlEncode(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(((Label)e.Row.FindControl("lblImagePath")).Text))) + "&w=80&h=80";
            ((Label)e.Row.FindControl("lblPrice")).Text = Decimal.Parse(((Label)e.Row.FindControl("lblPrice")).Text).ToString("N1");
            ((Label)e.Row.FindControl("lblTotal1")).Text = ((Decimal.Parse(((Label)e.Row.FindControl("lblPrice")).Text) * int.Parse(((Label)e.Row.FindControl("lblQty1")).Text))).ToString("N1");

            // The price is reformatted to one decimal first, and the row total is computed from
            // that text times the quantity. Total therefore sums the totals as shown: price 5 and
            // quantity 2 give "5.0" and "10.0", with Qty += 2 and Total += 10.0.
            Qty += int.Parse(((Label)e.Row.FindControl("lblQty1")).Text);
            Total += decimal.Parse(((Label)e.Row.FindControl("lblTotal1")).Text);
        }
    }
    /// <summary>
    /// Holding SubmitLock across the check and the writes means a second submit of the same cart
    /// waits, then finds the cart rows already deleted and only shows the message. The order row is
    /// written before the items because its id keys them, and the cart rows are deleted last.
    /// Response.Redirect ends the request by throwing, which releases the lock as it leaves the
    /// block.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        //一次只提交一张订单，购物车已下单的商品不再下单
        lock (SubmitLock)
        if (GridView1.Rows.Count == 0 || !SolneLia.Office.Sql.IsExist("Member_Cart", "fk_Member", int.Parse(Session["Member_UserID"].ToString()), "StatusID=0 and pk_Cart in (" + CartIdList() + ")"))
        {
            // Reached when the grid has no rows or none of the session's cart ids still has a
            // StatusID 0 Member_Cart row for this member.
            Util.ShowMsg(this.Page, UpdatePanel1, "暂无商品");
        }
        else
        {

            int paytype = int.Parse(rblPay.SelectedValue);
            decimal powers = 0;
            decimal ponit = 0;

            //创建订单

            int memberid = 0;
            int sex = 0;
            // Defaults used when GetData finds no member; funds then stay zero, so any positive
            // total fails the balance or point check below.
            string membername = "散客";
            string memberphone = "";
            string membermobile = "";
            string memberemail = "";
            string memberaddress = "";
            string description = "";
            SolneLia.Office.Member.List pm = new SolneLia.Office.Member.List();
            pm.GetData(int.Parse(Session["Member_UserID"].ToString()));
            if (pm.pk_Member > 0)
            {
                memberid = pm.pk_Member;
                sex = pm.Sex;
                membername = pm.FullName;
                memberphone = pm.Phone1;
                membermobile = pm.Mobile;
                memberemail = pm.Email;
                memberaddress = pm.Address;
                powers = SolneLia.Office.String.ToDecimal(pm.Powers);
                ponit = pm.Point;
            }

            // The total is read back from lblTotal's one-decimal text, not recomputed from the
            // rows. Powers "100" against "10.0" passes, while Point 1 against "10.0" fails.
            // Returning here leaves nothing written.
            if (paytype == 1 && powers < SolneLia.Office.String.ToDecimal(lblTotal.Text.Trim()))
            {
                Util.ShowMsg(this.Page, UpdatePanel1, "余额不足");
                return;
            }
            if (paytype == 2 && ponit < SolneLia.Office.String.ToDecimal(lblTotal.Text.Trim()))
            {
                Util.ShowMsg(this.Page, UpdatePanel1, "积分不足");
                return;
            }

            //处理备注
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                //获取备注
                string remark = ((TextBox)(GridView1.Rows[i].FindControl("txtRemark"))).Text.Trim();
                // Each row adds "name×qty；", with "，备注：text" before the semicolon when a remark
                // was typed: rows A×2 with remark 红 and B×1 give "A×2，备注：红；B×1；".
                if (remark != "")
                {
                    remark = "，备注：" + remark;
                }
                description = description + ((Label)(GridView1.Rows[i].FindControl("lblProductName"))).Text + "×" + ((Label)(GridView1.Rows[i].FindControl("lblQty"))).Text.Trim() + remark + "；";
            }

            //保存订单
            SolneLia.Office.Order.List s = new SolneLia.Office.Order.List();
            s.fk_Customer = memberid;
            s.fk_Express = 0;
            s.fk_Contract = 0;
            s.fk_Invoice = 0;
            s.fk_User = 1;
            s.fk_Department = 1;
            s.TypeID = 6;
            s.StatusID = 0;
            s.OrderNumber = ViewState["OrderNumber"].ToString();
            s.TrackingNumber = "";
            s.CustomerName = membername;
            s.CustomerSex = sex;
            s.CustomerPhone1 = memberphone;
            s.CustomerPhone2 = "";
            s.CustomerQQ = "";
            s.CustomerEmail = memberemail;
            s.CustomerWX = membermobile;
            s.CustomerWW = "";
            s.ZipCode = "";
            s.Country = "";
            s.Province = "";
            s.City = "";
            s.County = "";
            s.Address = memberaddress;

            // The title is the first row's product name plus "..."; the row count check above
            // ensures row 0 exists.
            s.Title = ((Label)(GridView1.Rows[0].FindControl("lblProductName"))).Text + "...";
            s.Description = "";
            s.Remark = description;
            s.Note = "";

            s.Freight = 0;
            s.Premium = 0;
            // Amount is the same lblTotal value checked against the funds; the balance or points
            // are deducted further down in this handler.
            s.Amount = SolneLia.Office.String.ToDecimal(lblTotal.Text.Trim());
            s.Gross = 0;
            s.Currency = 0;
            s.fk_Account = paytype;
            s.IsPay = true;
            s.PayDate = DateTime.Now.ToString();
            s.ShipmentDate = DateTime.Now.ToString();
            s.ShipperCode = "";
            s.LogisticCode = string.Empty;
            s.LogisticInfo = string.Empty;
            s.Comments = "";
            s.IsAssess = false;
            s.EndDate = DateTime.Now.ToString();
            s.CreateUser = 1;
            s.CreateDate = DateTime.Now.ToString();
            s.ModifyUser = 0;
            s.ModifyDate = DateTime.Now.ToString();
            // InsertData's result is the new order id, used by the items and the notification URL.
            int orderid = s.InsertData();

            //保存订单详情
            SolneLia.Office.Order.Item si = new SolneLia.Office.Order.Item();
            // One Item object is reused for every row; each field is assigned again before
            // InsertData, so nothing carries over between rows. Amount is Price × Qty from the row
            // labels.
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                si.fk_Order = orderid;
                si.fk_Product = int.Parse(((Label)(GridView1.Rows[i].FindControl("lblfkID"))).Text);
                si.CategoryName = "";
                si.ProductName = ((Label)(GridView1.Rows[i].FindControl("lblProductName"))).Text;
                si.Number = "";
                si.Model = "";
                si.ImagePath = ((Label)(GridView1.Rows[i].FindControl("lblImagePath"))).Text;
                si.Price = SolneLia.Office.String.ToDecimal(((Label)(GridView1.Rows[i].FindControl("lblPrice"))).Text.Trim());
                si.Qty = SolneLia.Office.String.ToInt(((Label)(GridView1.Rows[i].FindControl("lblQty"))).Text.Trim());
                si.Amount = si.Price * si.Qty;
                si.Currency = 0;
                si.Unit = "";
                si.Remark = "";
                si.CreateUser = 1;
                si.CreateDate = DateTime.Now.ToString();
                si.ModifyUser = 0;
                si.ModifyDate = DateTime.Now.ToString();
                si.InsertData();

                //更新库存
                SolneLia.Office.Product.List pl = new SolneLia.Office.Product.List();
                // Stock is read, lowered by the ordered quantity and written back: stock 10 and
                // quantity 2 store 8, and AddInventory logs -2 with 8 remaining.
                pl.GetData(si.fk_Product);
                int qty = pl.Qty;
                qty = qty - si.Qty;
                pl.Qty = qty;
                pl.UpdateData(pl.pk_Product);

                //创建库存记录
                AddInventory(1, si.Qty, qty, si.fk_Product);

            }

            //会员充值记录
            if (paytype == 1)
            {
                // The ledger text shows the amount without decimals, so 10.0 becomes "10". Powers
                // is a string, so the new balance is written via ToString: "100" minus 10.0 gives
                // "90.0".
                BalanceLog(memberid, 1, s.Amount, "商城消费扣除" + s.Amount.ToString("N0") + "元");
                //更新账户余额
                pm.Powers = (powers - s.Amount).ToString();
                pm.UpdateData(pm.pk_Member);
            }
            else if (paytype == 2)
            {
                PointLog(memberid, 1, s.Amount, "商城消费扣除" + s.Amount.ToString("N0") + "积分");
                //更新账户积分
                pm.Point = ponit - s.Amount;
                // Point is numeric, so the total is subtracted directly: 50 - 10.0 leaves 40.0.
                pm.UpdateData(pm.pk_Member);
            }

            //清空已下单的购物车
            SolneLia.Office.Sql.SqlQuery("delete from Member_Cart where fk_Member=" + Session["Member_UserID"].ToString() + " and StatusID=0 and pk_Cart in (" + CartIdList()+")");
            //通知处理
            SolneLia.Office.Notice.Send.NotifyUser(1, 1, 1, 0, "您有新的订单", "新订单【" + s.OrderNumber + "】。", "../Order/Edit.aspx?id=" + SolneLia.Api.Text.Security.EncryptString(orderid.ToString()), false);
            Response.Redirect("OrderList.aspx");
        }
    }
    /// <summary>
    /// 记录充值账户余额
    /// </summary>
    /// <param name="memberId"></param>
    /// <param name="typeId"></param>
    /// <param name="amount"></param>
    /// <param name="desc"></param>
    private void BalanceLog(int memberId, int typeId, decimal amount, string desc)
    {
        // Adds one Member_Balance row. Amount2 is zero, so AmountTotal equals the amount passed
        // in.
        SolneLia.Office.Member.Balance r = new SolneLia.Office.Member.Balance();
        r.fk_Member = memberId;
        r.TypeID = typeId;
        r.StatusID = 0;
        r.Amount1 = amount;
        r.Amount2 = 0;
        r.AmountTotal = r.Amount1 + r.Amount2;
        r.Title = desc;
        r.Remark = string.Empty;
        r.CreateDate = DateTime.Now.ToString();
        r.CreateUserID = 1;
        r.ModifyDate = DateTime.Now.ToString();
        r.ModifyUserID = 0;
        r.InsertData();
    }
    /// <summary>
    /// 记录充值账户积分
    /// </summary>
    /// <param name="memberId"></param>
    /// <param name="typeId"></param>
    /// <param name="amount"></param>
    /// <param name="desc"></param>
    private void PointLog(int memberId, int typeId, decimal amount, string desc)
    {
        // Adds one Member_Point row; the caller passes TypeID 1 with a 扣除 title and updates the
        // member's Point itself.
        SolneLia.Office.Member.Point r = new SolneLia.Office.Member.Point();
        r.fk_Member = memberId;
        r.TypeID = typeId;
        r.StatusID = 0;
        r.Amount = amount;
        r.Title = desc;
        r.Remark = string.Empty;
        r.CreateDate = DateTime.Now.ToString();
        r.CreateUserID = 1;
        r.ModifyDate = DateTime.Now.ToString();
        r.ModifyUserID = 0;
        r.InsertData();
    }

    /// <summary>
    /// 创建库存记录
    /// </summary>
    /// <param name="typeId"></param>
    /// <param name="qty"></param>
    /// <param name="inventoryQty"></param>
    /// <param name="pid"></param>
    private void AddInventory(int typeId, int qty, int inventoryQty, int pid)
    {
        // Records a stock movement: Qty is stored negated, so ordering 2 logs -2, and InventoryQty
        // is the stock left after the deduction. The remark reads the order number from ViewState,
        // so it depends on Page_Load having stored it.
        SolneLia.Office.Product.Inventory r = new SolneLia.Office.Product.Inventory();
        r.fk_Product = pid;
        r.fk_User = 1;
        r.fk_Department = 1;
        r.TypeID = typeId;
        r.StatusID = 0;
        r.Title = string.Empty;
        r.Description = string.Empty;
        r.Qty = (-qty);
        r.InventoryQty = inventoryQty;
        r.DoDate = DateTime.Now.ToString();
        r.Remark = "订单出库，订单号【" + ViewState["OrderNumber"].ToString() + "】";
        r.CreateUser = 1;
        r.CreateDate = DateTime.Now.ToString();
        r.ModifyUser = 0;
        r.ModifyDate = DateTime.Now.ToString();
        r.InsertData();
    }
}
