/*
 * Displays one project, given by an encrypted id, as read-only labels plus three HTML blocks built
 * here: its members, its stages and its follow-up log. Page_Load loads the project row with a
 * parameterised query and redirects to an info page when no row exists. It shows the edit and
 * delete buttons only when the session user is the project's fk_User. The member, stage and
 * follow-up links keep the id encrypted and open in the parent window, as do the edit button and
 * the redirect after a delete. The decrypted key is kept in ViewState so btnDelete_Click can use
 * it on postback.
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
using System.Data.SqlClient;
using SolneLia.Api;
using SolneLia.Office;
using SolneLia.Api.UI;
using System.Text;
using SolneLia.Office.Sys;

public partial class Project_View : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["id"] != null)
            {
                // The encrypted id is URL-encoded before it goes into the links, so any characters
                // in it that are reserved in a query string survive the round trip.
                string projectId = HttpUtility.UrlEncode(Request.QueryString["id"]);
                string active = HttpUtility.UrlEncode(Request.QueryString["active"] ?? "");
                hlAddMember.NavigateUrl = "Member.aspx?projectId=" + projectId + "&active=" + active;
                hlAddMember.Target = "_parent";
                // The stage and follow-up links use fixed active strings rather than the incoming
                // active value.
                hlAddItem.NavigateUrl = "ItemEdit.aspx?projectId=" + projectId + "&active=165,168";
                hlAddItem.Target = "_parent";
                hlAddFollow.NavigateUrl = "FollowEdit.aspx?projectId=" + projectId + "&active=165,170";
                hlAddFollow.Target = "_parent";

                ViewState["pk_Project"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["id"]);

                DataTable dt = new DataTable();
                ArrayList paras = new ArrayList();
                paras.Add(SqlHelper.CreateParameter("@pk_Project", ViewState["pk_Project"].ToString(), SqlDbType.Int));
                paras.Add(SqlHelper.CreateParameter("@fk_User", Session["UserID"].ToString(), SqlDbType.Int));
                // Only the project row is queried here; the user and customer names come from
                // separate lookups below, using the row's foreign keys.
                dt = SqlHelper.SqlQueryDS("select * from Project_List where pk_Project=@pk_Project", paras).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Edit and delete are revealed only to the project's owner; for other users
                    // they keep whatever visibility the markup gives them.
                    if (dt.Rows[0]["fk_User"].ToString() == Session["UserID"].ToString())
                    {
                        btnEdit.Visible = true;
                        btnDelete.Visible = true;
                    }

                    SolneLia.Office.User.List user = new SolneLia.Office.User.List();
                    user.GetData(int.Parse(dt.Rows[0]["fk_User"].ToString()));

                    SolneLia.Office.Customer.List customer = new SolneLia.Office.Customer.List();
                    customer.GetData(int.Parse(dt.Rows[0]["fk_Customer"].ToString()));

                    // The title and the names are HTML-encoded; the status and type names come
                    // from lookups keyed by table name, the stored ID and "CHS".
                    lblTitle.Text = HttpUtility.HtmlEncode(dt.Rows[0]["Title"].ToString()) + " " + StatusID.GetStatusName("Project_List", dt.Rows[0]["StatusID"].ToString(), "CHS");
                    lblFrom.Text = "负责：" + HttpUtility.HtmlEncode(user.FullName) + "&nbsp;&nbsp;&nbsp;类型：" + TypeID.GetTypeName("Project_List", dt.Rows[0]["TypeID"].ToString(), "CHS") + "&nbsp;&nbsp;&nbsp;客户：" + HttpUtility.HtmlEncode(customer.FullName);
                    // StartDate and EndDate must both parse as dates, because DateTime.Parse
                    // throws otherwise.
                    lblDate.Text = DateTime.Parse(dt.Rows[0]["StartDate"].ToString()).ToString("yyyy-MM-dd") + " 至 " + DateTime.Parse(dt.Rows[0]["EndDate"].ToString()).ToString("yyyy-MM-dd");
                    lblDescription.Text = dt.Rows[0]["Description"].ToString();
                    lblNumber.Text = dt.Rows[0]["Number"].ToString();

                    if (dt.Rows[0]["FilePath"].ToString() != "")
                    {
                        // The attachment path is encrypted into a Files.aspx download link, which
                        // is appended below a rule after the description.
                        lblDescription.Text += "<hr /><a href=\"../Files.aspx?file=" + SolneLia.Api.Text.Security.EncryptString(dt.Rows[0]["FilePath"].ToString()) + "\" target=\"_blank\"><i class=\"fa fa-paperclip\"></i> 下载附件</a>";
                    }

                    // Each section is built as a complete HTML string and assigned to its
                    // container's InnerHtml.
                    MemberDiv.InnerHtml = GetProjectMember();
                    ItemDiv.InnerHtml = GetProjectItem();
                    FollowDiv.InnerHtml = GetProjectFollow();
                    Title = "项目查看："+lblTitle.Text;
                }
                else
                {
                    Response.Redirect("~/Commons/Info.aspx?type=1");
                }
                // JavaScriptStringEncode keeps the URL from breaking out of the single-quoted
                // script literal.
                btnEdit.Attributes.Add("onclick", "window.parent.location.href='" + HttpUtility.JavaScriptStringEncode("Edit.aspx?id=" + projectId + "&active=" + active) + "'");
            }
            else
            {
                Title = "项目查看";
            }
        }
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        SolneLia.Office.Project.List project = new SolneLia.Office.Project.List();
        // The project row is removed first; then one batch of three statements removes its stages,
        // members and follow-ups by fk_Project.
        project.DeleteData(int.Parse(ViewState["pk_Project"].ToString()));

        string sqlstr = ViewState["pk_Project"].ToString();
        Sql.SqlQuery("delete from Project_Item where fk_Project=" + sqlstr + " delete from Project_Member where fk_Project=" + sqlstr + " delete from Project_Follow where fk_Project=" + sqlstr + "");

        // The redirect runs as script on the parent window, so the containing page returns to the
        // list, not only this embedded page.
        Script.RunScript(this, "window.parent.location.href='" + HttpUtility.JavaScriptStringEncode("List.aspx?active=" + HttpUtility.UrlEncode(Request.QueryString["active"] ?? "")) + "'");
    }

    private string GetProjectMember()
    {
        StringBuilder sb = new StringBuilder();
        // The header row is always written, so a project with no members still shows an empty
        // table with headings.
        sb.Append("<table class=\"table table-hover show-item\">");
        sb.Append("<tr class=\"show-item-h\">");
        sb.Append("<td>姓名</td>");
        sb.Append("<td>部门</td>");
        sb.Append("<td>电话</td>");
        sb.Append("<td>负责</td>");
        sb.Append("<td>加入</td>");
        sb.Append("</tr>");
        // Members are listed newest first, by descending pk_Member.
        DataTable dt = Sql.SqlQueryDS("select * from View_Project_Member where fk_Project=" + ViewState["pk_Project"].ToString() + "  order by pk_Member desc").Tables[0];
        if (dt.Rows.Count > 0)
        {
            for (Int32 i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<tr>");
                sb.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["FullName"].ToString()) + "</td>");
                sb.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["DepartmentName"].ToString()) + "</td>");
                sb.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i]["Phone1"].ToString()) + "</td>");
                // IsLeader is read as text and parsed with Boolean.Parse, so the column must come
                // back as "True" or "False"; it is shown as 是 (yes) or 否 (no).
                if (Boolean.Parse(dt.Rows[i]["IsLeader"].ToString()))
                {
                    sb.Append("<td>是</td>");
                }
                else
                {
                    sb.Append("<td>否</td>");
                }
                sb.Append("<td>" + DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("yyyy-MM-dd") + "</td>");
                sb.Append("</tr>");
            }
        }
        sb.Append("</table>");
        return sb.ToString();
    }

    private string GetProjectItem()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<table class=\"table table-hover show-item\">");
        sb.Append("<tr class=\"show-item-h\">");
        sb.Append("<td>阶段名称</td>");
        sb.Append("<td>参与人员</td>");
        sb.Append("<td>开始日期</td>");
        sb.Append("<td>结束日期</td>");
        sb.Append("<td>完成进度</td>");
        sb.Append("</tr>");
        // Stages are listed oldest first by pk_Item, and each stage's description becomes the
        // tooltip of its name cell.
        DataTable dt = Sql.SqlQueryDS("select * from Project_Item where fk_Project=" + ViewState["pk_Project"].ToString() + "  order by pk_Item asc").Tables[0];
        if (dt.Rows.Count > 0)
        {
            for (Int32 i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<tr>");
                sb.Append("<td title=\"" + HttpUtility.HtmlAttributeEncode(dt.Rows[i]["Description"].ToString()) + "\">" + HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "</td>");
                // GetReceiver returns plain names, so they are HTML-encoded here rather than
                // inside that method.
                sb.Append("<td>" + HttpUtility.HtmlEncode(GetReceiver(dt.Rows[i]["UserList"].ToString())) + "</td>");
                sb.Append("<td>" + DateTime.Parse(dt.Rows[i]["StartDate"].ToString()).ToString("yyyy-MM-dd") + "</td>");
                sb.Append("<td>" + DateTime.Parse(dt.Rows[i]["EndDate"].ToString()).ToString("yyyy-MM-dd") + "</td>");
                // Complete is printed as stored, followed by a percent sign: 40 shows as 40%.
                sb.Append("<td>" + dt.Rows[i]["Complete"].ToString() + "%</td>");
                sb.Append("</tr>");
            }
        }
        sb.Append("</table>");
        return sb.ToString();
    }

    private string GetReceiver(string userlist)
    {
        string result = "";

        // UserList is a '|'-separated list of user IDs; each one is looked up and the names are
        // joined with ", ". For "3|7" the loop builds "name3, name7, ", and the trim below drops
        // the last two characters. An empty string splits into one empty element, which the
        // userlist check skips, so the result is "".
        string[] arr = userlist.Split('|');

        if (arr.Length > 0 && userlist != "")
        {
            for (int i = 0; i < arr.Length; i++)
            {
                SolneLia.Office.User.List user = new SolneLia.Office.User.List();
                // int.Parse throws on any piece that is not a number, such as the empty piece left
                // by a trailing '|'.
                user.GetData(int.Parse(arr[i]));
                result += user.FullName + ", ";
            }
        }
        // Any non-empty result ends in ", ", so removing two characters leaves only the joined
        // names.
        if (result.Length > 1)
        {
            result = result.Substring(0, result.Length - 2);
        }

        return result;
    }

    private string GetProjectFollow()
    {
        StringBuilder sb = new StringBuilder();
        // Follow-ups are listed newest first. Unlike the other two sections there is no header and
        // each entry is its own table, so a project with no follow-ups yields an empty string.
        DataTable dt = Sql.SqlQueryDS("select * from View_Project_Follow where fk_Project=" + ViewState["pk_Project"].ToString() + "  order by pk_Follow desc").Tables[0];
        if (dt.Rows.Count > 0)
        {
            for (Int32 i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<table class=\"follow-tb\">");
                sb.Append("<tr>");
                sb.Append("<td class=\"Name\">");
                sb.Append("<div>" + HttpUtility.HtmlEncode(dt.Rows[i]["FullName"].ToString()) + "</div>");
                sb.Append("<div class=\"Type\">" + HttpUtility.HtmlEncode(dt.Rows[i]["DepartmentName"].ToString()) + "</div>");
                // CreateDate is parsed twice so the date and the time appear on separate lines.
                sb.Append("<div class=\"Time\">" + DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("yyyy-MM-dd") + "</div>");
                sb.Append("<div class=\"Time\">" + DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("HH:mm") + "</div>");
                sb.Append("</td>");
                sb.Append("<td class=\"Info\">");
                sb.Append("<div class=\"Info\">");
                sb.Append("<b>" + HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "</b>");
                sb.Append("<div class=\"Content\">" + HttpUtility.HtmlEncode(dt.Rows[i]["Description"].ToString()) + "</div>");
                sb.Append("</div>");
                sb.Append("</td>");
                sb.Append("</tr>");
                sb.Append("</table>");
            }
        }
        return sb.ToString();
    }     
}
