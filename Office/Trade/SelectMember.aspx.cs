/*
 * Shows Member_List in a paged grid ordered by pk_Member, with an optional keyword search. For
 * each data row, the gvAdd link becomes a javascript:setMember call with six string arguments
 * taken from that row's labels.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

using SolneLia.Api.UI;
using SolneLia.Office;
using String = SolneLia.Office.String;

/// <summary>
/// Member pick-list of the cashier pages: a chosen row fills the opener's member box (txtKeyword,
/// txtCustomerID, lblFullName, lblLevelName, lblBalance, lblPoints).
/// </summary>
public partial class Trade_SelectMember : SolneLia.Api.UI.MyPage
{
    protected TextBox txtKeyword;
    protected GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager ListPager;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            GridBind();
            Title = "选择会员";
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
        pager.TableName = "Member_List";
        pager.strGetFields = "*";
        // "1=1" lets the keyword clause be appended with " and ...".
        string filter = "1=1";
        if (txtKeyword.Text.Trim() != "")
        {
            // Passes the keyword through CheckSql.Filter and then doubles quotes; it matches user
            // name, full name or Phone1.
            string key = SolneLia.Api.Text.CheckSql.Filter(txtKeyword.Text.Trim()).Replace("'", "''");
            filter += " and (UserName like '%" + key + "%' or FullName like '%" + key + "%' or Phone1 like '%" + key + "%')";
        }
        pager.@where = filter;
        pager.fldName = "pk_Member";
        pager.OrderType = true;
        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();
    }
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The order here is the order of the setMember arguments: user name, id, full name,
            // level, balance, points.
            string[] cols = { "lblUserName", "lblID", "lblFullName", "lblLevel", "lblBalance", "lblPoints" };
            string args = "";
            foreach (string col in cols)
            {
                // JavaScriptStringEncode escapes quotes and backslashes so each value stays in its
                // single-quoted literal; only the first gets no leading comma, so labels "a" and
                // "7" build 'a','7'.
                args += (args == "" ? "'" : ",'") + HttpUtility.JavaScriptStringEncode(((Label)e.Row.FindControl(col)).Text) + "'";
            }
            ((HyperLink)e.Row.FindControl("gvAdd")).NavigateUrl = "javascript:setMember(" + args + ");";
        }
    }
}
