/*
 * Lists suppliers from View_Supplier_List in a sorted, paged grid, filtered by role power and an
 * optional keyword. Page_Load sets the sort key, the direction and the role power in ViewState
 * once, and every event then rebinds through GridBind. Each row gets two links that carry its
 * encrypted id: one to the edit page and one to Follow.aspx as "type", which that page decrypts to
 * show only this supplier's follow-ups.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;

using SolneLia.Api.Text;
using SolneLia.Api.UI;
using SolneLia.Office;
using SolneLia.Office.Sys;
using String = SolneLia.Office.String;

/// <summary>
/// Supplier list: Supplier/Edit returns here after saving.
/// </summary>
public partial class Supplier_List : SolneLia.Api.UI.MyPage
{
    protected HyperLink hlAdd;
    protected TextBox txtKeyword;
    protected GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager ListPager;

    #region 
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            ViewState["OrderByKey"] = "pk_Supplier";
            ViewState["OrderByType"] = true;
            // Stored before GridBind, which unboxes it as int on every bind.
            ViewState["RolePower"] = Sql.GetRolePower(int.Parse(Session["UserID"].ToString()));
            GridBind();
            Title = "供应商列表";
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
        AdminPager pager = new AdminPager(ListPager);
        pager.PageSize = String.PageSize();
        pager.ConnStr = Connection.ConnString();
        pager.TableName = "View_Supplier_List";
        pager.strGetFields = "*";

        // "1=1" lets each following condition be appended as " and ...".
        string filter = "1=1";
        if ((int)ViewState["RolePower"] < 100)
        {
            // Below power 100, a user sees their own suppliers plus every row whose TypeID is 1.
            filter += " and (fk_User=" + Session["UserID"].ToString() + " or TypeID=1)";
        }
        if (txtKeyword.Text.Trim() != "")
        {
            // Quotes are doubled so the keyword stays inside the LIKE literal; it matches full
            // name, contact or mobile.
            string v_Keyword = txtKeyword.Text.Trim().Replace("'", "''");
            filter += " and (FullName like '%" + v_Keyword + "%' or Contact like '%" + v_Keyword + "%' or Mobile like '%" + v_Keyword + "%')";
        }

        pager.@where = filter;
        pager.fldName = ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();
    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Unknown sort expressions are dropped, so fldName only ever holds a column's sort key.
        if (GridView1.Columns.Cast<DataControlField>().All(f => f.SortExpression != e.SortExpression))
        {
            return;
        }
        // The same column toggles the direction; a new column keeps the present direction.
        if (ViewState["OrderByKey"].ToString() == e.SortExpression)
        {
            ViewState["OrderByType"] = !(bool)ViewState["OrderByType"];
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
            // The id is encrypted once and used in both links; the lines below map type and status
            // codes through the Customer_List lookups.
            string id = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + id + "&active=" + Request.QueryString["active"];
            ((HyperLink)e.Row.FindControl("gvFollow")).NavigateUrl = "Follow.aspx?type=" + id + "&active=" + Request.QueryString["active"];
            ((Label)e.Row.FindControl("lblType")).Text = TypeID.GetTypeName("Customer_List", ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            ((Label)e.Row.FindControl("lblStatus")).Text = StatusID.GetStatusName("Customer_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
            String.ShowDel(e);
        }
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
        AdminGridView.SetDataRow(e, new string[] { "gvDelete" });
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "_delete")
        {
            // The index points into the current page's Rows, whose lblID holds the plain key.
            int index = Convert.ToInt32(e.CommandArgument);
            new SolneLia.Office.Supplier.List().DeleteData(int.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));
        }
        // Runs after every command so the grid reflects the deletion.
        GridBind();
    }
    #endregion
}
