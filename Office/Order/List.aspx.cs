/*
 * Lists orders in a paged, sortable grid, filtered by status, keyword, order type and, for users
 * whose role power is below 100, by their own user ID. On first load Page_Load stores the status
 * chosen in the query string in session, renders the status links, seeds the sort key, sort
 * direction and role power into view state, then binds. Search, paging, sorting and row commands
 * all rebind through GridBind, which reads that session and view state. RowCreated and
 * RowDataBound format each grid row, and the Excel link exports a table built separately from
 * every row of the order view.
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
using System.Xml.Linq;
using SolneLia.Api.UI;
using SolneLia.Api.File;
using SolneLia.Api.Text;
using SolneLia.Office;
using SolneLia.Office.Sys;

public class Order_List : MyPage
{
    /// <summary>
    /// Controls declared in the page markup; GridView1 and ListPager are filled only through
    /// GridBind.
    /// </summary>
    protected HyperLink hlAdd;
    protected LinkButton lnbExcel;
    protected Label lblStatus;
    protected TextBox txtKeyword;
    protected LinkButton lnbSearch;
    protected GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager ListPager;

    /// <summary>
    /// Casts the request's profile to the default profile type so the page can use it typed.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The status filter lives in session, so it stays in force across later requests until
            // another statusId arrives; "-1" clears it and so shows every status.
            if (Request.QueryString["statusId"] != null)
            {
                if (Request.QueryString["statusId"] == "-1") //全部状态
                {
                    Session.Remove("OrderStatusID");
                }
                else
                {
                    Session["OrderStatusID"] = Request.QueryString["statusId"];
                }
            }

            // The "active" query value is passed on to the edit page and status links unchanged.
            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            lblStatus.Text = CreateStatus();

            // Default order is CreateDate ascending; GridView1_Sorting later flips or replaces
            // these two values.
            this.ViewState["OrderByKey"] = "CreateDate";
            this.ViewState["OrderByType"] = true;
            // Role power is read once and kept in view state, so postbacks reuse it without
            // another lookup; GridBind and the Excel visibility check both depend on it.
            this.ViewState["RolePower"] = Sql.GetRolePower(Int32.Parse(this.Session["UserID"].ToString()));
            GridBind();

            if (Int32.Parse(this.ViewState["RolePower"] + "") < 100)
            {
                this.lnbExcel.Visible = false;
            }

            this.Title = "订单列表";
        }
    }

    /// <summary>
    /// 订单状态.
    /// </summary>
    private string CreateStatus()
    {
        System.Text.StringBuilder sbHTML = new System.Text.StringBuilder();
        // Each row of Sys_StatusID for Order_List becomes one link; with no rows the method
        // returns an empty string and not even the "all" link is shown.
        DataTable dt = Sql.SqlQueryDS("select * from Sys_StatusID where TableName='Order_List' order by ID asc").Tables[0];
        if (dt.Rows.Count > 0)
        {
            string strDivClass = "label-back";
            // The "all" link is highlighted only when no status is held in session.
            if (Session["OrderStatusID"] == null)
            {
                strDivClass = "label-warning";
            }

            // Encoded once and reused in every link so the active value survives as one query
            // parameter.
            string strActive = HttpUtility.UrlEncode(Request.QueryString["active"] ?? "");

            sbHTML.Append("<a href=\"List.aspx?statusId=-1&active=" + strActive + "\" style='margin-right:10px;'><span class=\"label " + strDivClass + "\">全部</span></a>");

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strDivClass = "label-back";
                if (Session["OrderStatusID"] != null)
                {
                    if (Session["OrderStatusID"].ToString() == dt.Rows[i]["ID"].ToString())
                    {
                        strDivClass = "label-warning";
                    }
                }

                // A link gets the highlight class when its ID matches the session status as text,
                // e.g. session "3" matches row ID 3.
                sbHTML.Append("<a href=\"List.aspx?statusId=" + dt.Rows[i]["ID"].ToString() + "&active=" + strActive + "\" style='margin-right:10px;'><span class=\"label " + strDivClass + "\">" + dt.Rows[i]["StatusName_CHS"].ToString() + "</span></a>");
            }
        }

        return sbHTML.ToString();
    }

    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }

    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind();
    }

    #region 绑定数据
    /// <summary>
    /// 绑定数据库数据.
    /// </summary>
    private void GridBind()
    {
        // Page size, connection string, view, filter and sort order are all set on the pager
        // before GetTable runs the query.
        AdminPager aPage = new AdminPager(ListPager);
        aPage.PageSize = SolneLia.Office.String.PageSize();
        aPage.ConnStr = Connection.ConnString();

        aPage.TableName = "View_Order_List";
        aPage.strGetFields = "*";


        // "1=1" lets every optional filter below be appended uniformly with " and ...".
        string strWhere = "1=1";


        // Users below 100 see only orders whose fk_User is their own session user ID.
        if (Int32.Parse(this.ViewState["RolePower"] + "") < 100)
        {
            strWhere += " and fk_User=" + this.Session["UserID"].ToString();
        }

        if (txtKeyword.Text.Trim() != "")
        {
            //关键字处理
            string strKeyword = CheckSql.Filter(txtKeyword.Text.Trim());
            // The filtered keyword is matched as a substring against seven columns joined by or,
            // and the whole group is wrapped in parentheses so it combines with the other
            // and-filters.
            strWhere += " and (OrderNumber like '%" + strKeyword + "%' or Title like '%" + strKeyword + "%' or FullName like '%" + strKeyword + "%' or CustomerName like '%" + strKeyword + "%' or CustomerPhone1 like '%" + strKeyword + "%'";
            strWhere += " or UserFullName like '%" + strKeyword + "%' or Amount like '%" + strKeyword + "%')";
        }

        if (Session["OrderStatusID"] != null)
        {
            // Parsed to int before appending; a non-numeric session value makes Int32.Parse throw.
            strWhere += " and StatusID=" + Int32.Parse(Session["OrderStatusID"].ToString());
        }

        if (Request.QueryString["type"] != null)
        {
            // The type query value is parsed the same way, so a non-numeric value throws instead
            // of binding.
            strWhere += " and TypeID=" + Int32.Parse(Request.QueryString["type"]);
        }

        aPage.where = strWhere;

        // Sort key and direction come from view state, so paging and searching keep the order
        // chosen last.
        aPage.fldName = this.ViewState["OrderByKey"].ToString();	//排序主字段
        aPage.OrderType = (bool)this.ViewState["OrderByType"];	//排序方式，true为升序；false为降序
        GridView1.DataSource = aPage.GetTable();
        GridView1.DataBind();
    }

    /// <summary>
    /// 执行排序
    /// </summary>
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Clicking the current key flips direction (CreateDate ascending becomes descending);
        // clicking a new key switches to it but keeps the current direction.
        string sortExpression = e.SortExpression;

        if (this.ViewState["OrderByKey"].ToString() == sortExpression)
        {
            if ((bool)this.ViewState["OrderByType"])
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

        GridBind();
    }

    /// <summary>
    /// 设置行数据的显示.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The raw ID is encrypted before being put into the edit, item and view links; the
            // unencrypted label text is still used below for the item count query.
            string strId = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);

            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + strId + "&active=" + Request.QueryString["active"];

            //订单金额保留1位小数
            Label lblAmount = (Label)e.Row.FindControl("lblAmount");
            // Formatted with one decimal, e.g. 1234.56 becomes "1,234.6" under an English culture;
            // the label must hold a parsable decimal or decimal.Parse throws.
            decimal decAmount = decimal.Parse(((Label)e.Row.FindControl("lblAmount")).Text);
            lblAmount.Text = decAmount.ToString("N1");

            ((Label)e.Row.FindControl("lblType")).Text = TypeID.GetTypeName("Order_List", ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            ((Label)e.Row.FindControl("lblPayType")).Text = TypeID.GetTypeName("Order_Payment", ((Label)e.Row.FindControl("lblPayType")).Text, "CHS");
            ((Label)e.Row.FindControl("lblStatus")).Text = StatusID.GetStatusName("Order_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");

            Label lblCreateDate = (Label)e.Row.FindControl("lblCreateDate");
            // Reformatted to minutes, e.g. a stored 2:05:33 PM time shows as 14:05.
            DateTime dtCreateDate = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text);
            lblCreateDate.Text = dtCreateDate.ToString("yyyy-MM-dd HH:mm");

            // One count query runs per bound row against Order_Item.
            int iItemCount = Sql.GetResultCount("Order_Item", "fk_Order=" + ((Label)e.Row.FindControl("lblID")).Text);
            Label lblItem = (Label)e.Row.FindControl("lblItem");
            lblItem.Text = "<a href=\"Item.aspx?orderId=" + strId + "&active=143,144\">" + iItemCount + "</a>";

            // Paid orders show "是" with the pay date as tooltip; any other text, including
            // "False", shows "否".
            if (((Label)e.Row.FindControl("lblPay")).Text == "True")
            {
                ((Label)e.Row.FindControl("lblPay")).Text = "是";
                ((Label)e.Row.FindControl("lblPay")).ToolTip = DateTime.Parse(((Label)e.Row.FindControl("lblPayDate")).Text).ToString("yyyy-MM-dd");
            }
            else
            {
                ((Label)e.Row.FindControl("lblPay")).Text = "否";
            }

            string strViewUrl = "View.aspx?id=" + strId;
            // The view URL is encoded before being placed inside the openWin call, together with
            // the values 600 and 800.
            strViewUrl = HttpUtility.UrlEncode(strViewUrl);
            ((HyperLink)e.Row.FindControl("gvView")).NavigateUrl = "javascript:openWin('" + strViewUrl + "',600,800)";

            // The row is then handed to the shared ShowDel helper.
            SolneLia.Office.String.ShowDel(e);
        }
    }

    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Runs for every row type, applying the sort state from view state and centring the
        // gvDelete column.
        AdminGridView.SetSortingRowCreated(e, (string)this.ViewState["OrderByKey"], (bool)this.ViewState["OrderByType"], this.GridView1);
        string[] sAlignCenter = new string[] { "gvDelete" };
        AdminGridView.SetDataRow(e, sAlignCenter);
    }

    #endregion


    #region 栏目相关
    //执行删除相关操作
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Order.List order = new SolneLia.Office.Order.List();
        // For "_delete" the command argument is the row index on the current page, used to read
        // that row's hidden lblID.
        int rowIndex = 0; //GridView行索引

        if (e.CommandName == "_delete")
        {
            rowIndex = Convert.ToInt32(e.CommandArgument);
            order.DeleteData(Int32.Parse(((Label)GridView1.Rows[rowIndex].FindControl("lblID")).Text));
        }

        // The grid is rebound after any command, not only deletions.
        GridBind();
    }
    #endregion


    protected void lnbExcel_Click(object sender, EventArgs e)
    {
        // The Excel link is hidden in Page_Load when role power is below 100.
        Export.ToExcel(GetDT(), "订单信息报表.xls", "订单信息报表");
    }

    private DataTable GetDT()
    {
        //创建导出结果
        DataTable dtResult = new DataTable();
        //添加列名
        dtResult.Columns.Add("类型");
        dtResult.Columns.Add("订单编号");
        dtResult.Columns.Add("标题");
        dtResult.Columns.Add("会员");
        dtResult.Columns.Add("联系电话");
        dtResult.Columns.Add("金额");
        dtResult.Columns.Add("创建时间");
        dtResult.Columns.Add("商品");
        dtResult.Columns.Add("付款方式");
        dtResult.Columns.Add("状态");

        // Reads every row of View_Order_List newest first, independent of the grid's keyword,
        // status, type and user filters.
        DataTable dtOrder = Sql.SqlQueryDS("select * from View_Order_List order by CreateDate desc").Tables[0];

        if (dtOrder.Rows.Count > 0)
        {
            for (int i = 0; i < dtOrder.Rows.Count; i++)
            {
                //添加行数据
                DataRow dr = dtResult.NewRow();
                // Type, payment and status names are passed through GetContentSummary with 10 and
                // true before export.
                dr["类型"] = SolneLia.Api.Text.Content.GetContentSummary(TypeID.GetTypeName("Order_List", dtOrder.Rows[i]["TypeID"].ToString(), "CHS"), 10, true);
                dr["订单编号"] = dtOrder.Rows[i]["OrderNumber"].ToString();
                dr["标题"] = dtOrder.Rows[i]["Title"].ToString();
                dr["会员"] = dtOrder.Rows[i]["CustomerName"].ToString();
                dr["联系电话"] = dtOrder.Rows[i]["CustomerPhone1"].ToString();
                dr["金额"] = dtOrder.Rows[i]["Amount"].ToString();
                dr["创建时间"] = dtOrder.Rows[i]["CreateDate"].ToString();
                // Item count per order is fetched with one query per exported row.
                dr["商品"] = Sql.GetResultCount("Order_Item", "fk_Order=" + dtOrder.Rows[i]["pk_Order"].ToString());
                // The payment name is looked up from the fk_Account column under the Order_Payment
                // type list.
                dr["付款方式"] = SolneLia.Api.Text.Content.GetContentSummary(TypeID.GetTypeName("Order_Payment", dtOrder.Rows[i]["fk_Account"].ToString(), "CHS"), 10, true);
                dr["状态"] = SolneLia.Api.Text.Content.GetContentSummary(StatusID.GetStatusName("Order_List", dtOrder.Rows[i]["StatusID"].ToString(), "CHS"), 10, true);
                dtResult.Rows.Add(dr);
            }
        }

        return dtResult;
    }
}
