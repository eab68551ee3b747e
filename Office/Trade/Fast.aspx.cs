/*
 * Runs a quick-checkout page that records a paid order for a member or a walk-in customer in a
 * single postback flow. On first load the page seeds the order number, date and payment-type list.
 * Editing the surcharge writes the totals into labels. The order link checks the input and opens a
 * confirmation dialog. Editing payable or paid amounts recomputes the change. The final button
 * looks up the member, checks balance or points, inserts the order, deducts the payment, logs it
 * and awards points. All state passes between these handlers through control values that persist
 * across postbacks, chiefly lblTotalAmount and lblTotalPoints.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using SolneLia;
using SolneLia.Api.UI;
using SolneLia.Office;
using String = SolneLia.Office.String;
using Member = SolneLia.Office.Member;
using Order = SolneLia.Office.Order;

public partial class Trade_Fast : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    { 
        // Seeding only on the first request keeps what the user typed when the page posts back.
        if (!IsPostBack)
        {
            // The postback script comes first so the request starts before the button is disabled;
            // disabling it then blocks a second click from submitting the same order twice.
            btnOrder.Attributes["onclick"] = Page.ClientScript.GetPostBackEventReference(btnOrder, "") + ";this.disabled=true;this.value='请稍等...';";

            txtSpecialPrice.Text = "0";
            txtPoint.Text = "0";

            // The order number is the local time to the second as 14 digits, and btnOrder_Click
            // uses it as the order's number.
            txtOrderNumber.Text = DateTime.Now.ToString("yyyyMMddHHmmss");
            txtOrderDate.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            // Fills payment types from Sys_TypeID rows filtered to Order_Payment, showing
            // TypeName_CHS with ID as the value; btnOrder_Click treats values 1 and 2 specially.
            Sql.DropDownListBind(ddlPayType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Order_Payment'", "ID", "asc");

            this.Title = "快速消费";
        }
    }

    /// <summary>
    /// Sets up a walk-in sale: customer ID 0 lets lnbOrder_Click parse a number, and keyword 00000
    /// is what btnOrder_Click looks up.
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
    /// Example: amount 100 and surcharge 5 give lblTotal 100 and lblTotalAmount 105, so only the
    /// payable total includes the surcharge; txtPoint is copied to lblTotalPoints as the points to
    /// award.
    /// </summary>
    protected void txtSpecialPrice_TextChanged(object sender, EventArgs e)
    {
        // 商品总价
        decimal amount = String.ToDecimal(txtAmount.Text.Trim());
        
        // 特殊处理价
        decimal spAmount = String.ToDecimal(txtSpecialPrice.Text.Trim());

        lblTotal.Text = amount.ToString();
        lblTotalAmount.Text = (amount + spAmount).ToString();
        lblTotalPoints.Text = String.ToDecimal(txtPoint.Text.Trim()).ToString();
    }

    protected void lnbOrder_Click(object sender, EventArgs e)
    {
        // Blocks the dialog while lblFullName still holds the XXX placeholder, meaning no customer
        // has been picked.
        if (lblFullName.Text == "XXX")
        {
            Util.RunScript(this.Page, UpdatePanel1, "alert('请选择会员');");
            return;
        }

        if (txtAmount.Text.Trim() == "")
        {
            Util.RunScript(this.Page, UpdatePanel1, "alert('请输入订单金额');");
            return;
        }

        string str = "";

        Member.List memberinfo = new Member.List();

        // int.Parse throws if txtCustomerID is not an integer, which is why btnSK_Click writes 0
        // rather than leaving it empty.
        memberinfo.GetData(int.Parse(txtCustomerID.Text.Trim()));

        if (memberinfo.pk_Member > 0)
        {
            // Only FullName is HTML-encoded because the text is built with &nbsp; markup; the
            // other fields are inserted as they are.
            str = "会员：" + HttpUtility.HtmlEncode(memberinfo.FullName) + "&nbsp;&nbsp;&nbsp;&nbsp;等级：" + memberinfo.LevelID +
                "&nbsp;&nbsp;&nbsp;&nbsp;余额：" + memberinfo.Powers + "&nbsp;&nbsp;&nbsp;&nbsp;积分：" + memberinfo.Point.ToString("N0");
        }
        else
        {
            str = "会员：散客";
        }

        lblMemberInfo.Text = str;

        // Payable and paid both start at the total, so the change starts at zero until
        // ChangePrice_TextChanged runs.
        txtYingFu.Text = lblTotalAmount.Text;
        txtShiFu.Text = lblTotalAmount.Text;
        txtZhaoLing.Text = "0";

        txtOrderRemark.Text = txtRemark.Text.Trim();

        // JavaScriptStringEncode stops quotes in the member text from ending the script's string
        // literal.
        Util.RunScript(this.Page, UpdatePanel1, "openOrder('"+HttpUtility.JavaScriptStringEncode(str)+"');");
    }

    protected void ChangePrice_TextChanged(object sender, EventArgs e)
    {
        decimal yingfu = String.ToDecimal(txtYingFu.Text.Trim());
        decimal shifu = String.ToDecimal(txtShiFu.Text.Trim());
        // Change is paid minus payable, e.g. payable 105 and paid 120 give 15.00; a shortfall
        // shows as a negative value.
        decimal zhaoling = shifu-yingfu;

        txtYingFu.Text = yingfu.ToString("N2");
        txtShiFu.Text = shifu.ToString("N2");
        txtZhaoLing.Text = zhaoling.ToString("N2");
    }

    protected void btnOrder_Click(object sender, EventArgs e)
    {
        if (txtOrderNumber.Text.Trim() != "")
        {
            int accountId = int.Parse(ddlPayType.SelectedValue);
            decimal memberPowers = 0;
            decimal memberPoint = 0;
            int memberId = 0;
            int memberGender = 0;
            string memberName = "散客";
            string memberPhone = "";
            string memberMobile = "";
            string memberMail = "";
            string memberAddress = "";

            // 需要识别会员信息
            Member.List memberinfo = new Member.List();

            // The member is found by the keyword text, not by txtCustomerID; if no member matches,
            // the walk-in defaults above stay in place.
            memberinfo.GetData(txtKeyword.Text.Trim());

            if (memberinfo.pk_Member > 0)
            {
                memberId = memberinfo.pk_Member;
                memberGender = memberinfo.Sex;
                memberName = memberinfo.FullName;
                memberPhone = memberinfo.Phone1;
                memberMobile = memberinfo.Mobile;
                memberMail = memberinfo.Email;
                memberAddress = memberinfo.Address;
                memberPowers = String.ToDecimal(memberinfo.Powers);
                memberPoint = memberinfo.Point;
            }

            // The charge is read from lblTotalAmount, so it reflects the last run of
            // txtSpecialPrice_TextChanged and not the payable box in the dialog.
            decimal payAmount = String.ToDecimal(lblTotalAmount.Text);

            // Type 1 pays from the member's balance and type 2 from points; for a walk-in both
            // stay 0, so any positive total is refused. Example: balance 50 and total 105 raise an
            // alert and return before anything is written.
            if (accountId == 1 && memberPowers < payAmount)
            {
                Util.RunScript(this.Page, UpdatePanel1, "alert('余额不足')");
                return; // 余额不足
            }

            if (accountId == 2 && memberPoint < payAmount) {
                Util.RunScript(this.Page, UpdatePanel1, "alert('积分不足')");
                return; // 积分不足
            }

            Order.List orderinfo = new Order.List();

            orderinfo.fk_Customer = memberId;
            orderinfo.fk_Express = 0;
            orderinfo.fk_Contract = 0;
            orderinfo.fk_Invoice = 0;
            // Both session values must be present and numeric, or parsing throws before the order
            // is inserted.
            orderinfo.fk_User = int.Parse(Session["UserID"].ToString());
            orderinfo.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            orderinfo.TypeID = 1;
            orderinfo.StatusID = 2;
            orderinfo.OrderNumber = txtOrderNumber.Text.Trim();
            orderinfo.TrackingNumber = string.Empty;
            orderinfo.CustomerName = memberName;        // 顾客姓名
            orderinfo.CustomerSex = memberGender;       // 性别
            orderinfo.CustomerPhone1 = memberPhone;     // 电话
            orderinfo.CustomerPhone2 = string.Empty;    // 手机
            orderinfo.CustomerQQ = string.Empty;
            orderinfo.CustomerEmail = memberMail;
            // The member's mobile is stored in CustomerWX, while CustomerPhone2 stays empty.
            orderinfo.CustomerWX = memberMobile;
            orderinfo.CustomerWW = string.Empty;
            orderinfo.ZipCode = string.Empty;
            orderinfo.Country = string.Empty;
            orderinfo.Province = string.Empty;
            orderinfo.City = string.Empty;
            orderinfo.County = string.Empty;
            orderinfo.Address = memberAddress;          // 地址
            if (txtRemark.Text.Trim() != "")
            {
                orderinfo.Title = txtRemark.Text.Trim(); // 客户留言
            }
            else
            {
                orderinfo.Title = "快速消费";
            }
            orderinfo.Description = string.Empty;        // 订单描述
            orderinfo.Remark = txtOrderRemark.Text.Trim();// 订单备注
            // A note is added only for a surcharge that is not empty and not exactly "0"; text
            // such as "0.00" still produces a note.
            if (txtSpecialPrice.Text.Trim() != "" && txtSpecialPrice.Text.Trim() != "0")
            {
                orderinfo.Note = "附加费用：" + txtSpecialPrice.Text.Trim(); // 注释
            }
            else
            {
                orderinfo.Note = string.Empty;
            }


            orderinfo.Freight = 0;                      // 运费
            orderinfo.Premium = 0;                      // 保费
            orderinfo.Amount = payAmount;               // 订单金额
            orderinfo.Gross = 0;                        // 订单毛利
            orderinfo.Currency = 0;                     // 货币汇率
            orderinfo.fk_Account = accountId;           // 结算方式
            orderinfo.IsPay = true;                     // 支付状态
            orderinfo.PayDate = DateTime.Now.ToString();// 支付日期
            orderinfo.ShipmentDate = DateTime.Now.ToString(); // 发货日期
            orderinfo.ShipperCode = string.Empty;       // 快递公司编码
            orderinfo.LogisticCode = string.Empty;
            orderinfo.LogisticInfo = string.Empty;
            orderinfo.Comments = string.Empty;          // 我对客户的评价
            orderinfo.IsAssess = false;                 // 是否点评
            orderinfo.EndDate = DateTime.Now.ToString(); //截止日期
            orderinfo.CreateUser = int.Parse(Session["UserID"].ToString()); // 新建人
            orderinfo.CreateDate = DateTime.Now.ToString(); // 新建日期
            orderinfo.ModifyUser = 0;                   // 修改人
            orderinfo.ModifyDate = DateTime.Now.ToString(); // 修改日期

            // The order is inserted first; the deductions, logs and point award below are separate
            // later calls.
            orderinfo.InsertData();

            // 扣除 余额 积分

            if (accountId == 1)
            {
                // Log type 1 marks a deduction and type 0 an award; the description shows the
                // amount with no decimals, while the full amount is logged.
                BalanceLog(memberId, 1, orderinfo.Amount, "快速消费扣除"+orderinfo.Amount.ToString("N0")+"元");

                // Example: balance 200 minus 105 stores "95" back as text on the same loaded
                // member record.
                memberinfo.Powers  = (memberPowers - orderinfo.Amount).ToString();

                memberinfo.UpdateData(memberinfo.pk_Member);
            }
            else if (accountId == 2)
            {
                PointLog(memberId, 1, orderinfo.Amount, "快速消费扣除" + orderinfo.Amount.ToString("N0") + "积分");

                memberinfo.Point = memberPoint - orderinfo.Amount;

                memberinfo.UpdateData(memberinfo.pk_Member);
            }

            // 获得积分

            if (memberId > 0)
            {
                // Points to award come from lblTotalPoints; text that does not parse to a positive
                // integer skips the award.
                int addPoint = String.ToInt(lblTotalPoints.Text.Trim());

                if (addPoint > 0)
                {
                    // Reloading the member picks up the deduction just saved, so with payment type
                    // 2 the award is added to the reduced points.
                    memberinfo.GetData(memberId);

                    memberinfo.Point = memberinfo.Point + addPoint;

                    memberinfo.UpdateData(memberinfo.pk_Member);

                    PointLog(memberId, 0, addPoint, "快速消费获得" + addPoint.ToString() + "积分");
                }
            }

            // Reloading Fast.aspx clears the form and runs Page_Load again, which gives the next
            // sale a new order number.
            Util.RunScript(this.Page, UpdatePanel1, "alert('结算成功');window.location.href='Fast.aspx'");
        }
    }

    private void BalanceLog(int memberId, int typeId, decimal amount, string desc)
    {
        Member.Balance log = new Member.Balance();

        log.fk_Member = memberId;
        log.TypeID = typeId;
        log.StatusID = 0;
        log.Amount1 = amount;
        log.Amount2 = 0;
        // Amount2 is always 0 here, so AmountTotal equals the amount passed in.
        log.AmountTotal = log.Amount1 + log.Amount2;
        log.Title = desc;
        log.Remark = string.Empty;
        log.CreateDate = DateTime.Now.ToString();
        log.CreateUserID = int.Parse(Session["UserID"].ToString());
        log.ModifyDate = DateTime.Now.ToString();
        log.ModifyUserID = 0;

        log.InsertData();
    }

    private void PointLog(int memberId, int typeId, decimal amount, string desc)
    {
        Member.Point log = new Member.Point();

        log.fk_Member = memberId;
        log.TypeID = typeId;
        log.StatusID = 0;
        log.Amount = amount;
        log.Title = desc;
        log.Remark = string.Empty;
        log.CreateDate = DateTime.Now.ToString();
        // The creator comes from the session, so this helper throws when UserID is missing, as
        // BalanceLog does.
        log.CreateUserID = int.Parse(Session["UserID"].ToString());
        log.ModifyDate = DateTime.Now.ToString();
        log.ModifyUserID = 0;

        log.InsertData();
    }
}
