/*
 * Shows the member's browsing history, newest first, filtered by the keyword box, and lets a
 * single entry be removed. CreateList queries View_Member_History_Merge by the session member ID
 * and keyword and builds the HTML for ListDiv. The first load, the search button and a delete all
 * rebuild the list this way. A delete reads the entry ID that page script places in txtFavID,
 * removes that member's row from Member_History, hides DelPanel, then redraws the list and clears
 * the box.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

public partial class Default_History : WebUI.Page
{
    public string MainCss;

    protected void Page_Init(object sender, EventArgs e)
    {
        MainCss = GetMainClass();

        SolneLia.Office.Member.List.ChkLogin();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Page.Title = lblTitle.Text = "我的足迹";

        if (!IsPostBack)
        {
            ListDiv.InnerHtml = CreateList();
        }
    }
    private string CreateList()
    {
        //获取我的足迹
        StringBuilder HTMLString = new StringBuilder();
        DataTable dt = new DataTable();
        ArrayList InputParam = new ArrayList();

        // An empty keyword turns the filter into LIKE '%%', which matches every non-null
        // ProductName.
        InputParam.Add(SolneLia.Office.SqlHelper.CreateParameter("@fk_Member", Session["Member_UserID"].ToString(), SqlDbType.Int));
        InputParam.Add(SolneLia.Office.SqlHelper.CreateParameter("@ProductName", txtKeyword.Text.Trim(), SqlDbType.NVarChar));
        dt = SolneLia.Office.SqlHelper.SqlQueryDS("select * from View_Member_History_Merge where fk_Member=@fk_Member and ProductName like '%'+@ProductName+'%' order by CreateDate desc", InputParam).Tables[0];
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                HTMLString.Append("<div style='height:80px; position:relative; border-bottom:solid 1px #eee; padding:15px 10px 10px 10px;'>");
                // The product link carries the encrypted fk_ID, while the delete handler below
                // receives the plain value.
                HTMLString.Append("<a href=\"ProductDetail.aspx?id=" + SolneLia.Api.Text.Security.EncryptString(dt.Rows[i]["fk_ID"].ToString()) + "\">");
                HTMLString.Append("<span class=\"list_img\">");
                // The image path goes in data-original with no src attribute, next to the lazy
                // class.
                HTMLString.Append("<img data-original=\"../Files/" + dt.Rows[i]["ImagePath"].ToString() + "\" class=\"lazy\" style='width:90px;height:75px;' />");
                HTMLString.Append("</span>");
                HTMLString.Append("<span class=\"list_info\">");
                HTMLString.Append("<span class='title' style=\"font-size:11pt;\">" + dt.Rows[i]["ProductName"].ToString() + "</span>");
                HTMLString.Append("<div>");
                // The price is rendered with two decimals, so 12.5 shows as ￥12.50.
                HTMLString.Append("<div style='color:#FC5A41; font-size:13pt; padding-top:10px;'>￥" + SolneLia.Office.String.ToDecimal(dt.Rows[i]["Price"].ToString()).ToString("N2") + "</div>");
                HTMLString.Append("</div>");
                HTMLString.Append("</span>");
                HTMLString.Append("</a>");
                string title = dt.Rows[i]["ProductName"].ToString();
                // This title is used only as the delFav argument. A 25-character name becomes its
                // first 20 characters plus "...", 23 in all.
                if (title.Length > 20)
                {
                    title = title.Substring(0, 20)+"...";
                }
                // CreateDate is re-parsed from its string form and shown to the minute, for
                // example 2020-01-05 14:30.
                HTMLString.Append("<div style='position:absolute; left:110px; bottom:15px; color:#ccc'><i class=\"icon iconfont\">&#xf01f0;</i> " + DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("yyyy-MM-dd HH:mm") + "</div>");
                // delFav gets the numeric fk_ID and the shortened title in single quotes, and the
                // client side then fills txtFavID for lnbDelete_Click.
                HTMLString.Append("<div onclick=\"delFav("+ dt.Rows[i]["fk_ID"].ToString() + ",'"+ title + "');\" class='deldiv' style='position:absolute; right:10px; bottom:10px;'>删除</div>");
                HTMLString.Append("</div>");
            }
        }
        else
        {
            // When there are no rows, an empty-state block with a link to Product.aspx is shown
            // instead.
            HTMLString.Append("<div style='text-align:center; padding:30px; font-size:13pt;'>");
            HTMLString.Append("<img src=\"images/empty.png\" />");
            HTMLString.Append("<div style=\"padding:20px 0 5px 0;\"><b>您还没有任何足迹</b></div>");
            HTMLString.Append("<div style=\"font-size:11pt; padding:5px 0; color:#999;\">可以去看看有哪些想买</div>");
            HTMLString.Append("<div style=\"font-size:12pt; padding:10px 0;\"><a href=\"Product.aspx\"><span class=\"itembtn\" style=\"margin:0px;\">随便逛逛</span></a></div>");
            HTMLString.Append("</div>");
        }

        return HTMLString.ToString();
    }
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        // Rebuilding on a postback applies whatever keyword is currently in txtKeyword.
        ListDiv.InnerHtml = CreateList();
    }
    protected void lnbDelete_Click(object sender, EventArgs e)
    {
        if (txtFavID.Text.Trim() != "")
        {
            int favId;
            // A non-integer ID skips the delete, but the panel is still hidden and the list
            // redrawn.
            if (int.TryParse(txtFavID.Text.Trim(), out favId))
            {
                // Because the delete is filtered by the session member as well, only that member's
                // history row with this fk_ID is removed.
                SolneLia.Office.Sql.SqlQuery("delete from Member_History where fk_Member=" + int.Parse(Session["Member_UserID"].ToString()) + " and fk_ID=" + favId);
            }

            Util.RunScript(this.Page, UpdatePanel1, "document.getElementById('DelPanel').style.display='none';");

            ListDiv.InnerHtml = CreateList();
            // Clearing the box keeps a later postback from acting on the same ID again.
            txtFavID.Text = "";
        }

    }
}
