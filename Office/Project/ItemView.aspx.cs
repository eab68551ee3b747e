/*
 * Shows one stage read-only with its follow-up entries, and gives the stage's owner edit and
 * delete buttons. It needs both id and projectId in the query string; the decrypted stage ID is
 * stored in ViewState for btnDelete_Click and GetProjectFollow. Navigation changes
 * window.parent.location, so it is the parent window that moves. Text read from the database is
 * HTML-encoded before it goes into labels and generated markup.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SolneLia.Api.Text;
using SolneLia.Api.Web;
using SolneLia.Api.UI;
using SolneLia.Office;
using SolneLia.Office.Sys;
using SolneLia.Office.Project;

public class Project_ItemView : SolneLia.Api.UI.MyPage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlGenericControl AlertDiv;
    protected HyperLink hlAddFollow;
    protected Label lblTitle;
    protected Label lblFrom;
    protected Label lblDate;
    protected Label lblDescription;
    protected Button btnEdit;
    protected Button btnDelete;
    protected HtmlGenericControl FollowDiv;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["id"] != null && Request.QueryString["projectId"] != null)
            {
                // The still-encrypted id and projectId are first JavaScript-string-encoded, then
                // URL-encoded, so they fit inside the quoted href of the javascript: link that
                // opens FollowEdit.aspx in the parent window.
                hlAddFollow.NavigateUrl = "javascript:window.parent.location.href='FollowEdit.aspx?itemId=" + HttpUtility.UrlEncode(HttpUtility.JavaScriptStringEncode(Request.QueryString["id"])) + "&projectId=" + HttpUtility.UrlEncode(HttpUtility.JavaScriptStringEncode(Request.QueryString["projectId"])) + "&active=165,170';";

                ViewState["pk_Item"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["id"]);
                DataTable dt = new DataTable();
                ArrayList para = new ArrayList();
                // The stage is loaded with a parameterised query on pk_Item, and its row feeds
                // every label below.
                para.Add(SqlHelper.CreateParameter("@pk_Item", ViewState["pk_Item"].ToString(), System.Data.SqlDbType.Int));
                para.Add(SqlHelper.CreateParameter("@fk_User", Session["UserID"].ToString(), System.Data.SqlDbType.Int));
                dt = SqlHelper.SqlQueryDS("select * from Project_Item where pk_Item=@pk_Item", para).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // 是否为创建者
                    if (dt.Rows[0]["fk_User"].ToString() == Session["UserID"].ToString())
                    {
                        // Edit and delete are made visible only when the row's fk_User equals the
                        // session user ID.
                        btnEdit.Visible = true;
                        btnDelete.Visible = true;
                    }

                    lblTitle.Text = HttpUtility.HtmlEncode(dt.Rows[0]["Title"].ToString());
                    // Participant names and the completion percentage share one label, so a
                    // Complete value of 40 is shown as 40%.
                    lblFrom.Text = "参与：" + GetReceiver(dt.Rows[0]["UserList"].ToString()) + "&nbsp;&nbsp;&nbsp;完成：" + dt.Rows[0]["Complete"].ToString() + "%";
                    lblDate.Text = DateTime.Parse(dt.Rows[0]["StartDate"].ToString()).ToString("yyyy-MM-dd") + " 至 " + DateTime.Parse(dt.Rows[0]["EndDate"].ToString()).ToString("yyyy-MM-dd");
                    lblDescription.Text = HttpUtility.HtmlEncode(dt.Rows[0]["Description"].ToString());
                    FollowDiv.InnerHtml = GetProjectFollow();
                    // lblTitle.Text is already HTML-encoded, so the page title uses the encoded
                    // text.
                    this.Title = "阶段查看：" + lblTitle.Text;
                }
                else
                {
                    // A stage ID with no matching row sends the user to the info page.
                    Response.Redirect("~/Commons/Info.aspx?type=1");
                }
                // This runs only when the stage was found, because the redirect above ends the
                // request by default; the edit script passes the encrypted id straight on to
                // ItemEdit.aspx.
                btnEdit.Attributes.Add("onclick", "window.parent.location.href='ItemEdit.aspx?id=" + Request.QueryString["id"] + "&active=165,168'");
            }
            else
            {
                this.Title = "阶段查看";
            }
        }
    }
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        SolneLia.Office.Project.Item ss = new SolneLia.Office.Project.Item();
        // Deletes by the ID stored in ViewState on first load, then sends the parent window back
        // to the stage list by script.
        ss.DeleteData(int.Parse(ViewState["pk_Item"].ToString()));
        Script.RunScript(this, "window.parent.location.href='Item.aspx?active=165,168'");
    }
    /// <summary>
    /// Turns pipe-separated user IDs into full names joined by ", " and cuts the trailing
    /// separator; an empty list gives "".
    /// </summary>
    private string GetReceiver(string userlist)
    {
        string str = "";
        string[] array = userlist.Split('|');
        if (array.Length > 0 && userlist != "")
        {
            for (int i = 0; i < array.Length; i++)
            {
                SolneLia.Office.User.List user = new SolneLia.Office.User.List();
                user.GetData(int.Parse(array[i]));
                str += user.FullName + ", ";
            }
        }
        if (str.Length > 1)
        {
            str = str.Substring(0, str.Length - 2);
        }
        return str;
    }
    private string GetProjectFollow()
    {
        string result;
        // Reads the follow-ups for this stage, newest first by pk_Follow. The ID goes through
        // int.Parse before it is placed in the SQL text, so only a number can appear there.
        DataTable dt = SolneLia.Office.Sql.SqlQueryDS("select * from View_Project_Follow where fk_Item=" + int.Parse(ViewState["pk_Item"].ToString()) + "  order by pk_Follow desc").Tables[0];
        if (dt.Rows.Count > 0)
        {
            StringBuilder sb = new StringBuilder();
            // Each follow-up becomes its own table: the left cell holds author, department, date
            // and time, and the right cell holds the title and description.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<table class=\"follow-tb\">");
                sb.Append("<tr>");
                sb.Append("<td class=\"Name\">");
                sb.Append("<div>" + HttpUtility.HtmlEncode(dt.Rows[i]["FullName"].ToString()) + "</div>");
                sb.Append("<div class=\"Type\">" + HttpUtility.HtmlEncode(dt.Rows[i]["DepartmentName"].ToString()) + "</div>");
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
            result = sb.ToString();
        }
        else
        {
            // With no follow-ups FollowDiv gets an empty string.
            result = string.Empty;
        }
        return result;
    }
}
