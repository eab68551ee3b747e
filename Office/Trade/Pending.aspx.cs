/*
 * Lists held carts from Cart_Pending for staff, paged by AdminPager, filtered by a title keyword
 * and sortable by column, and lets a row be restored or deleted. Sort column and direction live in
 * ViewState, so paging, searching and sorting postbacks keep them. A held cart is the set of
 * Cart_List rows whose fk_Customer holds the pending id; restoring sets them back to fk_Customer 0
 * and drops the pending row.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SolneLia.Api.UI;
using Wuqi.Webdiyer;
using SolneLia.Api.Text;
using SolneLia.Office;
public partial class Trade_Pending : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            hlBack.NavigateUrl = "Product.aspx?active=" + Request.QueryString["active"];

            ViewState["OrderByKey"] = "pk_Pending";
            ViewState["OrderByType"] = true;

            GridBind();

            Page.Title = "挂单列表";
        }
    }
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }

    /// <summary>
    /// 换页
    /// </summary>
    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind();
    }
    private void GridBind()
    {
        AdminPager pager = new AdminPager(ListPager);
        pager.PageSize = SolneLia.Office.String.PageSize();
        pager.ConnStr = SolneLia.Office.Connection.ConnString();
        pager.TableName = "Cart_Pending";
        pager.strGetFields = "*";
        string where = "pk_Pending>0";
        if (txtKeyword.Text.Trim() != "")
        {
            // The keyword goes through CheckSql.Filter and has single quotes doubled before it is
            // placed inside the N'%...%' literal; an empty box leaves only pk_Pending>0.
            string key = CheckSql.Filter(txtKeyword.Text.Trim()).Replace("'", "''");
            where += " and Title like N'%" + key + "%'";
        }
        pager.where = where;
        pager.fldName = ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();
    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string temp = e.SortExpression;
        // Clicking the current sort column flips the direction; another column becomes the key and
        // keeps the current direction.
        if ((string)ViewState["OrderByKey"] == temp)
            if ((bool)ViewState["OrderByType"])
                ViewState["OrderByType"] = false;
            else ViewState["OrderByType"] = true;
        else ViewState["OrderByKey"] = e.SortExpression;
        GridBind();
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            SolneLia.Office.String.ShowDel(e);
        }
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        AdminGridView.SetSortingRowCreated(e,(string)this.ViewState["OrderByKey"],(bool)this.ViewState["OrderByType"],GridView1);
        string[] dataRowStyle = {"gvRestore","gvDelete"};
       AdminGridView.SetDataRow(e, dataRowStyle);
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Cart.Pending pending = new SolneLia.Office.Cart.Pending();
        int index = 0;
        if (e.CommandName == "_restore")
        {
            // CommandArgument is the row index in GridView1.Rows, and lblID in that row is the
            // pending id.
            index = Convert.ToInt32(e.CommandArgument);
            // One batch: the held rows get fk_Customer 0 and the current user as CreateUser, then
            // the pending record is removed; the redirect ends the request before GridBind.
            Sql.SqlQuery("update Cart_List set fk_Customer=0,CreateUser=" + int.Parse(Session["UserID"].ToString()) + " where fk_Customer=" + ((Label)GridView1.Rows[index].FindControl("lblID")).Text + " delete from Cart_Pending where pk_Pending=" + ((Label)GridView1.Rows[index].FindControl("lblID")).Text);
            Response.Redirect("Product.aspx");
        }
        if (e.CommandName == "_delete")
        {
            index = Convert.ToInt32(e.CommandArgument);
            // Deletes the pending record, then the Cart_List rows held under its id; the grid is
            // rebound below.
            pending.DeleteData(int.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));
            Sql.SqlQuery("delete from Cart_List where fk_Customer=" + ((Label)GridView1.Rows[index].FindControl("lblID")).Text);
        }
        GridBind();
    }
}
