/*
 * Lists service records from View_Service_List in a paged, sortable grid with keyword search and
 * row deletion. Sort state and role power live in ViewState and are read by GridBind, which every
 * handler calls. Data rows get encrypted edit links to Edit.aspx, type and status names, formatted
 * dates, and an attachment icon when a file path exists.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using SolneLia.Api.Text;
using SolneLia.Api.UI;
using SolneLia.Office;
using SolneLia.Office.Sys;
using SolneLia.Office.Service;
using Service = SolneLia.Office.Service;

public partial class Service_List : MyPage
{    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];

            ViewState["OrderByKey"] = "pk_Service";
            ViewState["OrderByType"] = true;

            // Cached role power below 100 limits the list to rows whose fk_User is the current
            // user.
            ViewState["RolePower"] = Sql.GetRolePower(int.Parse(Session["UserID"].ToString()));

            GridBind();
            Title = "客服列表";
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
        pager.PageSize = SolneLia.Office.String.PageSize();
        pager.ConnStr = Connection.ConnString();
        pager.TableName = "View_Service_List";
        pager.strGetFields = "*";
        // Starting from "1=1" lets each optional filter be appended with " and" without a
        // first-clause check.
        string where = "1=1";
        if ((int)ViewState["RolePower"] < 100)
        {
            where += " and fk_User=" + Session["UserID"].ToString();
        }
        if (txtKeyword.Text.Trim() != "")
        {
            // The filtered keyword is matched with LIKE against Title, Number or CustomerName.
            string s = CheckSql.Filter(txtKeyword.Text.Trim());
            where += " and (Title like '%" + s + "%' or Number like '%" + s + "%' or CustomerName like '%" + s + "%')";
        }
        pager.where = where;
        pager.fldName = ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();
    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string s = e.SortExpression;
        // Clicking the active column again flips OrderByType; clicking a different column keeps
        // the direction and changes only the key.
        if (ViewState["OrderByKey"].ToString() == s)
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
            // The row key is encrypted to match the decryption that Edit.aspx performs on its id
            // parameter.
            string sID = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + sID + "&active=" + Request.QueryString["active"];

            ((Label)e.Row.FindControl("lblType")).Text = TypeID.GetTypeName("Service_List", ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            ((Label)e.Row.FindControl("lblStatus")).Text = StatusID.GetStatusName("Service_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
            ((Label)e.Row.FindControl("lblStartDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblStartDate")).Text).ToString("yyyy-MM-dd");

            ((Label)e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");

            // A non-empty stored path is replaced by a paperclip link that opens Files.aspx in a
            // new window with the path encrypted; an empty path leaves the cell blank.
            if (((Label)e.Row.FindControl("lblAttachment")).Text != "")
            {
                ((Label)e.Row.FindControl("lblAttachment")).Text = "<a href=\"../Files.aspx?file="
                        + Security.EncryptString(((Label)e.Row.FindControl("lblAttachment")).Text)
                        + "\" target=\"_blank\"><i class=\"fa fa-paperclip\"></i></a>";
            }

            SolneLia.Office.String.ShowDel(e);
        }
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // The current sort state is passed on so the header can show the active column and
        // direction.
        AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);

        string[] arrColumn = { "gvDelete" };
        AdminGridView.SetDataRow(e, arrColumn);
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        Service.List bll = new Service.List();
        int index = 0;
        // The command argument is the row's index on the current page, and lblID in that row gives
        // the key that is deleted; the grid is rebound for every command.
        if (e.CommandName == "_delete")
        {
            index = Convert.ToInt32(e.CommandArgument);
            bll.DeleteData(int.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));
        }
        GridBind();
    }
}
