/*
 * Shows campaigns from View_Campaign_List in a paged, sortable grid. ViewState holds the sort key,
 * the sort direction and the user's role power. All three are set on the first load and read by
 * GridBind, which rebinds after a search, a page change, a sort or a delete. Users with role power
 * below 100 see only their own rows. Each row gets an encrypted edit link that Edit.aspx decrypts,
 * readable type and status names, and formatted numbers and dates.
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
using System.Data.SqlClient;
public partial class Campaign_List : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            // These ViewState values must exist before the first GridBind, because it and
            // RowCreated cast and parse them directly.
            ViewState["OrderByKey"] = "pk_Campaign";
            ViewState["OrderByType"] = true;
            ViewState["RolePower"] = Sql.GetRolePower(int.Parse(Session["UserID"].ToString()));
            GridBind();
            Title = "活动列表";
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
        AdminPager Pager = new AdminPager(ListPager);
        Pager.PageSize = SolneLia.Office.String.PageSize();
        Pager.ConnStr = Connection.ConnString();
        Pager.TableName = "View_Campaign_List";
        Pager.strGetFields = "*";
        // The "1=1" base lets each filter below be appended uniformly with " and ".
        string sWhere = "1=1";
        // Role power of 100 or more sees every campaign. Lower values limit rows to fk_User equal
        // to the session user.
        if((int)ViewState["RolePower"] < 100)
        {
            sWhere = sWhere + " and fk_User=" + Session["UserID"].ToString();
        }
        if (txtKeyword.Text.Trim() != "")
        {
            // Single quotes are doubled for the SQL literal, so O'Neil becomes O''Neil. The
            // keyword matches anywhere in Title or Target.
            string keyword = txtKeyword.Text.Trim().Replace("'", "''");
            sWhere = sWhere + " and (Title like '%" + keyword + "%' or Target like '%" + keyword + "%')";
        }
        Pager.where = sWhere;
        Pager.fldName = ViewState["OrderByKey"].ToString();
        Pager.OrderType = Boolean.Parse(ViewState["OrderByType"].ToString());
        GridView1.DataSource = Pager.GetTable();
        GridView1.DataBind();
    }
    /// <summary>
    /// Clicking the current sort column flips the boolean direction. Another column is accepted
    /// only if a grid column declares that sort expression, and the direction stays as it was. An
    /// unknown expression leaves the sort unchanged, but the grid still rebinds.
    /// </summary>
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string SortExpression = e.SortExpression; //排序键
        if (ViewState["OrderByKey"].ToString() == SortExpression)
        {
            if (Boolean.Parse(ViewState["OrderByType"].ToString()) == true)
            {
                ViewState["OrderByType"] = false;
            }
            else
            {
                ViewState["OrderByType"] = true;
            }
        }
        else if (IsSortableField(SortExpression))
        {
            ViewState["OrderByKey"] = e.SortExpression;
        }
        GridBind();
    }
    /// <summary>
    /// Match is exact and case-sensitive, and columns with no sort expression are skipped.
    /// </summary>
    private bool IsSortableField(string expression)
    {
        foreach (DataControlField field in GridView1.Columns)
        {
            if (!string.IsNullOrEmpty(field.SortExpression) && field.SortExpression == expression)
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
            // The raw key is encrypted so the edit link carries the form that Edit.aspx decrypts.
            string pk_Campaign = SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + pk_Campaign + "&active=" + Request.QueryString["active"];
            ((Label)e.Row.FindControl("lblType")).Text = SolneLia.Office.Sys.TypeID.GetTypeName("Campaign_List", ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            ((Label)e.Row.FindControl("lblStatus")).Text = SolneLia.Office.Sys.StatusID.GetStatusName("Campaign_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
            ((Label)e.Row.FindControl("lblBudget")).Text = Decimal.Parse(((Label)e.Row.FindControl("lblBudget")).Text).ToString("N2");
            ((Label)e.Row.FindControl("lblStartDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblStartDate")).Text).ToString("yyyy-MM-dd");
            ((Label)e.Row.FindControl("lblEndDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblEndDate")).Text).ToString("yyyy-MM-dd");
            ((Label)e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");
            SolneLia.Office.String.ShowDel(e);
        }
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Runs for every row, including the header. The current sort key and direction are passed
        // so the header can reflect them.
        AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
        string[] ht;
        ht = new string[] { "gvDelete" };
        AdminGridView.SetDataRow(e, ht);
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Campaign.List dbCampaign = new SolneLia.Office.Campaign.List();
        int index = 0;
        if (e.CommandName == "_delete")
        {
            // CommandArgument is the row index within the current page, and the key is read back
            // from that row's lblID label. The grid is rebound after any command.
            index = Convert.ToInt32(e.CommandArgument);
            dbCampaign.DeleteData(int.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));
        }
        GridBind();
    }
}
