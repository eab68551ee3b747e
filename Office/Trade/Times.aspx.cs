/*
 * Handles per-visit deductions from a member's prepaid usage counts. lnbSearch_Click finds one
 * member by user name or phone and stores pk_Member in ViewState, and every later step depends on
 * that value. GridBind1 lists that member's packages with uses left in GridView1, and GridBind
 * pages through the member's usage log in GridView2. A deduct command on a GridView1 row lowers
 * that package's remaining count by one, writes a log entry and rebinds both grids.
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
using System.Collections;
using Wuqi.Webdiyer;
using SolneLia.Api.Text;
using SolneLia.Office;
using SolneLia.Api.UI;
public partial class Trade_Times : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // This prompt stays until a member with remaining packages is found; GridBind1 clears
            // it in that case.
            lblSelectInfo.Text = "<div style=\"text-align:center; padding:10px 0px 30px 0px; font-weight:700; font-size:13pt;\">请先查找需要计次的会员</div>";
            Page.Title = "计次消费";
        }
    }
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        string key = SolneLia.Api.Text.CheckSql.Filter(txtKeyword.Text.Trim());
        DataTable dt = new DataTable();
        ArrayList list = new ArrayList();
        list.Add(SqlHelper.CreateParameter("@Key", key, SqlDbType.NVarChar));
        // The same key is matched against both UserName and Phone1, and top 1 keeps a single row
        // when several match.
        dt = SqlHelper.SqlQueryDS("select top 1 * from Member_List where UserName=@Key or Phone1=@Key", list).Tables[0];
        if (dt.Rows.Count > 0)
        {
            ViewState["pk_Member"] = dt.Rows[0]["pk_Member"].ToString();
            lblFullName.Text = dt.Rows[0]["FullName"].ToString();
            lblLevelName.Text = dt.Rows[0]["LevelID"].ToString();
            lblBalance.Text = dt.Rows[0]["Powers"].ToString();
            lblPoints.Text = SolneLia.Office.String.ToDecimal(dt.Rows[0]["Point"].ToString()).ToString("N0");
            txtCustomerID.Text = dt.Rows[0]["pk_Member"].ToString();
            GridBind();
            GridBind1();
        }
        else
        {
            // Clearing pk_Member makes GridBind1 and lnbSearch1_Click treat the page as having no
            // member. GridBind is not called here because it builds its filter from that value.
            ViewState["pk_Member"] = null;
            lblFullName.Text = "XXX";
            lblLevelName.Text = "XXX";
            lblBalance.Text = "XXX";
            lblPoints.Text = "XXX";
            txtCustomerID.Text = "0";
            GridView1.DataSource = null;
            GridView1.DataBind();
        }
        // Counts the rows bound into GridView1, so the counter is 0 when no member was found.
        lblCounter.Text = GridView1.Rows.Count.ToString();
    }
    private void GridBind1()
    {
        if (ViewState["pk_Member"] != null)
        {
            DataTable dt = new DataTable();
            ArrayList list = new ArrayList();
            list.Add(SqlHelper.CreateParameter("@Member", ViewState["pk_Member"].ToString(), SqlDbType.Int));
            // Only packages with SurplusTimes above zero are listed, so a package used up by a
            // deduction disappears on the next rebind.
            dt = SqlHelper.SqlQueryDS("select * from View_Member_Times where fk_Member=@Member and SurplusTimes>0 order by pk_Times asc", list).Tables[0];
            GridView1.DataSource = dt;
            GridView1.DataBind();
            if (dt.Rows.Count > 0)
            {
                lblSelectInfo.Text = "";
            }
        }
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        string[] dataRowStyle = { "gvMinus" };
        AdminGridView.SetDataRow(e, dataRowStyle);
    }
 
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        int index = 0;
        if (e.CommandName == "_minus")
        {
            // The command argument is the row index within GridView1, used to read that row's
            // labels.
            index = Convert.ToInt32(e.CommandArgument);
            SolneLia.Office.Member.Times times = new SolneLia.Office.Member.Times();
            times.GetData(int.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));
            // The new count is computed from the label shown on the page; for example, a label of
            // 5 stores 4.
            times.SurplusTimes = SolneLia.Office.String.ToInt(((Label)GridView1.Rows[index].FindControl("lblSurplusTimes")).Text) - 1;
            times.UpdateData(int.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));

            SolneLia.Office.Member.TimesLog timeslog = new SolneLia.Office.Member.TimesLog();
            timeslog.fk_Member = int.Parse(((Label)GridView1.Rows[index].FindControl("lblMemberID")).Text);
            timeslog.fk_Product = int.Parse(((Label)GridView1.Rows[index].FindControl("lblProductID")).Text);
            timeslog.TotalTimes = int.Parse(((Label)GridView1.Rows[index].FindControl("lblTotalTimes")).Text);
            // This reads the same label before the deduction, so the log records the count as it
            // was: 5 in the example above.
            timeslog.SurplusTimes = int.Parse(((Label)GridView1.Rows[index].FindControl("lblSurplusTimes")).Text);
            timeslog.CurrentTimes = 1;
            // TypeID 0 marks a deduction. GridView2_RowDataBound shows 0 in red and any other
            // value in green.
            timeslog.TypeID = 0;
            timeslog.CreateUser = int.Parse(Session["UserID"].ToString());
            timeslog.CreateDate = DateTime.Now.ToString();
            timeslog.InsertData();

            Util.RunScript(Page, UpdatePanel1, "alert('扣次成功');");
        }
        // Rebinding both grids shows the new log entry and the updated remaining count.
        GridBind();
        GridBind1();
    }
    protected void lnbSearch1_Click(object sender, EventArgs e)
    {
        // GridBind builds its filter from pk_Member, so the log search is refused until a member
        // is found.
        if (ViewState["pk_Member"] == null)
        {
            Util.RunScript(Page, UpdatePanel1, "alert('请先查找会员');");
            return;
        }
        GridBind();
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////// 列表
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
        pager.TableName = "View_Member_TimesLog";
        pager.strGetFields = "*";
        // Limits the log to the member found by lnbSearch_Click.
        string where = "fk_Member=" + ViewState["pk_Member"].ToString();
        if (txtSearch.Text.Trim() != "")
        {
            // Single quotes are doubled because the keyword is placed inside a SQL string literal.
            string key = CheckSql.Filter(txtSearch.Text.Trim()).Replace("'", "''");
            where += " and ProductName like N'%" + key + "%'";
        }
        pager.where = where;
        // The pager keys and sorts on pk_Log, with OrderType set to true.
        pager.fldName = "pk_Log";
        pager.OrderType = true;
        GridView2.DataSource = pager.GetTable();
        GridView2.DataBind();
    }
    protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Replaces the raw TypeID in lblType with a colored label.
            if (((Label)e.Row.FindControl("lblType")).Text == "0")
            {
                ((Label)e.Row.FindControl("lblType")).Text = "<span style=\"color:red\">扣次</span>";
            }
            else
            {
                ((Label)e.Row.FindControl("lblType")).Text = "<span style=\"color:green\">充次</span>";
            }
        }
    }
}
