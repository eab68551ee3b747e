/*
 * Renders a printable HTML summary of one order: the header details, a table of its items with
 * totals, and the payable amount and payment method. Page_Load decrypts the id query value into
 * ViewState on the first GET. CreateInfo reads that value back, loads the order and queries its
 * Order_Item rows directly.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;

using SolneLia;
using SolneLia.Api.Text;
using SolneLia.Office;
using SolneLia.Office.Sys;

public partial class Order_View : System.Web.UI.Page
{
    #region 加载

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["id"] != null)
            {

                this.ViewState["pk_Order"] = Security.DecryptString(Request.QueryString["id"]);

                ContentDiv.InnerHtml = CreateInfo();
            }
            
        }
    }


    private string CreateInfo()
    {
        

StringBuilder sb = new StringBuilder();

        SolneLia.Office.Order.List list = new SolneLia.Office.Order.List();
        // The order is loaded first because both the header text and the key for the item query
        // come from it.
        list.GetData(int.Parse(this.ViewState["pk_Order"].ToString()));


        sb.Append("<div id=\"print-wrap\">");

        sb.Append("<div style=\"padding:10px; border-bottom:dashed 1px #000; line-height:1.8em\">");
        // Header fields are HTML-encoded before they go into the markup.
        sb.Append("下单时间："+HttpUtility.HtmlEncode(list.CreateDate)+"<br />");
        sb.Append("订单编号：" + HttpUtility.HtmlEncode(list.OrderNumber) + "<br />");
        sb.Append("会员名称：" + HttpUtility.HtmlEncode(list.CustomerName) + "<br />");
        sb.Append("联系手机：" + HttpUtility.HtmlEncode(list.CustomerPhone1) + "<br />");
        sb.Append("配送地址：" + HttpUtility.HtmlEncode(list.Address));
        sb.Append("</div>");



        sb.Append("<div style=\"padding:10px; border-bottom:dashed 1px #000; line-height:1.8em\">");


        sb.Append("<table style=\"width:100%\">");
        sb.Append("<tr>");
        sb.Append("<td>");
        sb.Append("商品");
        sb.Append("</td>");
        sb.Append("<td>");
        sb.Append("数量");
        sb.Append("</td>");
        sb.Append("<td>");
        sb.Append("单价");
        sb.Append("</td>");
        sb.Append("<td>");
        sb.Append("总价");
        sb.Append("</td>");
        sb.Append("<td>");
        sb.Append("备注");
        sb.Append("</td>");
        sb.Append("</tr>");

        string sql = "select * from Order_Item where fk_Order=" + list.pk_Order;
        DataTable dt = Sql.SqlQueryDS(sql).Tables[0];
        decimal amount = 0;
        int qty = 0;
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The totals are recomputed from the rows as Price times Qty rather than read from
                // the order. Example: 2 at 10.00 and 1 at 5.50 give 3 items and 25.50, shown as
                // 25.5 with N1.
                amount = amount + decimal.Parse(dt.Rows[i]["Price"].ToString()) * decimal.Parse(dt.Rows[i]["Qty"].ToString());
                qty = qty + int.Parse(dt.Rows[i]["Qty"].ToString());

                sb.Append("<tr>");
                sb.Append("<td>");
                sb.Append(HttpUtility.HtmlEncode(dt.Rows[i]["ProductName"].ToString()));
                sb.Append("</td>");
                sb.Append("<td>");
                sb.Append(dt.Rows[i]["Qty"].ToString());
                sb.Append("</td>");
                sb.Append("<td>");
                // Prices and line totals are printed with one decimal; text columns are
                // HTML-encoded and numbers are not.
                sb.Append(decimal.Parse(dt.Rows[i]["Price"].ToString()).ToString("N1"));
                sb.Append("</td>");
                sb.Append("<td>");
                sb.Append((decimal.Parse(dt.Rows[i]["Price"].ToString()) * decimal.Parse(dt.Rows[i]["Qty"].ToString())).ToString("N1"));
                sb.Append("</td>");
                sb.Append("<td>");
                sb.Append(HttpUtility.HtmlEncode(dt.Rows[i]["Remark"].ToString()));
                sb.Append("</td>");
                sb.Append("</tr>");
            }
        }


        // The totals row leaves the price and remark cells blank; with no items it shows 0 and
        // 0.0.
        sb.Append("<tr>");
        sb.Append("<td>");
        sb.Append("合计");
        sb.Append("</td>");
        sb.Append("<td>");
        sb.Append(qty.ToString());
        sb.Append("</td>");
        sb.Append("<td>");
        sb.Append("");
        sb.Append("</td>");
        sb.Append("<td>");
        sb.Append(amount.ToString("N1"));
        sb.Append("</td>");
        sb.Append("<td>");
        sb.Append("");
        sb.Append("</td>");
        sb.Append("</tr>");

        sb.Append("</table>");

        sb.Append("</div>");

        sb.Append("<div style=\"padding:10px; line-height:1.8em\">");
        // The payable figure is the order's own Amount, shown separately from the summed line
        // total above. The payment name is looked up from fk_Account in the Order_Payment type
        // list with the CHS argument.
        sb.Append("应付："+list.Amount.ToString("N1")+"元<br />");
        sb.Append("支付："+TypeID.GetTypeName("Order_Payment", list.fk_Account.ToString(), "CHS"));
        sb.Append("</div>");



        sb.Append("</div>");

        return sb.ToString();
    }

    #endregion

}
