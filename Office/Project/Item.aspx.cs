/*
 * Lists project stages in a paged, sortable grid that can be searched by keyword. On the first
 * request Page_Load stores the sort key, the sort direction and the user's role power in
 * ViewState. Every later event (search, page change, sort, delete) reads that state again and
 * rebinds through GridBind. Row binding turns stored values into display text: an encrypted edit
 * link, a colored badge, participant names and short dates.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SolneLia.Api.Text;
using SolneLia.Api.Web;
using SolneLia.Api.UI;
using SolneLia.Office;
using SolneLia.Office.Sys;
using SolneLia.Office.Project;

public class Project_Item : SolneLia.Api.UI.MyPage, System.Web.SessionState.IRequiresSessionState
{
    protected HyperLink hlPrint;
    protected TextBox txtKeyword;
    protected LinkButton lnbSearch;
    protected GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager ListPager;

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
            // The sort key and direction are kept in ViewState so they survive postbacks;
            // GridView1_Sorting changes them and GridBind passes them to AdminPager.
            ViewState["OrderByKey"] = "pk_Item";
            ViewState["OrderByType"] = true;
            // Role power is fetched once and cached; GridBind casts it back to int on every bind.
            // Session["UserID"] must be set, or ToString throws here.
            ViewState["RolePower"] = Sql.GetRolePower(int.Parse(Session["UserID"].ToString()));
            GridBind();
            this.Title = "项目阶段";
        }
    }
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }

    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind();
    }
    // 数据绑定
    private void GridBind()
    {
        // The where clause starts as "1=1" so each optional condition can simply be appended with
        // " and ...".
        AdminPager ap = new AdminPager(ListPager);
        ap.PageSize = SolneLia.Office.String.PageSize();
        ap.ConnStr = Connection.ConnString();
        ap.TableName = "View_Project_Item";
        ap.strGetFields = "*";
        string podSql = "1=1";
        // Below role power 100 a user sees only rows whose fk_User is their own ID; at 100 or
        // above no user condition is added. Example: power 50 and user 7 give "1=1 and fk_User=7".
        if ((int)ViewState["RolePower"] < 100)
        {
            podSql += " and fk_User=" + Session["UserID"].ToString();
        }
        if (txtKeyword.Text.Trim() != "")
        {
            // The trimmed keyword passes through CheckSql.Filter before it goes into the like
            // patterns, which match either Title or Number.
            string StrCase = CheckSql.Filter(txtKeyword.Text.Trim());
            podSql += " and (Title like '%" + StrCase + "%' or Number like '%" + StrCase + "%')";
        }
        ap.where = podSql;
        ap.fldName = ViewState["OrderByKey"].ToString();
        ap.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = ap.GetTable();
        GridView1.DataBind();
    }
    // 排序
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string str = e.SortExpression;
        // Clicking the column already sorted on flips the direction; clicking another column
        // changes the key but keeps the current direction.
        if (ViewState["OrderByKey"].ToString() == str)
        {
            if ((bool)ViewState["OrderByType"])
            {
                ViewState["OrderByType"] = false;
            }
            else
            {
                ViewState["OrderByType"] = true;
            }
        }
        else
        {
            ViewState["OrderByKey"] = e.SortExpression;
        }
        GridBind();
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The row ID is encrypted for the edit link, and ItemEdit decrypts it; active is
            // passed on so the edit page can link back with it. The lblVisual text serves as both
            // the badge background color and its caption. Both date labels must parse as dates or
            // DateTime.Parse throws.
            string ID = SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "ItemEdit.aspx?id=" + ID + "&active=" + Request.QueryString["active"];
            ((Label)e.Row.FindControl("lblVisual")).Text = "<div style=\"width:80px; padding:3px; text-align:center; border-radius:5px; font-size:10pt; color:#fff; background:" + ((Label)e.Row.FindControl("lblVisual")).Text + "\">" + ((Label)e.Row.FindControl("lblVisual")).Text + "</div>";
            ((Label)e.Row.FindControl("lblUserList")).Text = GetReceiver(((Label)e.Row.FindControl("lblUserList")).Text);
            ((Label)e.Row.FindControl("lblStartDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblStartDate")).Text).ToString("yyyy-MM-dd");
            ((Label)e.Row.FindControl("lblEndDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblEndDate")).Text).ToString("yyyy-MM-dd");
            SolneLia.Office.String.ShowDel(e);
        }
    }
    /// <summary>
    /// Turns a pipe-separated list of user IDs into full names joined by ", ", loading each user by
    /// ID; "3|8" becomes the two users' names with a comma between them. An empty list gives "",
    /// and a non-numeric entry makes int.Parse throw.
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
        // str is either empty or ends with the ", " added by the loop, so the last two characters
        // are cut.
        if (str.Length > 1)
        {
            str = str.Substring(0, str.Length - 2);
        }
        return str;
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Header cells get their sort marks from the current ViewState key and direction;
        // SetDataRow is given the gvDelete control name.
        SolneLia.Api.UI.AdminGridView.SetSortingRowCreated(e as GridViewRowEventArgs, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], (GridView)GridView1);
        string[] StrArray = new string[] { "gvDelete" };
        SolneLia.Api.UI.AdminGridView.SetDataRow(e as GridViewRowEventArgs, StrArray);
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Project.Item ss = new SolneLia.Office.Project.Item();
        string str = e.CommandName;
        // Only the "_delete" command deletes, but every command rebinds. CommandArgument is read
        // as an index into the current page's rows, and the stage ID comes from that row's lblID
        // label.
        if (str == "_delete")
        {
            Int32 rowIndex = System.Convert.ToInt32(e.CommandArgument);
            ss.DeleteData(int.Parse(((Label)GridView1.Rows[rowIndex].FindControl("lblID")).Text));
        }
        GridBind();
    }
}
