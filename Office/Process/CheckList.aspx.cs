/*
 * Lists all process records from View_Process_List in a paged, sortable grid for review, with an
 * optional title keyword filter. The sort column and direction live in ViewState, and every
 * search, page change, sort and delete ends in GridBind. GridBind rebuilds the query from the
 * keyword, the sort state and the pager. Row binding turns type and status ids into names and sets
 * tooltips. It also points each row's link at Check.aspx with the encrypted id, and the delete
 * command removes the record whose id is in the clicked row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SolneLia.Api.UI;
using SolneLia.Office;
using SolneLia.Api.Text;

public partial class Process_CheckList : SolneLia.Api.UI.MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Sort state must exist before GridBind and GridView1_RowCreated read it; it starts on
            // pk_Process with OrderByType true.
            ViewState["OrderByKey"] = "pk_Process";
            ViewState["OrderByType"] = true;
            GridBind();

            Title = "流程审核";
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
        AdminPager adminPager = new AdminPager(ListPager);
        adminPager.PageSize = SolneLia.Office.String.PageSize();
        adminPager.ConnStr = Connection.ConnString();
        //显示表名
        adminPager.TableName = "View_Process_List";
        adminPager.strGetFields = "*";
        // Unlike the user's own list, no owner condition is added here, so with an empty keyword
        // the where clause stays empty.
        string where = "";
        if (txtKeyword.Text.Trim() != "")
        {
            // The keyword goes through CheckSql.Filter before it is placed in the quoted LIKE
            // pattern; for keyword abc the clause is Title like '%abc%'.
            string Keyword = CheckSql.Filter(txtKeyword.Text.Trim());
            where = where+"Title like '%" + Keyword + "%'";
        }
        adminPager.where = where;
        //排序
        adminPager.fldName = ViewState["OrderByKey"].ToString();
        adminPager.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = adminPager.GetTable();
        GridView1.DataBind();
    }

    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string field = e.SortExpression;
        // A click on the current sort column flips OrderByType; a click on another column switches
        // to that column and keeps the current direction.
        if (ViewState["OrderByKey"].ToString() == field)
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
            // Check.aspx decrypts this value on load to find the record.
            string id = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Check.aspx?id=" + id + "&active=" + Request.QueryString["active"];
            ((Label)e.Row.FindControl("lblType")).Text = SolneLia.Office.Sys.TypeID.GetTypeName("Process_List", ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            ((Label)e.Row.FindControl("lblStatus")).Text = SolneLia.Office.Sys.StatusID.GetStatusName("Process_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
            ((Label)e.Row.FindControl("lblTitle")).ToolTip = ((Label)e.Row.FindControl("lblDescription")).Text;
            ((Label)e.Row.FindControl("lblStatus")).ToolTip = ((Label)e.Row.FindControl("lblNote")).Text;

            // Rows whose cbCheck is unchecked hide the check date.
            if (!((CheckBox)e.Row.FindControl("cbCheck")).Checked)
            {
                ((Label)e.Row.FindControl("lblCheckDate")).Visible = false;
            }


            SolneLia.Office.String.ShowDel(e);
        }
    }

    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Runs for every row, header included, so the sort state must already be in ViewState.
        AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
        string[] CommandName = { "gvDelete" };
        AdminGridView.SetDataRow(e, CommandName);
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Process.List info = new SolneLia.Office.Process.List();

        int index = 0;
        // CommandArgument is read as the row index within the current page and used to fetch that
        // row's lblID.
        if (e.CommandName == "_delete")
        {
            index = Convert.ToInt32(e.CommandArgument);
            info.DeleteData(int.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));
        }
        // Rebinds after any command, so a deleted record drops out of the grid.
        GridBind();
    }
}
