/*
 * Lists suppliers for selection, with a keyword filter, paging and column sorting. GridBind
 * rebuilds the query from three values held in ViewState, the sort key, the sort direction and the
 * role power, plus the keyword box. It is called on first load, on search, on page change and
 * after each accepted sort. Each row's add link calls the client function setReceiver1 with the
 * supplier's name and id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using SolneLia.Api.Text;
using SolneLia.Api.UI;
using SolneLia.Office;
using SolneLia.Office.Sys;
using String = SolneLia.Office.String;

public partial class Supplier_Search : SolneLia.Api.UI.MyPage
{
    #region 
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The initial sort is on pk_Supplier, with OrderByType true passed to the pager as the
            // order flag.
            ViewState["OrderByKey"] = "pk_Supplier";
            ViewState["OrderByType"] = true;

            // Role power is read once on the first load and cached, so later changes take effect
            // only when the page is opened again.
            ViewState["RolePower"] = Sql.GetRolePower(int.Parse(Session["UserID"].ToString()));

            GridBind();

            Title = lblTitle.Text = "查找供应商";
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

        // Starting from "1=1" lets each later condition be appended with " and".
        string filter = "1=1";

        if ((int)ViewState["RolePower"] < 100)
        {
            // Users below power 100 see only their own suppliers plus any with TypeID=1.
            filter += " and (fk_User=" + Session["UserID"].ToString() + " or TypeID=1)";
        }

        if (txtKeyword.Text.Trim() != "")
        {
            // Single quotes are doubled so the keyword stays inside the SQL string literal, for
            // example a'b becomes a''b.
            string v_Keyword = txtKeyword.Text.Trim().Replace("'", "''");

            // The two appends form one parenthesised OR group, opened here and closed at the end
            // of the next append, which matches the keyword as a substring in any listed column.
            filter += " and (FullName like '%" + v_Keyword + "%' or SupplierLevel like '%" + v_Keyword + "%' or SupplierType like '%" + v_Keyword 
                + "%' or SupplierState like '%" + v_Keyword + "%' or EmployeNum like '%" + v_Keyword + "%'";

            filter += " or Province like '%" + v_Keyword + "%' or City like '%" + v_Keyword + "%' or Address like '%" + v_Keyword 
                + "%' or Contact like '%" + v_Keyword + "%' or Mobile like '%" + v_Keyword + "%' or UserFullName like '%" + v_Keyword + "%')";
        }

        pager.@where = filter;
        pager.fldName = ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();
    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string s = e.SortExpression;
        // Only expressions that match a grid column's SortExpression are accepted, because the key
        // is passed straight to the pager as the ORDER BY field.
        if (!IsSortableColumn(s))
        {
            return;
        }
        // Clicking the same column flips the direction; choosing a new column keeps the current
        // direction.
        if (ViewState["OrderByKey"].ToString() == s)
        {
            if ((bool)ViewState["OrderByType"])
                ViewState["OrderByType"] = false;
            else
                ViewState["OrderByType"] = true;
        }
        else
        {
            ViewState["OrderByKey"] = e.SortExpression;
        }
        GridBind();
    }
    private bool IsSortableColumn(string sortExpression)
    {
        if (string.IsNullOrEmpty(sortExpression))
        {
            return false;
        }
        foreach (DataControlField field in GridView1.Columns)
        {
            if (field.SortExpression == sortExpression)
            {
                return true;
            }
        }
        return false;
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            HyperLink gvAdd = (HyperLink)e.Row.FindControl("gvAdd");
            // The name is escaped for a JavaScript string literal, and "%" becomes "%25" because
            // browsers percent-decode javascript: URLs before running them.
            gvAdd.NavigateUrl = "javascript:setReceiver1('" + HttpUtility.JavaScriptStringEncode(((Label)e.Row.FindControl("lblFullName")).Text).Replace("%", "%25") + "','" 
                + ((Label)e.Row.FindControl("lblID")).Text + "');";

            ((Label)e.Row.FindControl("lblType")).Text = TypeID.GetTypeName("Customer_List", 
                ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            ((Label)e.Row.FindControl("lblStatus")).Text = StatusID.GetStatusName("Customer_List", 
                ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
        }
    }
    #endregion
}
