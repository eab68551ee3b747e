/*
 * Shows the logged-in member's chat messages as a paged list, optionally filtered by a keyword in
 * the message text. On the first request, the member's name and the name of user 1 are stored in
 * ViewState, so later postbacks can label messages without reloading either record. CreateList
 * configures a WebPager bound to the ListPager control to read Member_Chat rows with TypeID 0 for
 * this member, keyed on pk_Chat. It then writes each message with one of the two cached names.
 * Page changes and the search button both rebuild the list from the current keyword.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Default_ChatHistory : WebUI.Page    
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
        this.Title = lblTitle.Text = "历史记录";
        
        if (!IsPostBack)
        {
            hlBack.NavigateUrl = "javascript:history.back(-1)";

            // The other party is always user 1. The ID is stored as a boxed int so the (int) cast
            // below can unbox it; storing it as a string would make that cast throw.
            ViewState["UserID"] = 1;

            SolneLia.Office.Member.List mbr = new SolneLia.Office.Member.List();
            mbr.GetData(int.Parse(Session["Member_UserID"].ToString()));
            ViewState["MyName"] = mbr.FullName;

            SolneLia.Office.User.List usr = new SolneLia.Office.User.List();
            usr.GetData((int)ViewState["UserID"]);
            ViewState["YourName"] = usr.FullName;

            // The names are cached in ViewState before the first CreateList call, because
            // CreateList reads both names with ToString.
            ListDiv.InnerHtml = CreateList();
        }
    }

    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        // Rebuilding through CreateList lets the pager, which wraps ListPager, fetch the rows for
        // the newly selected page.
        ListDiv.InnerHtml = CreateList();
    }

    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        ListDiv.InnerHtml = CreateList();
    }

    private string CreateList()
    {
        SolneLia.Api.UI.WebPager pager = new SolneLia.Api.UI.WebPager(ListPager);
        pager.PageSize = 20;
        pager.ConnStr = SolneLia.Office.Connection.ConnString();
        pager.TableName = "Member_Chat";
        pager.strGetFields = "*";

        // This clause is built as text rather than with parameters. The member ID is taken from
        // the session, and the keyword passes through CheckSql.Filter before it is inserted into
        // the LIKE pattern.
        string strWhere = "TypeID=0 and fk_Member=" + Session["Member_UserID"].ToString();
        if (txtKeyword.Text.Trim() != "")
        {
            string keyword = SolneLia.Api.Text.CheckSql.Filter(txtKeyword.Text.Trim());
            strWhere += " and (Contents like '%" + keyword + "%')";
        }
        pager.where = strWhere;
        // pk_Chat is the key field the pager uses for ordering. OrderType selects the direction.
        pager.fldName = "pk_Chat";
        pager.OrderType = true;


        // Limits the pager to at most five numbered page buttons at a time.
        ListPager.NumericButtonCount = 5;

        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        DataTable dt = pager.GetTable();
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<div style='padding:10px; border-bottom:solid 1px #eee; background:#fff;'>");
                // ReplyUser "0" marks a message written by the member, so it is labelled with
                // MyName. Any other value is labelled with YourName.
                if (dt.Rows[i]["ReplyUser"].ToString() == "0")
                {
                    // CreateDate is printed in its default string form, so its format follows the
                    // server culture, unlike the fixed formats on the other list pages.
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
            // When no rows match, only an empty-state image is shown.
            sb.Append("<div class=\"empty\"><img src=\"Images/empty.png\" /></div>");
        }
        return sb.ToString();
    }
}
