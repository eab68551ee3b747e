/*
 * Lists the stored messages with one member page by page, with an optional keyword filter on the
 * message text. Page_Load decrypts the member key, caches both display names and the sort settings
 * in view state, and renders. The pager and search handlers only re-render through CreateChat,
 * which builds the WebPager query from those view state values and the keyword box.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Text;
using System.Data;
using SolneLia.Office.User;
using SolneLia.Api.Text;
using SolneLia.Api.UI;
using SolneLia.Office;
using SolneLia.Office.Member;
using Member = SolneLia.Office.Member;

public partial class Chat_History : MyPage
{
    public string MainCss;
    protected void Page_Init(object sender, EventArgs e)
    {
        if (Session["UserID"] == null)
        {
            Response.Redirect("Login.aspx");
        }

        SolneLia.Office.User.List mo = new SolneLia.Office.User.List();
        mo.GetData(int.Parse(Session["UserID"].ToString()));
        MainCss = "<link href=\"Css/" + mo.Skin + ".css?v=1\" rel=\"stylesheet\" />";
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // There is no postback check. On a pager or search postback this runs first, and then the
        // handler renders again with the same view state.
        if (Request.QueryString["id"] != null)
        {
            ViewState["pk_Member"] = Security.DecryptString(Request.QueryString["id"]);

            Member.List ml = new Member.List();
            ml.GetData(int.Parse(ViewState["pk_Member"].ToString()));
            ViewState["YourName"] = ml.FullName;

            SolneLia.Office.User.List mu = new SolneLia.Office.User.List();
            mu.GetData(int.Parse(Session["UserID"].ToString()));
            ViewState["MyName"] = mu.FullName;

            ViewState["OrderByKey"] = "pk_Chat";
            // The flag is stored as a bool and read back in CreateChat through bool.Parse of its
            // string form.
            ViewState["OrderByType"] = true;
            ChatHistory.InnerHtml = CreateChat();
        }
    }
    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        ChatHistory.InnerHtml = CreateChat();
    }
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        ChatHistory.InnerHtml = CreateChat();
    }
    /// <summary>
    /// Make Chat Content
    /// </summary>
    private string CreateChat()
    {
        StringBuilder sb = new StringBuilder();
        WebPager wp = new WebPager(ListPager);
        wp.PageSize = 20;
        wp.ConnStr = Connection.ConnString();
        wp.TableName = "Member_Chat";
        wp.strGetFields = "*";
        // Only rows with TypeID 0 for this member are listed, 20 per page.
        string where = "TypeID=0 and fk_Member=" + ViewState["pk_Member"].ToString();

        if (txtKeyword.Text.Trim() != "")
        {
            // The keyword passes through CheckSql.Filter and is wrapped in % on both sides, so it
            // can match anywhere in Contents.
            string keyword = CheckSql.Filter(txtKeyword.Text.Trim());
            where += " and (Contents like '%" + keyword + "%')";
        }

        wp.where = where;
        wp.fldName = ViewState["OrderByKey"].ToString();
        wp.OrderType = bool.Parse(ViewState["OrderByType"].ToString());

        ListPager.NumericButtonCount = 5;
        DataTable dt = wp.GetTable();
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<div style='padding:10px; border-bottom:solid 1px #eee; background:#fff;'>");
                // The sender name is chosen by comparing ReplyUser with the signed-in user, as on
                // the chat page. Contents are written without turning newlines into breaks.
                if (dt.Rows[i]["ReplyUser"].ToString() == Session["UserID"].ToString())
                {
                    sb.Append("<div><span style='color:#999; font-size:8pt;'>【" + dt.Rows[i]["CreateDate"].ToString() + "】</span><span style=\"color:#008000\">" + ViewState["MyName"].ToString() + "</span>：" + dt.Rows[i]["Contents"].ToString() + "</div>");
                }
                else
                {
                    sb.Append("<div><span style='color:#999; font-size:8pt;'>【" + dt.Rows[i]["CreateDate"].ToString() + "】</span><span style=\"color:#008000\">" + ViewState["YourName"].ToString() + "</span>：" + dt.Rows[i]["Contents"].ToString() + "</div>");
                }
                
                sb.Append("</div>");
            }
        }
        else
        {
            // An empty result, including a keyword with no match, shows a placeholder line
            // instead.
            sb.Append("<div style='text-align:center; line-height:50px;'>暂无记录</div>");
        }

        return sb.ToString();
    }
}
