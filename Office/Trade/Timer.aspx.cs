/*
 * Tracks timed consumption sessions for members or walk-in customers and settles them into paid
 * orders. On first load the form gets defaults and the paged grid is bound; adding a session
 * inserts a Timer record and rebinds the grid. For each open row, row binding builds an openPanel
 * click script from the timer id, member id, elapsed span and a member summary. Settlement reads
 * txtID and txtMemberID, checks the amounts and the member's balance or points, and closes the
 * timer. It then inserts an order and deducts from balance or points with a log record.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using SolneLia.Api.Text;
using SolneLia.Api.UI;
using SolneLia.Office.Member;
using SolneLia.Api.Date;
using SolneLia.Office;
using SolneLia.Office.Sys;
using Order = SolneLia.Office.Order;

public partial class Trade_Timer : MyPage
{
    #region 页面设置

    /// <summary>
    /// 页面初始化定义
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Defaults are filled only on the first request, so postbacks keep what the user typed.
        if (!IsPostBack)
        {
            // The postback script runs first, then the button is disabled and relabelled, so a
            // second click cannot fire while the request is pending.
            btnAdd.Attributes["onclick"] = Page.ClientScript.GetPostBackEventReference(btnAdd, "") + ";this.disabled=true;this.value='请稍等...';";
            GridBind();
            Random ran = new Random();
            // Random.Next excludes its upper bound, so the number falls in 1000 to 9998.
            int RandKey = ran.Next(1000, 9999);
            txtNumber.Text = RandKey.ToString();
            txtStartTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The default end is one hour after the start; a start of 14:05:00 gives 15:05:00.
            txtEndTime.Text = DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss");
            // Fills the payment dropdown from Sys_TypeID rows whose TableName is Order_Payment,
            // using ID as the value; btnOrder_Click parses that value as PayType.
            Sql.DropDownListBind(ddlPayType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Order_Payment'", "ID", "asc");
            Title = "计时消费";
        }
    }

    #endregion

    #region 事件处理

    /// <summary>
    /// Switches the form to a walk-in customer, with zero balance and points and customer id 0.
    /// </summary>
    protected void btnSK_Click(object sender, EventArgs e)
    {
        txtKeyword.Text = "00000";
        lblFullName.Text = "散客";
        lblLevelName.Text = "无";
        lblBalance.Text = "0.00";
        lblPoints.Text = "0";
        txtCustomerID.Text = "0";
    }

    /// <summary>
    /// 添加计时
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // "XXX" in the name label counts as no member chosen, so the add stops with an alert.
        if (lblFullName.Text == "XXX")
        {
            Util.RunScript(this.Page, UpdatePanel1, "alert('请选择会员');");
            return;
        }
        // If the start time or number is blank, nothing is saved and no message is shown.
        if (txtStartTime.Text.Trim() != "" && txtNumber.Text.Trim() != "")
        {
            Int32 MemberID = 0;
            // A keyword that matches no member leaves MemberID at 0, so the session is stored as
            // walk-in.
            if (txtKeyword.Text.Trim() != "")
            {
                List obList = new List();
                obList.GetData(txtKeyword.Text.Trim());
                if (obList.pk_Member > 0)
                {
                    MemberID = obList.pk_Member;
                }
            }
            // New sessions start with StatusID 0; settlement later sets 1, which the grid and
            // settlement read as already settled.
            SolneLia.Office.Member.Timer laData = new SolneLia.Office.Member.Timer();
            laData.fk_Member = MemberID;
            laData.Number = txtNumber.Text.Trim();
            laData.TypeID = 0;
            laData.StatusID = 0;
            laData.Title = "";
            laData.Description = txtRemark.Text.Trim();
            laData.StartTime = txtStartTime.Text.Trim();
            laData.EndTime = txtEndTime.Text.Trim();
            // Session["UserID"] must be present and numeric, or Int32.Parse throws and nothing is
            // inserted.
            laData.CreateUser = Int32.Parse(this.Session["UserID"].ToString());
            laData.CreateDate = System.DateTime.Now.ToString();
            laData.ModifyUser = 0;
            laData.ModifyDate = System.DateTime.Now.ToString();
            laData.InsertData();
            GridBind();
        }
    }

    /// <summary>
    /// 搜索
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }

    #endregion

    #region 分页设置

    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ListPager_PageChanged(object sender, System.EventArgs e)
    {
        GridBind();
    }

    #endregion

    #region 公用方法

    /// <summary>
    /// 数据绑定GridView
    /// </summary>
    private void GridBind()
    {
        // The pager reads the current page from ListPager, so each page change only needs this
        // rebind.
        AdminPager Pager = new AdminPager(ListPager);
        Pager.PageSize = SolneLia.Office.String.PageSize();
        Pager.ConnStr = Connection.ConnString();
        Pager.TableName = "View_Member_Timer";
        Pager.strGetFields = "*";
        string strWhere = "1=1";
        if (txtSearch.Text.Trim() != "")
        {
            // The search text goes through CheckSql.Filter before it is joined into the LIKE
            // clause.
            string KeyWords = CheckSql.Filter(txtSearch.Text.Trim());
            // For the search text abc the clause becomes "1=1 and (Number like '%abc%' or
            // Description like '%abc%' or FullName like '%abc%')".
            strWhere = strWhere + " and (Number like '%" + KeyWords + "%' or Description like '%" + KeyWords + "%' or FullName like '%" + KeyWords + "%')";
        }
        Pager.where = strWhere;
        Pager.fldName = "pk_Timer";
        // Boolean.Parse("True") yields true for the order type used with pk_Timer.
        Pager.OrderType = Boolean.Parse("True");
        GridView2.DataSource = Pager.GetTable();
        GridView2.DataBind();
    }

    /// <summary>
    /// 数据行绑定事件重载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Rows without a member name show the walk-in label.
            if (((Label)e.Row.FindControl("lblFullName")).Text == "")
            {
                ((Label)e.Row.FindControl("lblFullName")).Text = "散客";
            }

            // This reads the raw status code, which is why it runs before the label is replaced
            // with its display name below.
            if (((Label)e.Row.FindControl("lblStatus")).Text == "1")
            {
                ((HyperLink)e.Row.FindControl("gvEnd")).Visible = false;
            }
            else
            {
                string TimerID = ((Label)e.Row.FindControl("lblID")).Text;
                string MemberID = ((Label)e.Row.FindControl("lblMemberID")).Text;
                // The start time is parsed from the label here, before the label is reformatted
                // further down.
                int SpanTime = Time.GetSpanTime(1, DateTime.Parse(((Label)e.Row.FindControl("lblStartTime")).Text), DateTime.Now);
                string MemberInfo = "";
                List obList = new List();
                // int.Parse throws if the member id label is empty or not numeric.
                obList.GetData(int.Parse(MemberID));
                if (obList.pk_Member > 0)
                {
                    // Each field is HTML-encoded here, and the whole string is JavaScript-encoded
                    // again when it is placed in the onclick call.
                    MemberInfo = "会员：" + HttpUtility.HtmlEncode(obList.FullName) + "&nbsp;&nbsp;&nbsp;&nbsp;等级：" + HttpUtility.HtmlEncode(Convert.ToString(obList.LevelID)) + "&nbsp;&nbsp;&nbsp;&nbsp;余额：" + HttpUtility.HtmlEncode(Convert.ToString(obList.Powers)) + "&nbsp;&nbsp;&nbsp;&nbsp;积分：" + obList.Point.ToString("N0");
                }
                else
                {
                    // Member id 0, or an id with no member record, gives the walk-in summary.
                    MemberInfo = "会员：散客";
                }
                ((HyperLink)e.Row.FindControl("gvEnd")).Attributes.Add("onclick", "openPanel('" + HttpUtility.JavaScriptStringEncode(TimerID) + "','" + HttpUtility.JavaScriptStringEncode(MemberID) + "','" + SpanTime + "','" + HttpUtility.JavaScriptStringEncode(MemberInfo) + "')");
            }
            
            ((Label)e.Row.FindControl("lblStatus")).Text = StatusID.GetStatusName("Member_Timer", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
            // The empty check keeps DateTime.Parse from throwing; the reformatted value drops the
            // seconds.
            if (((Label)e.Row.FindControl("lblStartTime")).Text != "")
            {
                ((Label)e.Row.FindControl("lblStartTime")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblStartTime")).Text).ToString("yyyy-MM-dd HH:mm");
            }
            if (((Label)e.Row.FindControl("lblEndTime")).Text != "")
            {
                ((Label)e.Row.FindControl("lblEndTime")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblEndTime")).Text).ToString("yyyy-MM-dd HH:mm");
            }
        }
    }
    #endregion

    #region 订单处理
    protected void ChangePrice_TextChanged(object sender, EventArgs e)
    {
        // Change is paid minus due: due 25 and paid 30 give 5.00. Underpayment gives a negative
        // value.
        decimal YingFuJinE = SolneLia.Office.String.ToDecimal(txtYingFu.Text.Trim());
        decimal ShiFuJinE = SolneLia.Office.String.ToDecimal(txtShiFu.Text.Trim());
        decimal ZhaoLingJinE = ShiFuJinE - YingFuJinE;

        // All three boxes are rewritten with two decimals, so a typed 25 shows as 25.00.
        txtYingFu.Text = YingFuJinE.ToString("N2");
        txtShiFu.Text = ShiFuJinE.ToString("N2");
        txtZhaoLing.Text = ZhaoLingJinE.ToString("N2");
    }
    protected void btnOrder_Click(object sender, EventArgs e)
    {
        // Both amounts must be filled before any lookup or write happens.
        if (txtYingFu.Text.Trim() == "")
        {
            Util.RunScript(this.Page, UpdatePanel1, "alert('请输入应付金额');");
            return;
        }
        if (txtShiFu.Text.Trim() == "")
        {
            Util.RunScript(this.Page, UpdatePanel1, "alert('请输入实收金额');");
            return;
        }
        // Settlement needs a nonzero timer id and a member id; if either is missing the click does
        // nothing and shows no message.
        if (txtID.Text.Trim() != "" && txtID.Text.Trim() != "0" && txtMemberID.Text.Trim() != "")
        {
            int PayType = int.Parse(ddlPayType.SelectedValue);

            // These walk-in defaults stay in place when the member lookup finds no record.
            decimal Powers = 0;
            decimal Points = 0;
            int MemberId = 0;
            int MemberSex = 0;
            string MemberName = "散客";
            string MemberPhoneNumber = "";
            string MemberMobile = "";
            string MemberEmail = "";
            string MemberAddress = "";

            List objMember = new List();
            objMember.GetData(int.Parse(txtMemberID.Text.Trim()));
            if (objMember.pk_Member > 0)
            {
                MemberId = objMember.pk_Member;
                MemberSex = objMember.Sex;
                MemberName = objMember.FullName;
                MemberPhoneNumber = objMember.Phone1;
                MemberMobile = objMember.Mobile;
                MemberEmail = objMember.Email;
                MemberAddress = objMember.Address;
                Powers = SolneLia.Office.String.ToDecimal(objMember.Powers);
                Points = objMember.Point;
            }

            // PayType 1 draws on the member balance (Powers); a walk-in has 0, so any positive
            // amount is refused.
            if (PayType == 1 && Powers < SolneLia.Office.String.ToDecimal(txtYingFu.Text.Trim()))
            {
                Util.RunScript(this.Page, UpdatePanel1, "alert('余额不足')");
                return;
            }

            // PayType 2 draws on points, one point per unit of the due amount.
            if (PayType == 2 && Points < SolneLia.Office.String.ToDecimal(txtYingFu.Text.Trim()))
            {
                Util.RunScript(this.Page, UpdatePanel1, "alert('积分不足')");
                return;
            }

            SolneLia.Office.Member.Timer obChange = new SolneLia.Office.Member.Timer();
            obChange.GetData(int.Parse(txtID.Text.Trim()));
            // The timer is reloaded from storage, so a session settled in another request is not
            // settled twice.
            if (obChange.StatusID == 1)
            {
                Util.RunScript(this.Page, UpdatePanel1, "alert('该计时已结算');");
                return;
            }
            // The end time is set to the moment of settlement, whatever end time was entered.
            obChange.EndTime = System.DateTime.Now.ToString();
            obChange.StatusID = 1;
            obChange.ModifyUser = Int32.Parse(this.Session["UserID"].ToString());
            obChange.ModifyDate = System.DateTime.Now.ToString();
            // The timer is closed before the order is written and before any deduction.
            obChange.UpdateData(obChange.pk_Timer);

            Order.List obList = new Order.List();
            obList.fk_Customer = MemberId;
            obList.fk_Express = 0;
            obList.fk_Contract = 0;
            obList.fk_Invoice = 0;
            obList.fk_User = Int32.Parse(this.Session["UserID"].ToString());
            obList.fk_Department = Int32.Parse(this.Session["DepartmentID"].ToString());
            obList.TypeID = 4;
            obList.StatusID = 2;
            // The order number is fourteen digits of the current time, down to the second.
            obList.OrderNumber = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            obList.TrackingNumber = string.Empty;
            obList.CustomerName = MemberName;
            obList.CustomerSex = MemberSex;
            obList.CustomerPhone1 = MemberPhoneNumber;
            obList.CustomerPhone2 = string.Empty;
            obList.CustomerQQ = string.Empty;
            obList.CustomerEmail = MemberEmail;
            obList.CustomerWX = MemberMobile;
            obList.CustomerWW = string.Empty;
            obList.ZipCode = string.Empty;
            obList.Country = string.Empty;
            obList.Province = string.Empty;
            obList.City = string.Empty;
            obList.County = string.Empty;
            obList.Address = MemberAddress;
            obList.Title = "计时消费";
            obList.Description = string.Empty;
            obList.Remark = txtOrderRemark.Text.Trim();
            obList.Note = string.Empty;
            obList.Freight = 0;
            obList.Premium = 0;
            // The order stores the due amount; the paid amount and change are not saved on it.
            obList.Amount = SolneLia.Office.String.ToDecimal(txtYingFu.Text.Trim());
            obList.Gross = 0;
            obList.Currency = 0;
            // The payment type id is stored as the order's account key.
            obList.fk_Account = PayType;
            obList.IsPay = true;
            obList.PayDate = System.DateTime.Now.ToString();
            obList.ShipmentDate = System.DateTime.Now.ToString();
            obList.ShipperCode = string.Empty;
            obList.LogisticCode = string.Empty;
            obList.LogisticInfo = string.Empty;
            obList.Comments = string.Empty;
            obList.IsAssess = false;
            obList.EndDate = System.DateTime.Now.ToString();
            obList.CreateUser = Int32.Parse(this.Session["UserID"].ToString());
            obList.CreateDate = System.DateTime.Now.ToString();
            obList.ModifyUser = 0;
            obList.ModifyDate = System.DateTime.Now.ToString();
            obList.InsertData();

            if (PayType == 1)
            {
                // The balance is logged and then written back as a string; a due amount of 25
                // stores 75 on a balance of 100.
                BalanceLog(MemberId, 1, obList.Amount, "计时消费扣除" + obList.Amount.ToString("N0") + "元");
                objMember.Powers = (Powers - obList.Amount).ToString();
                objMember.UpdateData(objMember.pk_Member);
            }

            if (PayType == 2)
            {
                // Points are reduced by the same amount as the due money value.
                PointLog(MemberId, 1, obList.Amount, "计时消费扣除" + obList.Amount.ToString("N0") + "积分");
                objMember.Point = (Points - obList.Amount);
                objMember.UpdateData(objMember.pk_Member);
            }
            // Reloading Timer.aspx clears the form and shows the grid with the session settled.
            Util.RunScript(this.Page, UpdatePanel1, "alert('结算成功');window.location.href='Timer.aspx'");
        }
    }
    #endregion

    #region 公共方法

    /// <summary>
    /// Records one balance movement; Amount2 is always 0 here, so AmountTotal equals the amount.
    /// </summary>
    private void BalanceLog(Int32 memberId, Int32 typeId, decimal amount, string desc)
    {
        Balance obBalance = new Balance();
        obBalance.fk_Member = memberId;
        obBalance.TypeID = typeId;
        obBalance.StatusID = 0;
        obBalance.Amount1 = amount;
        obBalance.Amount2 = 0;
        obBalance.AmountTotal = obBalance.Amount1 + obBalance.Amount2;
        obBalance.Title = desc;
        obBalance.Remark = string.Empty;
        obBalance.CreateDate = System.DateTime.Now.ToString();
        obBalance.CreateUserID = Int32.Parse(this.Session["UserID"].ToString());
        obBalance.ModifyDate = System.DateTime.Now.ToString();
        obBalance.ModifyUserID = 0;
        obBalance.InsertData();
    }

    /// <summary>
    /// Records one points movement with a single Amount field, in the same shape as BalanceLog.
    /// </summary>
    private void PointLog(Int32 memberId, Int32 typeId, decimal amount, string desc)
    {
        Point obPoint = new Point();
        obPoint.fk_Member = memberId;
        obPoint.TypeID = typeId;
        obPoint.StatusID = 0;
        obPoint.Amount = amount;
        obPoint.Title = desc;
        obPoint.Remark = string.Empty;
        obPoint.CreateDate = System.DateTime.Now.ToString();
        obPoint.CreateUserID = Int32.Parse(this.Session["UserID"].ToString());
        obPoint.ModifyDate = System.DateTime.Now.ToString();
        obPoint.ModifyUserID = 0;
        obPoint.InsertData();
    }

    #endregion
}
