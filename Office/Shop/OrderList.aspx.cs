/*
 * Lists the logged-in member's shop orders (TypeID 6) with their items, totals and
 * status-dependent action links, and carries out the action the member chooses. The status filter
 * is kept in Session as an SQL fragment, together with a tab index that SetCurrent uses to
 * highlight one of four tabs. The query string sets both on first load, and the four tab buttons
 * change them. CreateList reads the newest N orders, where N is kept in ViewState and grows by 20
 * with each "more" click, and loads each order's Order_Item rows. lnbSubmit_Click and
 * lnbSendPush_Click act on the order named in txtOrderID and txtOrderNum, with txtTypeID selecting
 * the action. They change its status, refund the member's balance or points through
 * BalanceLog/PointLog, and send notices.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using SolneLia.Office.Order;

public partial class Default_OrderList : WebUI.Page
{
    public string MainCss;

    protected void Page_Init(object sender, EventArgs e)
    {
        MainCss = GetMainClass();

        SolneLia.Office.Member.List.ChkLogin();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Set on every request, including postbacks.
        this.Title = lblTitle.Text = "我的订单";


        if (!IsPostBack)
        {
            if (Request.QueryString["statusId"] != null)
            {
                // statusId goes through ToInt and is written back as a number, so only a numeric
                // value reaches the SQL fragment.
                Session["MemberOrderWhere"] = " and StatusID=" + SolneLia.Office.String.ToInt(Request.QueryString["statusId"]).ToString();
                // The tab index is the status plus 2, matching lnbSearch2–4. For example,
                // statusId=1 gives " and StatusID=1" and tab "3". A status without a tab, such as
                // 3, gives "5", and SetCurrent then highlights no tab.
                Session["MemberOrderWhereCur"] = (SolneLia.Office.String.ToInt(Request.QueryString["statusId"]) + 2).ToString();
            }
            else
            {
                // Without a status in the query string, any earlier filter in the session is
                // cleared and tab 1 (all orders) is selected.
                Session["MemberOrderWhere"] = null;
                Session["MemberOrderWhereCur"] = "1";
            }

            // The page size starts at 20 and is stored as text; lnbMore_Click raises it.
            ViewState["Top"] = "20";
            ListDiv.InnerHtml = CreateList();
        }
    }

    private string CreateList()
    {
        // SetCurrent runs first so the highlighted tab always matches the filter used by this
        // query.
        SetCurrent();

        // The TypeID=6 condition is always applied. Every added fragment starts with " and " so
        // fragments can be appended in any order.
        string strWhere = " and TypeID=6";
        if (Session["MemberOrderWhere"] != null)
        {
            strWhere += Session["MemberOrderWhere"].ToString();
        }

        StringBuilder sb = new StringBuilder();
        System.Collections.ArrayList p = new System.Collections.ArrayList();
        p.Add(SolneLia.Office.SqlHelper.CreateParameter("@fk_Customer", Session["Member_UserID"].ToString(), SqlDbType.Int));
        if (txtKeyword.Text.Trim() != "")
        {
            // The keyword is bound as a parameter and added only when it is non-empty, so an empty
            // box applies no Description filter.
            strWhere += " and Description like '%'+@Description+'%'";
            p.Add(SolneLia.Office.SqlHelper.CreateParameter("@Description", txtKeyword.Text.Trim(), SqlDbType.NVarChar));
        }
        // ViewState["Top"] is set only by this class, always to a numeric string, before it is
        // concatenated into TOP.
        DataTable dt = SolneLia.Office.SqlHelper.SqlQueryDS("select top " + ViewState["Top"].ToString() + " * from Order_List where fk_Customer=@fk_Customer " + strWhere + " order by pk_Order desc", p).Tables[0];
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<div style=\"border-bottom:solid 1px #ddd; margin-top:10px;\">");
                sb.Append("<div style=\"padding:10px; background:#fff;\">");
                sb.Append("<b>" + dt.Rows[i]["OrderNumber"].ToString() + "</b>");
                sb.Append("&nbsp;<span style='font-size:8pt; color:#ccc;'>" + DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("yyyy-MM-dd HH:mm") + "</span>");
                sb.Append("<span style=\"float:right;\">" + SolneLia.Office.Sys.StatusID.GetStatusName("Order_List", dt.Rows[i]["StatusID"].ToString(), "CHS") + "</span>");
                sb.Append("</div>");

                sb.Append("<div style=\"background:#F5F5F5; padding:3px;\">");
                sb.Append("<table style=\"width:100%;\">");


                // Runs one item query for each order row, so the number of queries grows with the
                // number of orders shown.
                DataTable dtp = SolneLia.Office.Sql.SqlQueryDS("select * from Order_Item where fk_Order=" + dt.Rows[i]["pk_Order"].ToString()).Tables[0];
                decimal Amount = 0;
                if (dtp.Rows.Count > 0)
                {
                    for (int t = 0; t < dtp.Rows.Count; t++)
                    {
                        // The product ID is encrypted before it goes into the detail link.
                        string url = "ProductDetail.aspx?id=" + SolneLia.Api.Text.Security.EncryptString(dtp.Rows[t]["fk_Product"].ToString());

                        string imgSrc = dtp.Rows[t]["ImagePath"].ToString();
                        // Stored image paths are relative to ../Files/; an empty path falls back
                        // to a placeholder image.
                        if (imgSrc != "")
                        {
                            imgSrc = "../Files/" + imgSrc;
                        }
                        else
                            imgSrc = "images/no_image.jpg";

                        sb.Append("<tr onclick=\"openUrl('" + url + "');\">");
                        sb.Append("<td style=\"width:70px;\">");
                        sb.Append("<img src=\"" + imgSrc + "\" style=\"width:60px; height:60px;\" />");
                        sb.Append("</td>");
                        sb.Append("<td style=\"vertical-align:top; font-size:10pt;\">");
                        sb.Append(dtp.Rows[t]["ProductName"].ToString());
                        sb.Append("<div style=\"color:#ccc;\">" + dtp.Rows[t]["Remark"].ToString() + "</div>");
                        sb.Append("</td>");
                        sb.Append("<td style=\"width:70px; text-align:right; vertical-align:top; font-size:10pt;\">");
                        sb.Append("<small>¥</small> " + decimal.Parse(dtp.Rows[t]["Price"].ToString()).ToString("N1") + "<br />");
                        sb.Append("×" + decimal.Parse(dtp.Rows[t]["Qty"].ToString()).ToString("N0"));
                        sb.Append("</td>");
                        sb.Append("</tr>");

                        // The displayed total is recomputed from the items. For example, 2 × 12.5
                        // plus 1 × 3 shows as 28.0. Refunds in lnbSubmit_Click use the order's
                        // stored Amount instead.
                        Amount += decimal.Parse(dtp.Rows[t]["Price"].ToString()) * decimal.Parse(dtp.Rows[t]["Qty"].ToString());
                    }
                }
                sb.Append("</table>");
                sb.Append("</div>");

                sb.Append("<div style=\"padding:8px; background:#fff; text-align:right; border-bottom:solid 1px #eee; border-top:solid 1px #F5F5F5;\">");
                // The count is the number of item rows, not the sum of Qty; two rows with Qty 3
                // each show 2.
                sb.Append("共" + dtp.Rows.Count.ToString() + "件&nbsp;&nbsp;总价：<small>¥</small> " + Amount.ToString("N1") + "");
                sb.Append("</div>");

                // 按钮菜单
                sb.Append("<div style=\"padding:10px; background:#fff; text-align:right; overflow:auto;\">");
                // Status 0 offers cancel and "remind to ship", status 1 offers confirm receipt and
                // return, and status 3 offers confirm return. Every status gets the
                // contact-merchant link.
                int sid = int.Parse(dt.Rows[i]["StatusID"].ToString());
                if (sid == 0)
                {
                    sb.Append("<a href=\"javascript:;\" onclick=\"cancelOrder('" + dt.Rows[i]["pk_Order"].ToString() + "','" + dt.Rows[i]["OrderNumber"].ToString() + "');\"><span class=\"itembtn\">取消订单</span></a>");
                    sb.Append("<a href=\"javascript:;\" onclick=\"sendPush('" + dt.Rows[i]["pk_Order"].ToString() + "','" + dt.Rows[i]["OrderNumber"].ToString() + "');\"><span class=\"itembtn\">提醒发货</span></a>");
                }
                if (sid == 1)
                {
                    sb.Append("<a href=\"javascript:;\" onclick=\"completeOrder('" + dt.Rows[i]["pk_Order"].ToString() + "','" + dt.Rows[i]["OrderNumber"].ToString() + "');\"><span class=\"itembtn\">确认收货</span></a>");
                    sb.Append("<a href=\"javascript:;\" onclick=\"returnOrder('" + dt.Rows[i]["pk_Order"].ToString() + "','" + dt.Rows[i]["OrderNumber"].ToString() + "');\"><span class=\"itembtn\">退货</span></a>");
                }
                if (sid == 3)
                {
                    sb.Append("<a href=\"javascript:;\" onclick=\"completeReturn('" + dt.Rows[i]["pk_Order"].ToString() + "','" + dt.Rows[i]["OrderNumber"].ToString() + "');\"><span class=\"itembtn\">确认退货</span></a>");
                }
                sb.Append("<a href=\"Chat.aspx\"><span class=\"itembtn\">联系商家</span></a>");
                sb.Append("</div>");

                sb.Append("</div>");
            }

            // The "more" link appears only when the result filled all N rows. If exactly N orders
            // exist, it still shows, and clicking it returns the same rows.
            if (dt.Rows.Count == int.Parse(ViewState["Top"].ToString()))
            {
                sb.Append("<div style='text-align:center; line-height:50px;' onclick=\"getMore();\">查看更多...</div>");
            }
        }
        else
        {
            sb.Append("<div style='text-align:center; padding:30px; font-size:13pt;'>");
            sb.Append("<img src=\"images/empty.png\" />");
            sb.Append("<div style=\"padding:20px 0 5px 0;\"><b>您还没有相关的订单</b></div>");
            sb.Append("<div style=\"font-size:11pt; padding:5px 0; color:#999;\">可以去看看有哪些想买</div>");
            sb.Append("<div style=\"font-size:12pt; padding:10px 0;\"><a href=\"Product.aspx\"><span class=\"itembtn\" style=\"margin:0px;\">随便逛逛</span></a></div>");
            sb.Append("</div>");
        }
        return sb.ToString();
    }
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        ListDiv.InnerHtml = CreateList();
    }
    protected void lnbMore_Click(object sender, EventArgs e)
    {
        // Raises N by 20 (20, then 40, then 60) and re-queries the whole list rather than
        // appending to it.
        ViewState["Top"] = (20 + int.Parse(ViewState["Top"].ToString())).ToString();

        ListDiv.InnerHtml = CreateList();
    }
    protected void lnbSubmit_Click(object sender, EventArgs e)
    {
        if (txtOrderID.Text.Trim() != "" && txtTypeID.Text.Trim() != "")
        {
            List l = new List();
            l.GetData(SolneLia.Office.String.ToInt(txtOrderID.Text.Trim()));

            // Returns without a message when the order belongs to another customer.
            if (l.fk_Customer != int.Parse(Session["Member_UserID"].ToString()))
            {
                return;
            }

            SolneLia.Office.Member.List h = new SolneLia.Office.Member.List();
            h.GetData(l.fk_Customer);

            // Action "0" cancels an order in status 0 and moves it to 4. Action "1" sets status 2,
            // and action "2" sets status 3. Action "3" completes a return from status 3 and moves
            // it to 5. Only actions 0 and 3 check the current status first.
            if (txtTypeID.Text.Trim() == "0")
            {
                if (l.StatusID != 0)
                {
                    return;
                }
                l.StatusID = 4;

                // fk_Account 1 refunds to the balance and 2 refunds to points; any other value
                // changes the order status without a refund. The log entry is written before the
                // member record is updated.
                switch (l.fk_Account)
                {
                    case 1://余额
                        // Log type 0 is shown with a plus sign on the Balance and Point pages.
                        BalanceLog(h.pk_Member, 0, l.Amount, "商城消费退回" + l.Amount.ToString("N0") + "元");
                        // Powers is text, so it is converted, added to and converted back. For
                        // example, "100" with Amount 25 becomes "125".
                        h.Powers = (SolneLia.Office.String.ToDecimal(h.Powers) + l.Amount).ToString();
                        h.UpdateData(h.pk_Member);
                        break;
                    case 2://积分
                        PointLog(h.pk_Member, 0, l.Amount, "商城消费退回" + l.Amount.ToString("N0") + "积分");
                        h.Point = h.Point + l.Amount;
                        h.UpdateData(h.pk_Member);
                        break;
                }
                // 发送消息
                SendNotice("取消订单");
            }
            else if (txtTypeID.Text.Trim() == "1")
            {
                l.StatusID = 2;
            }
            else if (txtTypeID.Text.Trim() == "2")
            {
                l.StatusID = 3;

                // 发送消息
                SendNotice("订单退货");

            }
            else if (txtTypeID.Text.Trim() == "3")
            {
                if (l.StatusID != 3)
                {
                    return;
                }
                l.StatusID = 5;

                switch (l.fk_Account)
                {
                    case 1://余额
                        BalanceLog(h.pk_Member, 0, l.Amount, "商城消费退回" + l.Amount.ToString("N0") + "元");
                        h.Powers = (SolneLia.Office.String.ToDecimal(h.Powers) + l.Amount).ToString();
                        h.UpdateData(h.pk_Member);
                        break;
                    case 2://积分
                        PointLog(h.pk_Member, 0, l.Amount, "商城消费退回" + l.Amount.ToString("N0") + "积分");
                        h.Point = h.Point + l.Amount;
                        h.UpdateData(h.pk_Member);
                        break;
                }
            }

            // Saved for every action that did not return early.
            l.UpdateData(l.pk_Order);

            ListDiv.InnerHtml = CreateList();

            // Runs the client resetOrder function after the partial postback of UpdatePanel1.
            Util.RunScript(this.Page, UpdatePanel1, "resetOrder();");
        }
    }

    /// <summary>
    /// 余额流水
    /// </summary>
    private void BalanceLog(int memberId, int typeId, decimal amount, string desc)
    {
        // Amount2 is always 0, so AmountTotal, the value the Balance page shows, equals the
        // refunded amount.
        SolneLia.Office.Member.Balance u = new SolneLia.Office.Member.Balance();
        u.fk_Member = memberId;
        u.TypeID = typeId;
        u.StatusID = 0;
        u.Amount1 = amount;
        u.Amount2 = 0;
        u.AmountTotal = u.Amount1 + u.Amount2;
        u.Title = desc;
        u.Remark = string.Empty;
        u.CreateDate = DateTime.Now.ToString();
        u.CreateUserID = 1;
        u.ModifyDate = DateTime.Now.ToString();
        u.ModifyUserID = 0;
        u.InsertData();
    }    

    /// <summary>
    /// 积分流水
    /// </summary>
    private void PointLog(int memberId, int typeId, decimal amount, string desc)
    {
        // Amount is the column the Point page reads for each entry.
        SolneLia.Office.Member.Point u = new SolneLia.Office.Member.Point();
        u.fk_Member = memberId;
        u.TypeID = typeId;
        u.StatusID = 0;
        u.Amount = amount;
        u.Title = desc;
        u.Remark = string.Empty;
        u.CreateDate = DateTime.Now.ToString();
        u.CreateUserID = 1;
        u.ModifyDate = DateTime.Now.ToString();
        u.ModifyUserID = 0;
        u.InsertData();
    }

    protected void lnbSearch1_Click(object sender, EventArgs e)
    {
        // Each tab button pairs a status fragment with its tab index, matching the values
        // Page_Load derives from statusId.
        Session["MemberOrderWhere"] = null;
        Session["MemberOrderWhereCur"] = "1"; 
        ListDiv.InnerHtml = CreateList();
    }
    protected void lnbSearch2_Click(object sender, EventArgs e)
    {
        Session["MemberOrderWhere"] = " and StatusID=0";
        Session["MemberOrderWhereCur"] = "2"; 
        ListDiv.InnerHtml = CreateList();
    }
    protected void lnbSearch3_Click(object sender, EventArgs e)
    {
        Session["MemberOrderWhere"] = " and StatusID=1";
        Session["MemberOrderWhereCur"] = "3"; 
        ListDiv.InnerHtml = CreateList();
    }
    protected void lnbSearch4_Click(object sender, EventArgs e)
    {
        Session["MemberOrderWhere"] = " and StatusID=2";
        Session["MemberOrderWhereCur"] = "4"; 
        ListDiv.InnerHtml = CreateList();
    }

    private void SetCurrent()
    {
        // All four tabs are cleared first, so at most one is marked "cur".
        lnbSearch1.CssClass = "";
        lnbSearch2.CssClass = "";
        lnbSearch3.CssClass = "";
        lnbSearch4.CssClass = "";
        if (Session["MemberOrderWhereCur"] != null)
        {
            switch (Session["MemberOrderWhereCur"].ToString())
            {
                case "1":
                    lnbSearch1.CssClass = "cur";
                    break;
                case "2":
                    lnbSearch2.CssClass = "cur";
                    break;
                case "3":
                    lnbSearch3.CssClass = "cur";
                    break;
                case "4":
                    lnbSearch4.CssClass = "cur";
                    break;
            }
        }
        else
        {
            // With no stored index, the "all orders" tab is highlighted.
            lnbSearch1.CssClass = "cur";
        }
    }

    #region 提醒发货
    protected void lnbSendPush_Click(object sender, EventArgs e)
    {
        // Session["HasSend"] is set after the first reminder, so a session can send only one
        // reminder, whatever the order. Later clicks, and clicks with empty fields, only show the
        // "already reminded" message.
        if (txtOrderID.Text.Trim() != "" && txtOrderNum.Text.Trim() != "" && Session["HasSend"] == null)
        {
            SendNotice("订单发货");

            ListDiv.InnerHtml = CreateList();

            txtOrderNum.Text = "";
            txtOrderID.Text = "";

            Util.ShowMsg(this.Page, UpdatePanel1, "提醒发送成功");
            Session["HasSend"] = true;
        }
        else
        {
            Util.ShowMsg(this.Page, UpdatePanel1, "已经提醒商家，请耐心等候");
        }
    }
    #endregion

    private void SendNotice(string typeName)
    {
        string message = "";
        switch (typeName)
        {
            case "订单发货":
                // The message text comes from txtOrderNum. An unrecognised typeName leaves the
                // message empty.
                message = "订单号【" + txtOrderNum.Text.Trim() + "】提醒发货。";
                break;
            case "取消订单":
                message = "订单号【" + txtOrderNum.Text.Trim() + "】取消订单。";
                break;
            case "订单退货":
                message = "订单号【" + txtOrderNum.Text.Trim() + "】要求退货。";
                break;
        }

        // The order ID is encrypted into the link to the order edit page sent with the notice.
        SolneLia.Office.Notice.Send.NotifyUser(1, 1, 1, 0, typeName, message, "../Order/Edit.aspx?id=" + SolneLia.Api.Text.Security.EncryptString(txtOrderID.Text.Trim()), false);
    }
}
