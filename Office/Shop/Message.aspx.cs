/*
 * Lists either system notices (query type=0) or the member's own messages, 20 rows at first.
 * ViewState["Top"] holds the row limit. lnbMore_Click raises it by 20 and re-renders the same list
 * from the top. Both renderers add a view-more row only when the query filled the limit exactly,
 * and show an empty-state image when nothing came back. Opening the message list marks all of the
 * member's messages read.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SolneLia.Api.Text;
using SolneLia.Office;
using SolneLia.Office.Member;

public partial class Default_Message : WebUI.Page
{
    public string MainCss;

    #region ## 页面载入 ##
    protected void Page_Init(object sender, EventArgs e)
    {
        MainCss = GetMainClass();
        List.ChkLogin();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Kept as a string, parsed back to a number for the more button and the row-count
            // test, and spliced into the TOP clause of both queries.
            this.ViewState["Top"] = "20";
            // Any type value other than "0", or no type at all, selects the personal messages.
            if (Request.QueryString["type"] != null && Request.QueryString["type"] == "0")
            {
                Title = lblTitle.Text = "系统公告";
                ListDiv.InnerHtml = CreateNotice();
            }
            else
            {
                Title = lblTitle.Text = "消息列表";
                ListDiv.InnerHtml = CreateMsg();
                // Runs after CreateMsg has built the list. It marks every message to the member
                // read, not only the rows shown, which empties the footer's unread badge.
                Sql.SqlQuery("update Member_Message set IsRead=1 where ReceiveUserID=" + Session["Member_UserID"].ToString());
            }

        }
    }
    #endregion

    #region ## 事件 ##
    protected void lnbMore_Click(object sender, EventArgs e)
    {
        // Example: 20 becomes 40, then 60 on the next click. The whole list is queried again and
        // replaces the old HTML rather than being appended.
        this.ViewState["Top"] = (20 + int.Parse(this.ViewState["Top"].ToString())).ToString();
        if (Request.QueryString["type"] != null && Request.QueryString["type"] == "0")
        {
            // The list type comes from the query string again on each click, so a postback keeps
            // showing the same kind of list.
            ListDiv.InnerHtml = CreateNotice();
        }
        else
        {
            ListDiv.InnerHtml = CreateMsg();
        }
    }
    #endregion

    #region ## 自定义方法 ##
    private string CreateNotice()
    {
        StringBuilder sb = new StringBuilder();
        ArrayList p = new ArrayList();
        p.Add(SqlHelper.CreateParameter("@TypeID", 0, SqlDbType.Int));
        // Notices are filtered to TypeID 0 and ordered by newest ModifyDate, though each row
        // displays its CreateDate.
        DataTable dt = SqlHelper.SqlQueryDS("select top " + this.ViewState["Top"].ToString() + " * from Notice_List where TypeID=@TypeID order by ModifyDate desc", p).Tables[0];
        sb.Append("<div id=\"prolist\" style='padding:10px; margin-top:-20px'>");
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<div class=\"date\">");
                // The date is shown to the minute, for example 2-digit month, day, hour and minute
                // after a 4-digit year.
                sb.Append(DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("yyyy-MM-dd HH:mm"));
                sb.Append("</div>");

                sb.Append("<div class=\"msg\">");
                sb.Append("<span class=\"list_info\">");
                sb.Append("<div style='color:#333; font-size:11pt; line-height:1.5em; margin-left:10px; padding-bottom:5px; font-weight:700;'>" + dt.Rows[i]["Title"].ToString() + "</div>");
                sb.Append("<div style='line-height:1.6em; margin-top:0px; margin-left:10px;'>");
                sb.Append("<span style='color:#999; margin-right:10px;'>" + dt.Rows[i]["Description"].ToString() + "</span>");

                sb.Append("</div>");
                sb.Append("</span>");
                sb.Append("</div>");

            }
            // A full page may mean more rows exist, so the view-more row appears; for example 20
            // of 20 shows it, 13 of 20 does not.
            if (dt.Rows.Count == int.Parse(this.ViewState["Top"].ToString()))
            {
                sb.Append("<div style='text-align:center; line-height:50px;' onclick=\"getMore();\">查看更多...</div>");
            }
        }
        else
        {
            // The empty-state image shows with no text, and no view-more row follows.
            sb.Append("<div style='text-align:center; padding:30px;'>");
            sb.Append("<img src=\"images/empty.png\" />");
            sb.Append("</div>");
        }
        sb.Append("</div>");
        return sb.ToString();
    }
    private string CreateMsg()
    {
        StringBuilder sb = new StringBuilder();
        ArrayList p = new ArrayList();
        p.Add(SqlHelper.CreateParameter("@ReceiveUserID", Session["Member_UserID"].ToString(), SqlDbType.Int));
        // Deleted messages (IsDeleted not 0) are excluded, and the newest CreateDate comes first.
        DataTable dt = SqlHelper.SqlQueryDS("select top " + this.ViewState["Top"].ToString() + " * from Member_Message where ReceiveUserID=@ReceiveUserID and IsDeleted=0 order by CreateDate desc", p).Tables[0];
        sb.Append("<div id=\"prolist\" style='padding:10px; margin-top:-20px'>");
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<div class=\"date\">");
                sb.Append(DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("yyyy-MM-dd HH:mm"));
                sb.Append("</div>");

                sb.Append("<div class=\"msg\">");
                sb.Append("<span class=\"list_info\">");
                // Title and Contents are HTML-encoded before going into the markup.
                sb.Append("<div style='color:#333; font-size:11pt; line-height:1.5em; margin-left:10px; padding-bottom:5px; font-weight:700;'>" + System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "</div>");
                sb.Append("<div style='line-height:1.6em; margin-top:0px; margin-left:10px;'>");
                sb.Append("<span style='color:#999; margin-right:10px;'>" + System.Web.HttpUtility.HtmlEncode(dt.Rows[i]["Contents"].ToString()) + "</span>");

                sb.Append("</div>");
                sb.Append("</span>");
                sb.Append("</div>");

            }
            // Same rule as for notices: the row appears only when the message count equals the
            // current limit.
            if (dt.Rows.Count == int.Parse(this.ViewState["Top"].ToString()))
            {
                sb.Append("<div style='text-align:center; line-height:50px;' onclick=\"getMore();\">查看更多...</div>");
            }
        }
        else
        {
            sb.Append("<div style='text-align:center; padding:30px;'>");
            sb.Append("<img src=\"images/empty.png\" />");
            sb.Append("</div>");
        }
        sb.Append("</div>");
        return sb.ToString();
    }
    #endregion
}
