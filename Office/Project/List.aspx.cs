/*
 * Shows the projects the current user can see as a one-month grid, with one row per project and
 * one column per day of the month. Page_Load seeds ViewState and the month label on first load,
 * and the previous/next, search and pager handlers all just call GridBind again. GridBind fetches
 * a page of Project_List rows through AdminPager. CreateTable then turns those rows into HTML,
 * running one Project_Item query per project and drawing each item as a cell that spans its days.
 * The month shown is kept only in lblDate's text, which each method parses back.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using SolneLia.Api.UI;
using SolneLia.Api.Text;
using SolneLia.Office;

public partial class Project_List : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            ViewState["OrderByKey"] = "pk_Project";
            ViewState["OrderByType"] = true;
            // Role power is read once on first load and kept in ViewState, so GridBind can cast it
            // back to int on every postback without another lookup.
            ViewState["RolePower"] = Sql.GetRolePower(int.Parse(Session["UserID"].ToString()));
            lblDate.Text = DateTime.Now.ToString("yyyy年MM月");
            GridBind();
            this.Title = "项目列表";
        }
    }
    protected void lnbPrev_Click(object sender, EventArgs e)
    {
        // AddMonths rolls the year over, so stepping back from the first month of a year gives the
        // twelfth month of the previous year.
        DateTime Now = DateTime.Parse(lblDate.Text);
        lblDate.Text = Now.AddMonths(-1).ToString("yyyy年MM月");
        GridBind();
    }
    protected void lnbNext_Click(object sender, EventArgs e)
    {
        DateTime Now = DateTime.Parse(lblDate.Text);
        lblDate.Text = Now.AddMonths(1).ToString("yyyy年MM月");
        GridBind();
    }
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }

    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind();
    }

    private void GridBind()
    {
        AdminPager pager = new AdminPager(ListPager);
        pager.PageSize = SolneLia.Office.String.PageSize();
        pager.ConnStr = Connection.ConnString();
        pager.TableName = "Project_List";
        pager.strGetFields = "*";
        string where = "1=1";
        // Below 100, only projects with a Project_Member row for the user's own ID are listed; at
        // 100 or above no membership filter is added.
        if ((int)ViewState["RolePower"] < 100)
        {
            where = where + " and pk_Project in (select fk_Project from Project_Member where fk_User=" + Session["UserID"].ToString() + ")";
        }
        if (txtKeyword.Text.Trim() != "")
        {
            string keyword = CheckSql.Filter(txtKeyword.Text.Trim());
            where = where + " and (Title like '%" + keyword + "%' or Number like '%" + keyword + "%')";
        }
        pager.where = where;
        // This page sets the sort key and direction only in Page_Load, so the list stays ordered
        // by pk_Project.
        pager.fldName = ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool)ViewState["OrderByType"];
        TableDiv.InnerHtml = CreateTable(pager.GetTable());
    }

    private string CreateTable(DataTable dt)
    {
        DateTime Now = DateTime.Parse(lblDate.Text);
        int Days = DateTime.DaysInMonth(Now.Year, Now.Month);
        DateTime StartDate = DateTime.Parse(Now.Year.ToString() + "-" + Now.Month.ToString() + "-1");
        DateTime EndDate = DateTime.Parse(Now.Year.ToString() + "-" + Now.Month.ToString() + "-" + Days.ToString());
        string active = HttpUtility.UrlEncode(Request.QueryString["active"] ?? string.Empty);
        StringBuilder sb = new StringBuilder();
        sb.Append("<table class=\"table table-hover project-item\">");
        sb.Append("<tr class=\"project-item-h\">");
        sb.Append("<td class=\"project-item-h1\">");
        sb.Append("项目名称");
        sb.Append("</td>");
        for (int i = 1; i < (Days + 1); i++)
        {
            sb.Append("<td class=\"project-item-m\">");
            sb.Append(i.ToString());
            sb.Append("</td>");
        }
        sb.Append("</tr>");

        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string id = Security.EncryptString(dt.Rows[i]["pk_Project"].ToString());
                sb.Append("<tr>");
                sb.Append("<td class=\"project-item-h2\">");
                sb.Append("<a href=\"View.aspx?id=" + HttpUtility.UrlEncode(id) + "&active=" + active + "\" class=\"fancybox fancybox.iframe\">");
                sb.Append(HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()));
                sb.Append("</a>");
                sb.Append("</td>");
                // An item is fetched if it overlaps the month at all, starting on or before the
                // last day and ending on or after the first. Results are ordered by start date, so
                // the day walk below can move through them with a single index j.
                DataTable dtChild = Sql.SqlQueryDS("select * from Project_Item where fk_Project=" + dt.Rows[i]["pk_Project"].ToString() + " and StartDate<='" + EndDate.ToString("yyyy-MM-dd") + "' and EndDate>='" + StartDate.ToString("yyyy-MM-dd") + "' order by StartDate asc, pk_Item asc").Tables[0];
                int j = 0;
                // Walks each day k once, with j pointing at the next item to draw. Example for a
                // 30-day month with A on days 3–6, B on 5–9 and C on 8–12: days 1–2 are empty, day
                // 3 opens a 4-wide cell for A, and days 4–5 add nothing. Day 6 ends A and skips B,
                // day 7 is empty, day 8 opens a 5-wide cell for C, and days 13–30 are empty.
                for (int k = 1; k < (Days + 1); k++)
                {
                    if (dtChild.Rows.Count > 0 && j < dtChild.Rows.Count)
                    {
                        DateTime ChildStartDate = DateTime.Parse(dtChild.Rows[j]["StartDate"].ToString());
                        DateTime ChildEndDate = DateTime.Parse(dtChild.Rows[j]["EndDate"].ToString());
                        // Comparing yyyyMMdd integers compares calendar days and ignores time. An
                        // item that began before the month is clipped to day 1, and one that ends
                        // after it to the last day, so n and m stay within 1..Days.
                        if (int.Parse(ChildStartDate.ToString("yyyyMMdd")) < int.Parse(StartDate.ToString("yyyyMMdd")))
                        {
                            ChildStartDate = StartDate;
                        }
                        if (int.Parse(ChildEndDate.ToString("yyyyMMdd")) > int.Parse(EndDate.ToString("yyyyMMdd")))
                        {
                            ChildEndDate = EndDate;
                        }
                        int n = int.Parse(ChildStartDate.ToString("dd"));
                        int m = int.Parse(ChildEndDate.ToString("dd"));
                        if (n <= k && m >= k)
                        {
                            // Only the item's first day writes a cell, and its colspan of m - n +
                            // 1 covers the following days, which append nothing.
                            if (k == n)
                            {
                                sb.Append("<td colspan=\"" + (m - n + 1).ToString() + "\">");
                                sb.Append("<div class=\"project-item-row\" style=\"background:" + HttpUtility.HtmlEncode(dtChild.Rows[j]["Visual"].ToString()) + "\" title=\"" + HttpUtility.HtmlEncode(dtChild.Rows[j]["Description"].ToString()) + "\"><a href=\"ItemView.aspx?id=" + HttpUtility.UrlEncode(Security.EncryptString(dtChild.Rows[j]["pk_Item"].ToString())) + "&projectId=" + HttpUtility.UrlEncode(id) + "&active=" + active + "\" class=\"fancybox fancybox.iframe\">" + HttpUtility.HtmlEncode(dtChild.Rows[j]["Title"].ToString()) + "（" + HttpUtility.HtmlEncode(dtChild.Rows[j]["Complete"].ToString()) + "%）</a></div>");
                                sb.Append("</td>");
                            }
                            // On the item's last day j moves on and skips any later items that
                            // start on or before that day, so overlapping items do not produce
                            // overlapping cells.
                            if (m == k)
                            {
                                j = j + 1;
                                while (j < dtChild.Rows.Count && DateTime.Parse(dtChild.Rows[j]["StartDate"].ToString()).Date <= ChildEndDate.Date)
                                {
                                    j = j + 1;
                                }
                            }
                        }
                        else
                        {
                            // The current item starts after day k, so this day gets an empty cell.
                            sb.Append("<td>");
                            sb.Append("");
                            sb.Append("</td>");
                        }
                    }
                    else
                    {
                        sb.Append("<td>");
                        sb.Append("");
                        sb.Append("</td>");
                    }
                }
                sb.Append("</tr>");
            }
        }
        sb.Append("</table>");
        return sb.ToString();
    }
}
