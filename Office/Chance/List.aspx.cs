/*
 * Shows chance records in a paged, sortable GridView. The first load stores the sort column, the
 * sort direction and the user's role power in ViewState. GridBind reads that state on every
 * rebind. Search, page change, sort and delete all end by calling GridBind, which rebuilds the
 * filter from the current keyword. Row binding replaces raw type and status ids with names,
 * formats amounts and dates, and builds encrypted edit links.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SolneLia.Office;

public partial class Chance_List : SolneLia.Api.UI.MyPage
{
    //此页面提供列表信息：使用到的工具有GridView和Pager

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            //给GridView排序设初值
            ViewState["OrderByKey"] = "pk_Chance";
            ViewState["OrderByType"] = true;
            // Role power is read once and kept in ViewState, so later rebinds do not query it
            // again.
            ViewState["RolePower"] = SolneLia.Office.Sql.GetRolePower(int.Parse(Session["UserID"].ToString()));

            GridBind();
            this.Title = "商机列表";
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
        SolneLia.Api.UI.AdminPager myAdminPager = new SolneLia.Api.UI.AdminPager(ListPager);
        myAdminPager.PageSize = SolneLia.Office.String.PageSize();
        myAdminPager.ConnStr = SolneLia.Office.Connection.ConnString();
        myAdminPager.TableName = "View_Chance_List";
        myAdminPager.strGetFields = @"*";
        // "1=1" lets every later condition be appended with " and ...".
        string _where = "1=1";
        // Users with role power below 100 see only rows whose fk_User is their own session UserID.
        if ((int)ViewState["RolePower"] < 100)
        {
            _where += " and fk_User=" + Session["UserID"].ToString();
        }

        if (txtKeyword.Text.Trim() != "")
        {
            // After CheckSql.Filter, each single quote is doubled so it stays inside the quoted
            // LIKE literal. For example, O'Neil becomes O''Neil.
            string keyVal = SolneLia.Api.Text.CheckSql.Filter(txtKeyword.Text.Trim()).Replace("'", "''");
            _where = _where + " and (Title like '%" + keyVal + "%' or CustomerName like '%" + keyVal + "%')";
        }
        myAdminPager.where = _where;
        myAdminPager.fldName = ViewState["OrderByKey"].ToString();
        myAdminPager.OrderType = (bool)ViewState["OrderByType"];

        this.GridView1.DataSource = myAdminPager.GetTable();
        this.GridView1.DataBind();
    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string sortKey = e.SortExpression;
        // Clicking the current sort column flips the direction. Clicking another column changes
        // only the key and keeps the current direction. For example, pk_Chance ascending, then a
        // click on Title, gives Title ascending.
        if (ViewState["OrderByKey"].ToString() == sortKey)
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
            // The row's id is encrypted for the edit link. Edit.aspx decrypts it with
            // DecryptString.
            string paraString = SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + paraString + "&active=" + Request.QueryString["active"];
            //类型
            ((Label)e.Row.FindControl("lblType")).Text = SolneLia.Office.Sys.TypeID.GetTypeName("Chance_List", ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            //状态
            ((Label)e.Row.FindControl("lblStatus")).Text = SolneLia.Office.Sys.StatusID.GetStatusName("Chance_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
            //格式化金额
            ((Label)e.Row.FindControl("lblAmount")).Text = decimal.Parse(((Label)e.Row.FindControl("lblAmount")).Text).ToString("N2");
            //格式化警示日期
            ((Label)e.Row.FindControl("lblAlertDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblAlertDate")).Text).ToString("yyyy-MM-dd");
            //格式化创建日期
            ((Label)e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");
            //链接删除的确认
            SolneLia.Office.String.ShowDel(e);
        }
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // This runs for every created row, header included, and marks the sort state using the
        // same ViewState values GridBind uses.
        SolneLia.Api.UI.AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
        string[] ButtonArray = { "gvDelete" };
        SolneLia.Api.UI.AdminGridView.SetDataRow(e, ButtonArray);
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Chance.List myList = new SolneLia.Office.Chance.List();
        int ID = 0;
        if (e.CommandName == "_delete")
        {
            // CommandArgument is used as a row index into GridView1.Rows. The record id comes from
            // that row's lblID label.
            ID = System.Convert.ToInt32(e.CommandArgument);
            myList.DeleteData(int.Parse(((Label)this.GridView1.Rows[ID].FindControl("lblID")).Text));
        }
        // The grid is rebound after any command, so a deleted row disappears and the current
        // filter still applies.
        GridBind();
    }
}
