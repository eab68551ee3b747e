/*
 * Builds the signed-in member's favorites list as HTML and lets the member filter it by product
 * name or delete an entry. CreateList renders the list in all three cases: first load, search and
 * delete. Each time it reads the member id from the session and the keyword from txtKeyword. A
 * delete takes the favorite id from txtFavID and removes the row only when it belongs to the
 * session member, then re-renders the list.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SolneLia.Api.Text;
using SolneLia.Office;
using SolneLia.Office.Member;

public partial class Default_Favorite : WebUI.Page
{
    public string MainCss;

    #region ## 页面载入 ##
    protected void Page_Init(object sender, EventArgs e)
    {
        MainCss = GetMainClass();
        // The login check runs in Init, ahead of Page_Load and the click handlers, which all read
        // Session["Member_UserID"].
        List.ChkLogin();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Title = lblTitle.Text = "我的收藏";
        // On postbacks the list is rebuilt only by the search and delete handlers.
        if (!IsPostBack)
        {
            ListDiv.InnerHtml = CreateList();
        }
    }
    private string CreateList()
    {
        StringBuilder sb = new StringBuilder();
        DataTable dt = new DataTable();
        ArrayList p = new ArrayList();
        p.Add(SqlHelper.CreateParameter("@fk_Member", Session["Member_UserID"].ToString(), SqlDbType.Int));
        // An empty keyword gives the pattern '%%', so every favorite of the member matches; rows
        // come newest CreateDate first.
        p.Add(SqlHelper.CreateParameter("@ProductName", txtKeyword.Text.Trim(), SqlDbType.NVarChar));
        dt = SqlHelper.SqlQueryDS("select * from View_Member_Favorite where fk_Member=@fk_Member and ProductName like '%'+@ProductName+'%' order by CreateDate desc", p).Tables[0];
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<div style='height:80px; position:relative; border-bottom:solid 1px #eee; padding:15px 10px 10px 10px;'>");

                // The detail link carries fk_ID passed through Security.EncryptString, not the raw
                // id.
                sb.Append("<a href=\"ProductDetail.aspx?id=" + Security.EncryptString(dt.Rows[i]["fk_ID"].ToString()) + "\">");
                sb.Append("<span class=\"list_img\">");
                sb.Append("<img data-original=\"../Files/" + dt.Rows[i]["ImagePath"].ToString() + "\" class=\"lazy\" style='width:90px;height:75px;' />");
                sb.Append("</span>");
                sb.Append("<span class=\"list_info\">");
                sb.Append("<span class='title' style=\"font-size:11pt;\">" + HttpUtility.HtmlEncode(dt.Rows[i]["ProductName"].ToString()) + "</span>");
                sb.Append("<div>");
                sb.Append("<div style='color:#FC5A41; font-size:13pt; padding-top:10px;'>￥" + SolneLia.Office.String.ToDecimal(dt.Rows[i]["Price"].ToString()).ToString("N2") + "</div>");
                sb.Append("</div>");
                sb.Append("</span>");
                sb.Append("</a>");

                string pname = dt.Rows[i]["ProductName"].ToString();
                // Only the name handed to delFav is shortened; for example, a 25-character name
                // becomes its first 20 characters followed by "...".
                if (pname.Length > 20)
                {
                    pname = pname.Substring(0, 20) + "...";
                }
                // The name is JavaScript-encoded and then attribute-encoded because it sits in a
                // quoted script argument inside a double-quoted onclick attribute. pk_Favorite
                // goes in unquoted as a number.
                sb.Append("<div onclick=\"delFav(" + dt.Rows[i]["pk_Favorite"].ToString() + ",'" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(pname)) + "');\" class='deldiv' style='position:absolute; right:10px; bottom:10px;'>删除</div>");
                sb.Append("</div>");
            }
        }
        else
        {
            sb.Append("<div style='text-align:center; padding:30px; font-size:13pt;'>");
            sb.Append("<img src=\"images/empty.png\" />");
            sb.Append("<div style=\"padding:20px 0 5px 0;\"><b>您还没有相关的收藏</b></div>");
            sb.Append("<div style=\"font-size:11pt; padding:5px 0; color:#999;\">可以去看看有哪些想买</div>");
            sb.Append("<div style=\"font-size:12pt; padding:10px 0;\"><a href=\"Product.aspx\"><span class=\"itembtn\" style=\"margin:0px;\">随便逛逛</span></a></div>");
            sb.Append("</div>");
        }
        return sb.ToString();
    }
    #endregion

    #region ## 事件 ##
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        ListDiv.InnerHtml = CreateList();
    }
    protected void lnbDelete_Click(object sender, EventArgs e)
    {
        // An empty id field does nothing.
        if (txtFavID.Text.Trim() != "")
        {
            Favorite fa = new Favorite();
            fa.GetData(int.Parse(txtFavID.Text.Trim()));
            // Ids are compared as strings. When fk_Member differs from the session member, nothing
            // is deleted, but the field is still cleared.
            if (fa.fk_Member.ToString() == Session["Member_UserID"].ToString())
            {
                fa.DeleteData(fa.pk_Favorite);
                // The script to hide DelPanel is registered through UpdatePanel1 before the list
                // is rebuilt.
                Util.RunScript(this, UpdatePanel1, "document.getElementById('DelPanel').style.display='none';");
                ListDiv.InnerHtml = CreateList();
            }
            // Cleared in both branches, so the id is not sent again with the next postback.
            txtFavID.Text = "";
        }
    }
    #endregion
}
