/*
 * Shows a paged, searchable, sortable list of invoices. Page_Load stores the initial sort column,
 * sort direction and the user's role power in ViewState. Every later event (search, page change,
 * sort, delete) rebuilds the grid through GridBind, which composes a WHERE clause and asks
 * AdminPager for the current page of View_Invoice_List. RowDataBound turns raw column values into
 * display text and encrypted edit and attachment links, and RowCommand deletes a row by its key.
 */
using SolneLia.Api.Text;
using SolneLia.Api.UI;
using SolneLia.Office;
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using String = SolneLia.Office.String;

public class Invoice_List : MyPage, IRequiresSessionState
{
    protected HyperLink hlAdd;
    protected System.Web.UI.WebControls.TextBox txtKeyword;
    protected LinkButton lnbSearch;
    protected GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager ListPager;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!base.IsPostBack)
        {
            this.hlAdd.NavigateUrl = "Edit.aspx?active=" + base.Request.QueryString["active"];
            // The sort key and direction live in ViewState so they survive postbacks.
            // GridView1_Sorting changes them, and GridBind and RowCreated read them.
            this.ViewState["OrderByKey"] = "pk_Invoice";
            this.ViewState["OrderByType"] = true;
            // Role power is read once, on the first request, and cached. GridBind uses it on every
            // rebind to decide whether to limit rows to the current user.
            this.ViewState["RolePower"] = Sql.GetRolePower(int.Parse(this.Session["UserID"].ToString()));
            this.GridBind();
            base.Title = "发票列表";
        }
    }

    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        this.GridBind();
    }

    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        this.GridBind();
    }

    private void GridBind()
    {
        AdminPager pager = new AdminPager(this.ListPager);
        pager.PageSize = String.PageSize();
        pager.ConnStr = Connection.ConnString();
        pager.TableName = "View_Invoice_List";
        pager.strGetFields = "*";
        // Starting with "1=1" lets each optional condition be appended as " and ...", whether or
        // not earlier ones were added.
        string str = "1=1";
        // Users with role power below 100 see only invoices whose fk_User is their own ID; 100 and
        // above see all invoices.
        if (((int) this.ViewState["RolePower"]) < 100)
        {
            str = str + " and fk_User=" + this.Session["UserID"].ToString();
        }
        if (this.txtKeyword.Text.Trim() != "")
        {
            // Single quotes are doubled so the keyword stays inside the quoted LIKE pattern, e.g.
            // O'Neil becomes O''Neil. The keyword is matched anywhere in Title, Number or
            // CustomerName.
            string keyword = this.txtKeyword.Text.Trim().Replace("'", "''");
            str = str + " and (Title like '%" + keyword + "%' or Number like '%" + keyword + "%' or CustomerName like '%" + keyword + "%')";
        }
        pager.where = str;
        pager.fldName = this.ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool) this.ViewState["OrderByType"];
        this.GridView1.DataSource = pager.GetTable();
        this.GridView1.DataBind();
    }

    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string sortExpression = e.SortExpression;
        // Only sort expressions that equal some column's SortExpression are accepted; anything
        // else is ignored and the grid is not rebound.
        if (!this.IsColumnSortExpression(sortExpression))
        {
            return;
        }
        // Clicking the current sort column flips the direction. A different column becomes the key
        // and keeps the current direction.
        if (this.ViewState["OrderByKey"].ToString() == sortExpression)
        {
            if ((bool) this.ViewState["OrderByType"])
            {
                this.ViewState["OrderByType"] = false;
            }
            else
            {
                this.ViewState["OrderByType"] = true;
            }
        }
        else
        {
            this.ViewState["OrderByKey"] = e.SortExpression;
        }
        this.GridBind();
    }

    /// <summary>
    /// Returns false for null or empty input, and true only on an exact match with a column's
    /// SortExpression.
    /// </summary>
    private bool IsColumnSortExpression(string sortExpression)
    {
        if (string.IsNullOrEmpty(sortExpression))
        {
            return false;
        }
        foreach (DataControlField field in this.GridView1.Columns)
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
            // The row key is encrypted before going into the edit link, and Edit.aspx decrypts it.
            // The type and status labels arrive holding IDs and are replaced by their names.
            // Amount and dates are reformatted, so each of those labels must hold parseable text.
            string id = Security.EncryptString(((Label) e.Row.FindControl("lblID")).Text);
            ((HyperLink) e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + id + "&active=" + base.Request.QueryString["active"];
            ((Label) e.Row.FindControl("lblType")).Text = SolneLia.Office.Sys.TypeID.GetTypeName("Invoice_List", ((Label) e.Row.FindControl("lblType")).Text, "CHS");
            ((Label) e.Row.FindControl("lblStatus")).Text = SolneLia.Office.Sys.StatusID.GetStatusName("Invoice_List", ((Label) e.Row.FindControl("lblStatus")).Text, "CHS");
            ((Label) e.Row.FindControl("lblAmount")).Text = decimal.Parse(((Label) e.Row.FindControl("lblAmount")).Text).ToString("N2");
            ((Label) e.Row.FindControl("lblStartDate")).Text = DateTime.Parse(((Label) e.Row.FindControl("lblStartDate")).Text).ToString("yyyy-MM-dd");
            ((Label) e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(((Label) e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");
            // The paperclip link is built only when an attachment path is stored; the path is
            // passed encrypted to Files.aspx.
            if (((Label) e.Row.FindControl("lblAttachment")).Text != "")
            {
                ((Label) e.Row.FindControl("lblAttachment")).Text = "<a href=\"../Files.aspx?file=" + Security.EncryptString(((Label) e.Row.FindControl("lblAttachment")).Text) + "\" target=\"_blank\"><i class=\"fa fa-paperclip\"></i></a>";
            }
            // String.ShowDel receives every data row after its labels are formatted.
            String.ShowDel(e);
        }
    }

    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // The current sort key and direction are passed along for every created row, and gvDelete
        // is the only control named for SetDataRow.
        AdminGridView.SetSortingRowCreated(e, (string) this.ViewState["OrderByKey"], (bool) this.ViewState["OrderByType"], this.GridView1);
        string[] controls = new string[] { "gvDelete" };
        AdminGridView.SetDataRow(e, controls);
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Invoice.List list = new SolneLia.Office.Invoice.List();
        int index = 0;
        // Only "_delete" is handled. CommandArgument is the row index within the current page's
        // Rows, and its lblID gives the invoice key. The grid is rebound after any command.
        if (e.CommandName == "_delete")
        {
            index = Convert.ToInt32(e.CommandArgument);
            list.DeleteData(int.Parse(((Label) this.GridView1.Rows[index].FindControl("lblID")).Text));
        }
        this.GridBind();
    }

    /// <summary>
    /// Exposes the request's HttpApplication through the page context.
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Exposes the request's profile, cast to DefaultProfile.
    /// </summary>
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile) this.Context.Profile;
        }
    }
}
