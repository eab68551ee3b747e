/*
 * Lists room sets from Member_RoomSet with paging, title search, column sorting and row delete.
 * The sort field and direction are kept in ViewState, starting as pk_Set ascending. GridBind, the
 * header styling in RowCreated, and the Sorting handler all read these values. Each row's edit
 * link carries its id encrypted and passes the active query value through.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

using SolneLia.Api.UI;
using SolneLia.Office;
using SolneLia.Office.Sys;
using SolneLia.Office.Member;

using Wuqi.Webdiyer;
using String = SolneLia.Office.String;

public partial class Trade_RoomSet : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The active query value is passed on to the edit page so it stays the same across
            // pages.
            hlAdd.NavigateUrl = "RoomSetEdit.aspx?active=" + Request.QueryString["active"];
            ViewState["OrderByKey"] = "pk_Set";
            // Sort state must be in ViewState before the first GridBind, because both GridBind and
            // RowCreated cast it directly.
            ViewState["OrderByType"] = true;
            GridBind();
            Title = "房台管理";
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
        AdminPager adminPager = new AdminPager(ListPager);
        adminPager.PageSize = String.PageSize();
        adminPager.ConnStr = Connection.ConnString();
        adminPager.TableName = "Member_RoomSet";//获取表名
        adminPager.strGetFields = "*";
        //SQL删选条件字段;

        string strWhere = "pk_Set>0";
        // The title search is passed through CheckSql.Filter before being placed in the like
        // clause.
        if (txtKeyword.Text.Trim() != "")
        {
            string strKeyword = SolneLia.Api.Text.CheckSql.Filter(txtKeyword.Text.Trim());
            strWhere += " and Title like '%" + strKeyword + "%'";
        }

        adminPager.where = strWhere;
        adminPager.fldName = ViewState["OrderByKey"].ToString();//排序的字段名
        // True sorts ascending and false descending, as the pager's own comment notes.
        adminPager.OrderType = (bool)ViewState["OrderByType"]; //0降序，非0升序
        GridView1.DataSource = adminPager.GetTable();//获取表数据并绑定控件
        GridView1.DataBind();
    }

    /// <summary>
    /// Clicking the current sort column flips the direction, while clicking another column switches
    /// to it and keeps the current direction. For example, pk_Set ascending then Title gives Title
    /// ascending, and clicking Title again gives Title descending.
    /// </summary>
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string strSortKey = e.SortExpression;
        if (ViewState["OrderByKey"].ToString() == strSortKey)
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

    /// <summary>
    /// Each data row gets an encrypted edit link, type and status names in place of codes, and a
    /// delete confirmation from String.ShowDel.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //将行的主键编码
            string strRowKey = SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            //修改的链接；修改按钮传过去的参数为strRowKey，参看GridView模版列里面的定义
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "RoomSetEdit.aspx?id=" + strRowKey + "&active=" + Request.QueryString["active"];
            //房台类型
            ((Label)e.Row.FindControl("lblType")).Text = TypeID.GetTypeName("Member_RoomSet", ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            //房台状态
            ((Label)e.Row.FindControl("lblStatus")).Text = StatusID.GetStatusName("Member_RoomSet", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
            //删除按钮点击时产生一个删除提示对话框并显示相关删除内容
            String.ShowDel(e);
        }
    }

    /// <summary>
    /// This runs for every row, including the header, where SetSortingRowCreated reads the saved
    /// sort key and direction; gvDelete is the delete button passed to SetDataRow for data rows.
    /// </summary>
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        //设置表头样式
        AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
        //设置数据列样式
        string[] strDelButtons = { "gvDelete" };
        AdminGridView.SetDataRow(e, strDelButtons);
    }
    /// <summary>
    /// CommandArgument is the row index within the current page of GridView1.Rows, and its lblID
    /// gives the set to delete. GridBind runs after any command, so the deleted row disappears from
    /// the list.
    /// </summary>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        
        RoomSet oRoom = new RoomSet();
        int intIndex = 0;
        // 删除主题
        if (e.CommandName == "_delete")
        {
            intIndex = Convert.ToInt32(e.CommandArgument);
            oRoom.DeleteData(int.Parse(((Label)GridView1.Rows[intIndex].FindControl("lblID")).Text));
        }
        GridBind();
    }
}
