/*
 * Lists the Member_RoomSet records as HTML blocks, under a tab bar of room types read from
 * Sys_TypeID. On the first request, Page_Load builds both the tabs and the list. The list reads
 * its keyword and type filters only from the q and typeId query-string values, so the search
 * button redirects instead of filtering in place. Timer1_Tick rebuilds the list on each tick.
 * Page_Init and the tick both send a session that has no UserID to the info page.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections;
using Wuqi.Webdiyer;
using SolneLia.Api.UI;
using SolneLia.Office;
using SolneLia.Api.Text;
public partial class Trade_Room : MyPage
{
    protected void Page_Init(object sender, EventArgs e)
    {
        // Runs before Page_Load, so a request with no UserID in session is redirected before any
        // query runs.
        if (Session["UserID"] == null)
        {
            Response.Redirect("~/Commons/Info.aspx?type=2");
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            string nav = CreateNav();
            // The current tab is marked only when the request's file name, compared
            // case-insensitively, is Room.
            if(System.IO.Path.GetFileNameWithoutExtension(HttpContext.Current.Request.FilePath).ToLower() == "room")
            {
                // Each tab's class is 'cur-' plus its type ID, so typeId=3 turns 'cur-3' into
                // 'cur'. With no typeId the concatenation gives 'cur-', which matches the
                // all-types tab.
                nav = nav.Replace("cur-" + Request.QueryString["typeId"], "cur");
            }
            this.NavDiv.InnerHtml = nav;
            if (Request.QueryString["q"] != null)
            {
                // Puts the keyword back into the box after the redirect from btnSearch_Click.
                this.txtKeyword.Text = Request.QueryString["q"];
            }
            this.ListDiv.InnerHtml = CreateList();
        }
    }
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        // The timer keeps posting back after the session ends, so the session check is repeated
        // here.
        if (Session["UserID"] == null)
        {
            Response.Redirect("~/Commons/Info.aspx?type=2");
        }
        this.ListDiv.InnerHtml = CreateList();
    }
    //Nav, create element
    private string CreateNav()
    {
        StringBuilder sb = new StringBuilder();
        DataTable dt = SolneLia.Office.Sql.SqlQueryDS("select * from Sys_TypeID where TableName='Member_RoomSet' order by ID asc").Tables[0];
        // One tab per type, plus the all-types tab.
        int navCount = dt.Rows.Count + 1;
        // Both operands are int, so the division truncates: with two types, navCount is 3 and each
        // tab gets 26%.
        decimal navWidth = 80 / navCount;
        sb.Append("<li class=\"cur-\" style=\"width:" + navWidth + "%\"><a href=\"Room.aspx\"><span>全部</span></a></li>");
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<li class=\"cur-" + dt.Rows[i]["ID"].ToString() + "\" style=\"width:" + navWidth + "%\"><a href=\"Room.aspx?typeId="+ dt.Rows[i]["ID"].ToString() +"\"><span>" + dt.Rows[i]["TypeName_CHS"].ToString() + "</span></a></li>");
            }
        }
        return sb.ToString();
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Filtering goes through the query string so that CreateList, the tab highlight and later
        // timer ticks all see the same keyword.
        Response.Redirect("Room.aspx?q=" + txtKeyword.Text.Trim());
    }

    //Create list, wether by url q or typeId
    private string CreateList()
    {
        StringBuilder sb = new StringBuilder();
        // Starting from 1=1 lets each optional filter be appended with ' and', whether or not
        // another filter came before it.
        string where = "1=1";
        ArrayList list = new ArrayList();
        if (Request.QueryString["q"] != null)
        {
            where += " and Title like '%'+@Title+'%'";
            list.Add(
                SqlHelper.CreateParameter(
                    "@Title",
                    CheckSql.Filter(Request.QueryString["q"]),
                    SqlDbType.NVarChar
                )
            );
        }
        if (Request.QueryString["typeId"] != null)
        {
            where += " and TypeID=@TypeID";
            list.Add(
               SqlHelper.CreateParameter(
                   "@TypeID",
                   CheckSql.Filter(Request.QueryString["typeId"]),
                   SqlDbType.Int
               )
           );
        }
        // Rows with higher StatusID values come first, then newer records by pk_Set.
        DataTable dt = SqlHelper.SqlQueryDS("select * from Member_RoomSet where " + where + " order by StatusID desc,pk_Set desc",list).Tables[0];
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<div class=\"list-item\">");
                // The status icon is picked by StatusID; for example, StatusID 2 loads
                // images/status_2.png.
                sb.Append("<div class=\"list-item-status\"><img src=\"images/status_" + dt.Rows[i]["StatusID"].ToString() + ".png\" /></div>");
                // A null LastUse becomes an empty string through ToString, so that case shows the
                // placeholder text instead of a parsed time.
                if (dt.Rows[i]["LastUse"].ToString() != "")
                {
                    sb.Append("<div class=\"list-item-time\">" + DateTime.Parse(dt.Rows[i]["LastUse"].ToString()).ToString("MM-dd HH:mm") + "</div>");
                }
                else
                {
                    sb.Append("<div class=\"list-item-time\">暂无时间</div>");
                }
                sb.Append("<div class=\"list-item-num\">" + HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "</div>");
                // The row key is passed through Security.EncryptString before going into the
                // RoomEdit.aspx link. The label shows the type name looked up for the row's
                // TypeID.
                sb.Append("<div class=\"list-item-detail\" onclick=\"openUrl('RoomEdit.aspx?id=" + Security.EncryptString(dt.Rows[i]["pk_Set"].ToString()) + "')\">进入【" + SolneLia.Office.Sys.TypeID.GetTypeName("Member_RoomSet", dt.Rows[i]["TypeID"].ToString(), "CHS") + "】</div>");
                sb.Append("</div>");
            }
        }
        return sb.ToString();
    }
}
