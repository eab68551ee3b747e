/*
 * Lists contracts from View_Contract_List with paging, sorting and keyword search, limits
 * low-privilege users to their own rows, and links each row to Edit.aspx. Role power is read once
 * on first load and kept in ViewState alongside the sort state. Every rebind through GridBind
 * reapplies both the row limit and the keyword filter. Rows whose raw status is not 0 lose their
 * delete button, and the row command deletes by the plain id in lblID.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using SolneLia.Api.UI;
using SolneLia.Api.Text;
using SolneLia.Office;

public partial class Contract_List : SolneLia.Api.UI.MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            ViewState["OrderByKey"] = "pk_Contract";
            ViewState["OrderByType"] = true;
            // Stored once so paging, searching and sorting skip the lookup. GridBind casts it with
            // (int), so the stored value must be a boxed int.
            ViewState["RolePower"] = Sql.GetRolePower(int.Parse(Session["UserID"].ToString()));
            GridBind();
            Page.Title = "合同列表";
        }
    }
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }
    protected void ListPager_PageChanged(object sender, System.EventArgs e)
    {
        GridBind();
    }
    private void GridBind()
    {
        AdminPager db = new AdminPager(ListPager);
        db.PageSize = SolneLia.Office.String.PageSize();
        db.ConnStr = Connection.ConnString();
        db.TableName = "View_Contract_List";
        db.strGetFields = "*";
        string strWhere = "1=1";

        // A role power below 100 adds fk_User equal to the session user id. For example, power 50
        // sees only that user's rows, while power 100 or more sees all rows.
        if ((int)ViewState["RolePower"] < 100)
        {
            strWhere += " and fk_User=" + Session["UserID"].ToString();
        }

        if (txtKeyword.Text.Trim() != "")
        {
            string keyword = CheckSql.Filter(txtKeyword.Text.Trim());
            // The keyword condition is joined to the user condition with and, so a limited user's
            // search stays within that user's rows.
            strWhere += " and (Title like '%" + keyword + "%' or Number like '%" + keyword + "%' or CustomerName like '%" + keyword + "%')";
        }

        db.where = strWhere;
        db.fldName = ViewState["OrderByKey"].ToString();
        db.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = db.GetTable();
        GridView1.DataBind();
    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string sortOrder = e.SortExpression;
        // Same toggle as the review list: the same column flips direction, and a new column keeps
        // the current direction.
        if (ViewState["OrderByKey"].ToString() == sortOrder)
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
            // This compares the raw status id, so it must run before lblStatus is replaced by a
            // name below. Only status 0 keeps delete, so contracts given status 1 or 2 by the
            // review page cannot be deleted here.
            if (((Label)e.Row.FindControl("lblStatus")).Text != "0")
            {
                ((LinkButton)e.Row.FindControl("gvDelete")).Visible = false;
            }

            // The encrypted id goes into the Edit.aspx link, while lblID keeps the plain id for
            // RowCommand.
            string ID = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + ID + "&active=" + Request.QueryString["active"];

            ((Label)e.Row.FindControl("lblType")).Text = SolneLia.Office.Sys.TypeID.GetTypeName("Contract_List", ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            ((Label)e.Row.FindControl("lblStatus")).Text = SolneLia.Office.Sys.StatusID.GetStatusName("Contract_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
            ((Label)e.Row.FindControl("lblAmount")).Text = decimal.Parse(((Label)e.Row.FindControl("lblAmount")).Text).ToString("N2");

            // Checked and unchecked rows differ in label text. Only checked rows get a tooltip
            // with the checker name and check time on two lines.
            if (bool.Parse(((Label)e.Row.FindControl("lblCheck")).Text))
            {
                ((Label)e.Row.FindControl("lblCheck")).Text = "已审核";
                ((Label)e.Row.FindControl("lblCheck")).ToolTip = "审核人：" + ((Label)e.Row.FindControl("lblCheckUserName")).Text + "\n审核时间：" + ((Label)e.Row.FindControl("lblCheckDate")).Text;
            }
            else
            {
                ((Label)e.Row.FindControl("lblCheck")).Text = "未审核";
            }

            if (((Label)e.Row.FindControl("lblAttachment")).Text != "")
            {
                ((Label)e.Row.FindControl("lblAttachment")).Text = "<a href=\"../Files.aspx?file=" + Security.EncryptString(((Label)e.Row.FindControl("lblAttachment")).Text)
                                                                + "\" target=\"_blank\"><i class=\"fa fa-paperclip\"></i></a>";
            }

            ((Label)e.Row.FindControl("lblSignDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblSignDate")).Text).ToString("yyyy-MM-dd");
            ((Label)e.Row.FindControl("lblStartDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblStartDate")).Text).ToString("yyyy-MM-dd");
            ((Label)e.Row.FindControl("lblEndDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblEndDate")).Text).ToString("yyyy-MM-dd");

            SolneLia.Office.String.ShowDel(e);
        }
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Passes the current sort state so every created row, header included, receives it.
        AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
        string[] cmds = new string[] { "gvDelete" };
        AdminGridView.SetDataRow(e, cmds);
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Contract.List obj = new SolneLia.Office.Contract.List();
        int index = 0;
        // Other commands skip deletion but still rebind. The argument indexes the rows of the
        // current page only.
        if (e.CommandName == "_delete")
        {
            index = Convert.ToInt32(e.CommandArgument);
            obj.DeleteData(int.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));
        }
        GridBind();
    }
}
