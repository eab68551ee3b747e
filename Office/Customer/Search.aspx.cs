/*
 * Shows a paged, sortable grid of customers to pick from. Page_Load stores the sort column, sort
 * direction and the user's role power in ViewState once. Search, page change and sort events all
 * call GridBind, which rebuilds the filter from ViewState and the keyword box each time.
 * RowDataBound turns each row into a javascript link carrying the customer's name and ID.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;

using SolneLia.Api.UI;
using SolneLia.Office;
using SolneLia.Office.Sys;
using String = SolneLia.Office.String;

/// <summary>
/// Customer pick-list of the edit pages: a chosen row fills the opener's txtReceiver/txtReceiverID.
/// </summary>
public partial class Customer_Search : SolneLia.Api.UI.MyPage
{
    protected Label lblTitle;
    protected TextBox txtKeyword;
    protected GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager ListPager;

    #region 
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ViewState["OrderByKey"] = "pk_Customer";
            ViewState["OrderByType"] = true;
            // Session["UserID"] must already be set; if it is missing, ToString throws.
            ViewState["RolePower"] = Sql.GetRolePower(int.Parse(Session["UserID"].ToString()));
            GridBind();
            Title = lblTitle.Text = "查找客户";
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
        pager.TableName = "Customer_List";
        pager.strGetFields = "*";

        string filter = "1=1";
        // Below power 100 the list holds only the user's own customers plus those with TypeID 1;
        // 100 and above sees every row.
        if ((int)ViewState["RolePower"] < 100)
        {
            filter += " and (fk_User=" + Session["UserID"].ToString() + " or TypeID=1)";
        }
        if (txtKeyword.Text.Trim() != "")
        {
            // Doubling single quotes keeps the keyword inside the SQL string literal, e.g. O'Neil
            // becomes O''Neil.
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
        // A sort expression that matches no grid column is ignored, so only column keys ever reach
        // fldName.
        if (GridView1.Columns.Cast<DataControlField>().All(f => f.SortExpression != e.SortExpression))
        {
            return;
        }
        // Clicking the current sort column flips the direction; a different column becomes the key
        // and keeps the current direction.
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
        // The name is JavaScript-string-encoded and then % becomes %25, because the browser
        // percent-decodes a javascript: URL before running it.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ((HyperLink)e.Row.FindControl("gvAdd")).NavigateUrl = "javascript:setReceiver1('" + System.Web.HttpUtility.JavaScriptStringEncode(((Label)e.Row.FindControl("lblFullName")).Text).Replace("%", "%25") + "','"
                + ((Label)e.Row.FindControl("lblID")).Text + "');";
            ((Label)e.Row.FindControl("lblType")).Text = TypeID.GetTypeName("Customer_List", ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            ((Label)e.Row.FindControl("lblStatus")).Text = StatusID.GetStatusName("Customer_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
        }
    }
    #endregion
}
