/*
 * Manages a single room set, chosen by an encrypted id in the query string. It lists the set's
 * usage sessions from View_Member_Room, opens a new session, and settles an open one. Opening
 * inserts a Room row and marks the set StatusID 2 and in use. Settling sets the Room to StatusID
 * 1, returns the set to StatusID 1 and not in use, and inserts an order of TypeID 5. For pay type
 * 1 or 2, settling also deducts the amount from the member's balance or points and logs it through
 * BalanceLog or PointLog. ViewState["pk_Set"], written on first load, ties every handler to the
 * same set.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI.WebControls;

using SolneLia.Api;
using SolneLia.Api.UI;
using SolneLia.Api.Date;
using SolneLia.Office;
using SolneLia.Office.Sys;
using SolneLia.Office.Member;
using SolneLia.Office.Order;

using Wuqi.Webdiyer;
using String = SolneLia.Office.String;

public partial class Trade_RoomEdit : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // 加载按钮指令
            btnAdd.Attributes["onclick"] = this.GetPostBackEventReference(btnAdd) + ";this.disabled=true;this.value='请稍等...';";

            if (Request.QueryString["id"] != null)
            {
                // Every later handler reads ViewState["pk_Set"], so the page must be opened with
                // the id parameter.
                ViewState["pk_Set"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["id"]);
                RoomSet oSet = new RoomSet();
                oSet.GetData(int.Parse(ViewState["pk_Set"].ToString()));
                // StatusID 2 is the value btnAdd_Click writes when a session opens, so an occupied
                // set shows the add button disabled.
                if (oSet.StatusID == 2)
                {
                    btnAdd.Enabled = false;
                }
                GridBind();
                 // The default session starts now and ends one hour later, both in yyyy-MM-dd
                 // HH:mm:ss form.
                 txtStartTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                 txtEndTime.Text = System.DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss");

                 // 绑定支付方式
				 Sql.DropDownListBind(ddlPayType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Order_Payment'", "ID", "asc");

                // The page title and label combine the set's type name and its own title.
                Title = lblTitle.Text = TypeID.GetTypeName("Member_RoomSet", oSet.TypeID.ToString(), "CHS") + "：" + oSet.Title;
            }
        }
    }

    /// <summary>
    /// Fills the member fields with the walk-in values and customer ID 0, which clears the "XXX"
    /// marker so btnAdd_Click accepts the entry.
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

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        if (lblFullName.Text == "XXX")
        {
            Util.RunScript(Page, UpdatePanel1, "alert('请选择会员');");
            return;
        }
        // Only the start time is required; the end time is saved exactly as typed.
        if (txtStartTime.Text.Trim() != "")
        {
            int intMemberID = 0;
            // The member is looked up by the keyword text, not by txtCustomerID. An empty keyword
            // or a failed match saves the session with member 0.
            if (txtKeyword.Text.Trim() != "")
            {
                SolneLia.Office.Member.List oMember = new SolneLia.Office.Member.List();
                oMember.GetData(txtKeyword.Text.Trim());
                if (oMember.pk_Member > 0)
                {
                    intMemberID = oMember.pk_Member;
                }
            }

            Room oRoom = new Room();
            oRoom.fk_Member = intMemberID;
            // int.Parse on the ViewState value requires the set id that Page_Load stored.
            oRoom.fk_Set = int.Parse(ViewState["pk_Set"].ToString());
            oRoom.TypeID = 0;
            oRoom.StatusID = 0;
            oRoom.Title = "";
            oRoom.Description = txtRemark.Text.Trim();
            oRoom.StartTime = txtStartTime.Text.Trim();
            oRoom.EndTime = txtEndTime.Text.Trim();
            oRoom.CreateUser = int.Parse(Session["UserID"].ToString());
            oRoom.CreateDate = System.DateTime.Now.ToString();
            oRoom.ModifyUser = 0;
            oRoom.ModifyDate = System.DateTime.Now.ToString();
            oRoom.InsertData();

            // The set is re-read and marked StatusID 2, in use, with a last-use time of now, which
            // is the state Page_Load checks to disable adding.
            RoomSet oSet = new RoomSet();
            oSet.GetData(int.Parse(ViewState["pk_Set"].ToString()));
            oSet.StatusID = 2;
            oSet.IsUse = true;
            oSet.LastUse = System.DateTime.Now.ToString();
            oSet.UpdateData(oSet.pk_Set);
            // The add button is disabled right away so the same set cannot be opened twice before
            // the next full load.
            btnAdd.Enabled = false;

            GridBind();
        }
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("Room.aspx");
    }

    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }
    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind();
    }

    /// <summary>
    /// Pages the sessions of the current set only, ordered by pk_Room ascending. A search term is
    /// passed through CheckSql.Filter and then matched against either Description or FullName.
    /// </summary>
    private void GridBind()
    {
        AdminPager adminPager = new AdminPager(ListPager);
        adminPager.PageSize = String.PageSize();
        adminPager.ConnStr = Connection.ConnString();
        adminPager.TableName = "View_Member_Room";//获取表名
        adminPager.strGetFields = "*";
        //SQL删选条件字段;

        string strWhere = "fk_Set=" + ViewState["pk_Set"].ToString();
        if (txtSearch.Text.Trim() != "")
        {
            string strKeyword = SolneLia.Api.Text.CheckSql.Filter(txtSearch.Text.Trim());
            strWhere += " and (Description like '%" + strKeyword + "%' or FullName like '%" + strKeyword + "%')";
        }

        adminPager.where = strWhere;
        adminPager.fldName = "pk_Room";//排序的字段名
        adminPager.OrderType = true; //0降序，非0升序
        GridView2.DataSource = adminPager.GetTable();//获取表数据并绑定控件
        GridView2.DataBind();
    }

    /// <summary>
    /// Each data row is handled in a set order. Blank member names become the walk-in label. Rows
    /// with status "1" hide the end link, and other rows get an onclick for openPanel. After that,
    /// the status code is replaced by its display name and the times are cut to minutes. The "1"
    /// test and the start-time parse must run before these label rewrites.
    /// </summary>
    protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (((Label)e.Row.FindControl("lblFullName")).Text == "")
            {
                ((Label)e.Row.FindControl("lblFullName")).Text = "散客";
            }
            if (((Label)e.Row.FindControl("lblStatus")).Text == "1")
            {
                ((HyperLink)e.Row.FindControl("gvEnd")).Visible = false;
            }else
            {
                // strUserID holds the row's lblID text, which is the session id passed as
                // openPanel's first argument.
                string strUserID = ((Label)e.Row.FindControl("lblID")).Text;
                string strMemberID = ((Label)e.Row.FindControl("lblMemberID")).Text;
                // The elapsed span runs from the session's start time to now, as computed by
                // GetSpanTime with first argument 1.
                int timeSpan = SolneLia.Api.Date.Time.GetSpanTime(1, System.DateTime.Parse(((Label)e.Row.FindControl("lblStartTime")).Text), System.DateTime.Now);

                string strMember = "";
                SolneLia.Office.Member.List oMember = new SolneLia.Office.Member.List();
                // Walk-in sessions are stored with member 0, so the lookup finds nothing and the
                // summary falls back to the walk-in text.
                oMember.GetData(int.Parse(strMemberID));
                if (oMember.pk_Member > 0)
                {
                    // The member summary is embedded inside a single-quoted JavaScript argument,
                    // so it is encoded before being written into the onclick.
                    strMember = "会员：" + HttpUtility.HtmlEncode(oMember.FullName) + "&nbsp;&nbsp;&nbsp;&nbsp;等级：" + oMember.LevelID + "&nbsp;&nbsp;&nbsp;&nbsp;余额：" + oMember.Powers + "&nbsp;&nbsp;&nbsp;&nbsp;积分：" + oMember.Point.ToString("N0");
                }
                else
                {
                    strMember = "会员：散客";
                }

                ((HyperLink)e.Row.FindControl("gvEnd")).Attributes.Add("onclick", "openPanel('" + strUserID + "','" + strMemberID + "','" + timeSpan + "','" + HttpUtility.JavaScriptStringEncode(strMember) + "')");
            }
            ((Label)e.Row.FindControl("lblStatus")).Text = StatusID.GetStatusName("Member_Room", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
            if (((Label)e.Row.FindControl("lblStartTime")).Text != "")
            {
                ((Label)e.Row.FindControl("lblStartTime")).Text = System.DateTime.Parse(((Label)e.Row.FindControl("lblStartTime")).Text).ToString("yyyy-MM-dd HH:mm");
            }
            if (((Label)e.Row.FindControl("lblEndTime")).Text != "")
            {
                ((Label)e.Row.FindControl("lblEndTime")).Text = System.DateTime.Parse(((Label)e.Row.FindControl("lblEndTime")).Text).ToString("yyyy-MM-dd HH:mm");
            }
        }
    }

    /// <summary>
    /// Change is the amount paid minus the amount due, and all three boxes are rewritten with two
    /// decimals. For example, due 88 and paid 100 give 88.00, 100.00 and 12.00. Underpaying gives a
    /// negative change.
    /// </summary>
    protected void ChangePrice_TextChanged(object sender, EventArgs e)
    {
        decimal decAmount1 = String.ToDecimal(txtYingFu.Text.Trim());
        decimal decAmount2 = String.ToDecimal(txtShiFu.Text.Trim());
        decimal decAmount3 = decAmount2 - decAmount1;
        txtYingFu.Text = decAmount1.ToString("N2");
        txtShiFu.Text = decAmount2.ToString("N2");
        txtZhaoLing.Text = decAmount3.ToString("N2");
    }

    protected void btnOrder_Click(object sender, EventArgs e)
    {
        // Both the amount due and the amount paid are required, although only the amount due is
        // later saved on the order.
        if (txtYingFu.Text.Trim() == "")
        {
            Util.RunScript(Page, UpdatePanel1, "alert('请输入应付金额');");
            return;
        }
        if (txtShiFu.Text.Trim() == "")
        {
            Util.RunScript(Page, UpdatePanel1, "alert('请输入实收金额');");
            return;
        }

        // A missing session id, an id of 0, or an empty member id ends the click with no message.
        // A member id of "0" is allowed and is treated as a walk-in.
        if (txtID.Text.Trim() != "" && txtID.Text.Trim() != "0" && txtMemberID.Text.Trim() != "")
        {
            Room oRoom = new Room();
            oRoom.GetData(int.Parse(txtID.Text.Trim()));
            // StatusID 1 is written below when a session is settled, so this blocks settling the
            // same session twice.
            if (oRoom.StatusID == 1)
            {
                Util.RunScript(Page, UpdatePanel1, "alert('该房台已结算');");
                return;
            }

            // Pay type 1 draws on the member balance and 2 on points in the checks and deductions
            // below. Any other value only records the order.
            int intAccount = int.Parse(ddlPayType.SelectedValue);
            decimal decBalance = 0.00M;
            decimal iPoints = 0.0M;

            int intMemberID = 0;
            int intSex = 0;
            string strMemberName = "散客";
            string strPhone1 = "";
            string strMobile = "";
            string strEmail = "";
            string strAddress = "";
            SolneLia.Office.Member.List oMember = new SolneLia.Office.Member.List();
            oMember.GetData(int.Parse(txtMemberID.Text.Trim()));
            if (oMember.pk_Member > 0)
            {
                intMemberID = oMember.pk_Member;
                intSex = oMember.Sex;
                strMemberName = oMember.FullName;
                strPhone1 = oMember.Phone1;
                strMobile = oMember.Mobile;
                strEmail = oMember.Email;
                strAddress = oMember.Address;
                // A walk-in keeps a balance and points of 0, so pay types 1 and 2 are refused for
                // any positive amount due.
                decBalance = String.ToDecimal(oMember.Powers);
                iPoints = oMember.Point;
            }

            // For example, a balance of 50 against 88 due shows the alert, and nothing is written.
            if (intAccount == 1 && decBalance < String.ToDecimal(txtYingFu.Text.Trim()))
            {
                Util.RunScript(Page, UpdatePanel1, "alert('余额不足')");
                return;
            }
            else if (intAccount == 2 && iPoints < String.ToDecimal(txtYingFu.Text.Trim()))
            {
                Util.RunScript(Page, UpdatePanel1, "alert('积分不足')");
                return;
            }

            // The session is closed and the room freed only once the balance or points checks
            // above have passed.
            oRoom.EndTime = System.DateTime.Now.ToString();
            oRoom.StatusID = 1;
            oRoom.ModifyUser = int.Parse(Session["UserID"].ToString());
            oRoom.ModifyDate = System.DateTime.Now.ToString();
            oRoom.UpdateData(oRoom.pk_Room);

            RoomSet oSet = new RoomSet();
            // The set is freed by returning it to StatusID 1 and not in use, which lets Page_Load
            // leave the add button enabled.
            oSet.GetData(int.Parse(ViewState["pk_Set"].ToString()));
            oSet.StatusID = 1;
            oSet.IsUse = false;
            oSet.UpdateData(oSet.pk_Set);
            // The add button is re-enabled on this page because the set is free again.
            btnAdd.Enabled = true;

            // 记录订单
            SolneLia.Office.Order.List oOrder = new SolneLia.Office.Order.List();
            oOrder.fk_Customer = intMemberID;
            oOrder.fk_Express = 0;
            oOrder.fk_Contract = 0;
            oOrder.fk_Invoice = 0;
            oOrder.fk_User = int.Parse(Session["UserID"].ToString());
            oOrder.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            // TypeID 5 marks room consumption, while the top-up page uses TypeID 2.
            oOrder.TypeID = 5;
            oOrder.StatusID = 2;
            oOrder.OrderNumber = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            oOrder.TrackingNumber = string.Empty;
            oOrder.CustomerName = strMemberName;
            oOrder.CustomerSex = intSex;
            oOrder.CustomerPhone1 = strPhone1;
            oOrder.CustomerPhone2 = string.Empty;
            oOrder.CustomerQQ = string.Empty;
            oOrder.CustomerEmail = strEmail;
            oOrder.CustomerWX = strMobile;
            oOrder.CustomerWW = string.Empty;
            oOrder.ZipCode = string.Empty;
            oOrder.Country = string.Empty;
            oOrder.Province = string.Empty;
            oOrder.City = string.Empty;
            oOrder.County = string.Empty;
            oOrder.Address = strAddress;
            oOrder.Title = "房台消费";
            oOrder.Description = string.Empty;
            oOrder.Remark = txtOrderRemark.Text.Trim();
            oOrder.Note = string.Empty;
            oOrder.Freight = 0.0M;
            oOrder.Premium = 0.0M;
            // The order records the amount due; the amount paid and the change are not stored.
            oOrder.Amount = String.ToDecimal(txtYingFu.Text.Trim());
            oOrder.Gross = 0.0M;
            oOrder.Currency = 0;
            // fk_Account stores the chosen pay type.
            oOrder.fk_Account = intAccount;
            oOrder.IsPay = true;
            oOrder.PayDate = System.DateTime.Now.ToString();
            oOrder.ShipmentDate = System.DateTime.Now.ToString();
            oOrder.ShipperCode = string.Empty;
            oOrder.LogisticCode = string.Empty;
            oOrder.LogisticInfo = string.Empty;
            oOrder.Comments = string.Empty;
            oOrder.IsAssess = false;
            oOrder.EndDate = System.DateTime.Now.ToString();
            oOrder.CreateUser = int.Parse(Session["UserID"].ToString());
            oOrder.CreateDate = System.DateTime.Now.ToString();
            oOrder.ModifyUser = 0;
            oOrder.ModifyDate = System.DateTime.Now.ToString();
            oOrder.InsertData();

            // The deduction uses the balance and points read before the order was inserted. For
            // example, a balance of 200 and an amount of 88 store Powers as "112" and log a type-1
            // Balance row.
            if (intAccount == 1)
            {
                BalanceLog(intMemberID, 1, oOrder.Amount, "房台消费扣除" + oOrder.Amount.ToString("N0") + "元");
                oMember.Powers = (decBalance - oOrder.Amount).ToString();
                oMember.UpdateData(oMember.pk_Member);
            }
            else if (intAccount == 2)
            {
                PointLog(intMemberID, 1, oOrder.Amount, "房台消费扣除" + oOrder.Amount.ToString("N0") + "积分");
                // Points are reduced by the same amount as the order, so 88 due on pay type 2
                // removes 88 points.
                oMember.Point = (iPoints - oOrder.Amount);
                oMember.UpdateData(oMember.pk_Member);
            }

            // The success alert sends the user back to Room.aspx.
            Util.RunScript(Page, UpdatePanel1, "alert('结算成功');window.location.href='Room.aspx'");
        }
    }

    /// <summary>
    /// 记录余额流水
    /// </summary>
    /// <param name="memberId"></param>
    /// <param name="typeId"></param>
    /// <param name="amount"></param>
    /// <param name="desc"></param>
    private void BalanceLog(int memberId, int typeId, decimal amount, string desc)
    {
        // Puts the whole amount in Amount1, sets Amount2 to 0 so AmountTotal equals the amount,
        // and uses typeId to tell entries apart (1 for consumption here, 0 for top-ups on the
        // Balance page).
        Balance oBalance = new Balance();
        oBalance.fk_Member = memberId;
        oBalance.TypeID = typeId;
        oBalance.StatusID = 0;
        oBalance.Amount1 = amount;
        oBalance.Amount2 = 0.0M;
        oBalance.AmountTotal = oBalance.Amount1 + oBalance.Amount2;
        oBalance.Title = desc;
        oBalance.Remark = string.Empty;
        oBalance.CreateDate = System.DateTime.Now.ToString();
        oBalance.CreateUserID = int.Parse(Session["UserID"].ToString());
        oBalance.ModifyDate = System.DateTime.Now.ToString();
        oBalance.ModifyUserID = 0;
        oBalance.InsertData();
    }

    /// <summary>
    /// 记录积分流水
    /// </summary>
    /// <param name="memberId"></param>
    /// <param name="typeId"></param>
    /// <param name="amount"></param>
    /// <param name="desc"></param>
    private void PointLog(int memberId, int typeId, decimal amount, string desc)
    {
        // Writes one points ledger row per call, with typeId 1 marking a consumption deduction in
        // this page.
        SolneLia.Office.Member.Point oiPoints = new SolneLia.Office.Member.Point();
        oiPoints.fk_Member = memberId;
        oiPoints.TypeID = typeId;
        oiPoints.StatusID = 0;
        oiPoints.Amount = amount;
        oiPoints.Title = desc;
        oiPoints.Remark = string.Empty;
        oiPoints.CreateDate = System.DateTime.Now.ToString();
        oiPoints.CreateUserID = int.Parse(Session["UserID"].ToString());
        oiPoints.ModifyDate = System.DateTime.Now.ToString();
        oiPoints.ModifyUserID = 0;
        oiPoints.InsertData();
    }
}
