/*
 * Lists project follow-up records in a paged, sortable grid, filtered by keyword and optionally by
 * one project passed encrypted in the query string. The sort key, sort direction and the user's
 * role power go into ViewState on the first request. Every postback handler (search, paging,
 * sorting, delete) reads them back through GridBind, which rebuilds the pager query from scratch
 * each time. Users whose role power is below 100 see only rows whose fk_User is their own ID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SolneLia.Api;
using SolneLia.Api.UI;
using Wuqi.Webdiyer;
using SolneLia.Office;

public partial class Project_Follow : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ViewState["OrderByKey"] = "pk_Follow";
            ViewState["OrderByType"] = true;
            // Role power is read only once; later postbacks reuse this ViewState value, so a
            // change to the user's role shows only on a fresh load.
            ViewState["RolePower"] = Sql.GetRolePower(int.Parse(Session["UserID"].ToString()));
            GridBind();
            Title = "项目跟进";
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

    private void GridBind()
    {
        SolneLia.Api.UI.AdminPager adminPager = new SolneLia.Api.UI.AdminPager(ListPager);
        adminPager.PageSize = SolneLia.Office.String.PageSize();
        adminPager.ConnStr = Connection.ConnString();
        adminPager.TableName = "View_Project_Follow";
        adminPager.strGetFields = "*";
        // Starting with "1=1" lets each optional filter be appended as " and ..." without tracking
        // whether it is the first condition.
        string strWhere = "1=1";

        if ((int)ViewState["RolePower"] < 100)
        {
            strWhere += " and fk_User=" + Session["UserID"].ToString();
        }

        string keyword;
        if (txtKeyword.Text.Trim() != string.Empty)
        {
            // The keyword goes through CheckSql.Filter before it is spliced into the LIKE pattern,
            // and it matches either the title or the number.
            keyword = SolneLia.Api.Text.CheckSql.Filter(txtKeyword.Text.Trim());
            strWhere += " and (Title like '%" + keyword + "%' or Number like '%" + keyword + "%')";
        }

        int type;
        if (Request.QueryString["type"] != null)
        {
            // The type value is decrypted and then passed to int.Parse, so a value that does not
            // decrypt to a number throws a FormatException rather than giving an empty list.
            type = int.Parse(SolneLia.Api.Text.Security.DecryptString(Request.QueryString["type"]));
            strWhere += " and fk_Project=" + type;
        }

        adminPager.where = strWhere;
        adminPager.fldName = ViewState["OrderByKey"].ToString();
        adminPager.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = adminPager.GetTable();
        GridView1.DataBind();
    }

    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string sortExpression = e.SortExpression;
        // Clicking the current sort column flips the direction flag from true to false and back;
        // clicking a different column changes only the key and keeps the current direction.
        if (ViewState["OrderByKey"].ToString() == sortExpression)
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
            // The record ID is encrypted before it goes into the edit link, and the active value
            // is carried along so the edit page can return with it.
            string id = SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "FollowEdit.aspx?id=" + id + "&active=" + Request.QueryString["active"];

            ((Label)e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");
            SolneLia.Office.String.ShowDel(e);
        }
    }

    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        SolneLia.Api.UI.AdminGridView.SetSortingRowCreated(e, ViewState["OrderByKey"].ToString(), (bool)ViewState["OrderByType"], GridView1);
        string[] deleteStrs ={ "gvDelete" };
        SolneLia.Api.UI.AdminGridView.SetDataRow(e, deleteStrs);
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Project.Follow info = new SolneLia.Office.Project.Follow();
        int index = 0;
        if (e.CommandName == "_delete")
        {                     
            // The command argument is used as an index into the rows of the current page, and the
            // record ID is read from that row's lblID label.
            index = Convert.ToInt32(e.CommandArgument);
            info.DeleteData(int.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));
        }
        GridBind();
    }
}
