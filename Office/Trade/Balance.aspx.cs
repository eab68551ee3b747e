/*
 * Records a member top-up. The two amount boxes are summed into labels by
 * txtSpecialPrice_TextChanged, and btnOrder_Click saves those label values rather than the text
 * boxes. btnOrder_Click checks that a member and an amount are present, then writes a Balance row,
 * adds the total to the member's Powers value, and inserts a paid order of TypeID 2 for the same
 * total. Session must hold UserID and DepartmentID before the save runs.
 */
using System;
using SolneLia.Api.UI;
using SolneLia.Office;
using SolneLia.Office.Member;
using SolneLia.Office.Order;
using String = SolneLia.Office.String;

public partial class Trade_Balance : MyPage
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            // The client script runs the postback first, then disables the button and changes its
            // caption, so a second click on the same page cannot submit again.
            btnOrder.Attributes["onclick"] = this.GetPostBackEventReference(btnOrder) + ";this.disabled=true;this.value='请稍等...';";
            // The second amount starts at 0 so the sum is still a number when only the first
            // amount is typed.
            txtAmount2.Text = "0";
            Title = "会员充值";
        }
    }

    protected void txtSpecialPrice_TextChanged(object sender, EventArgs e)
    {
        // Worked example: 100 and 20 give the labels 100 and 20 and a total of 120, which is what
        // btnOrder_Click later stores.
        decimal decAmount1 = String.ToDecimal(txtAmount1.Text.Trim());
        decimal decAmount2 = String.ToDecimal(txtAmount2.Text.Trim());

        lblAmount1.Text = decAmount1.ToString();
        lblAmount2.Text = decAmount2.ToString();
        lblAmountTotal.Text = (decAmount1 + decAmount2).ToString();
    }

    protected void btnOrder_Click(object sender, EventArgs e)
    {
        // lblFullName holds the literal "XXX" until a member is chosen, and that value blocks the
        // save.
        if (lblFullName.Text == "XXX")
        {
            Util.RunScript(Page, UpdatePanel1, "alert('请选择会员');");
            return;
        }

        if (txtAmount1.Text.Trim() == "")
        {
            Util.RunScript(Page, UpdatePanel1, "alert('请填写充值金额');");
            return;
        }

        // A customer ID that is empty or "0" ends the click here with no message shown.
        if (txtAmount1.Text.Trim() != "" && txtCustomerID.Text.Trim() != "" && txtCustomerID.Text.Trim() != "0")
        {

            int intMemberID = 0;
            int intSex = 0;
            // These defaults are replaced from the member record; when no member is found the else
            // branch returns, so they are never saved as they stand.
            string strMemberName = "散客";
            string strPhone1 = "";
            string strMobile = "";
            string strEmail = "";
            string strAddress = "";
            SolneLia.Office.Member.List oMember = new SolneLia.Office.Member.List();
            // The member is looked up by txtCustomerID; if nothing matches, no top-up is recorded.
            oMember.GetData(String.ToInt(txtCustomerID.Text.Trim()));
            if (oMember.pk_Member > 0)
            {
                intMemberID = oMember.pk_Member;
                intSex = oMember.Sex;
                strMemberName = oMember.FullName;
                strPhone1 = oMember.Phone1;
                strMobile = oMember.Mobile;
                strEmail = oMember.Email;
                strAddress = oMember.Address;
            }
            else
            {
                Util.RunScript(Page, UpdatePanel1, "alert('请选择会员');");
                return;
            }


            Balance oBalance = new Balance();
            oBalance.fk_Member = intMemberID;
            oBalance.TypeID = 0;
            oBalance.StatusID = 0;
            // The amounts are read from the labels, so an amount typed after the last TextChanged
            // postback is not what gets saved.
            oBalance.Amount1 = String.ToDecimal(lblAmount1.Text);
            oBalance.Amount2 = String.ToDecimal(lblAmount2.Text);
            oBalance.AmountTotal = String.ToDecimal(lblAmountTotal.Text);
            // N0 rounds the total to whole units for the title, so a total of 120.5 appears as 121
            // in the text.
            oBalance.Title = "会员充值" + oBalance.AmountTotal.ToString("N0") + "元";
            oBalance.Remark = txtRemark.Text.Trim();
            oBalance.CreateDate = System.DateTime.Now.ToString();
            oBalance.CreateUserID = int.Parse(Session["UserID"].ToString());
            oBalance.ModifyDate = System.DateTime.Now.ToString();
            oBalance.ModifyUserID = 0;
            oBalance.InsertData();

            // 更新会员余额信息
            oMember.GetData(intMemberID);
            // Powers is held as a string, so it is parsed, added to and written back; for example,
            // "50" plus a total of 120 becomes "170".
            oMember.Powers = (String.ToDecimal(oMember.Powers) + oBalance.AmountTotal).ToString();
            oMember.UpdateData(oMember.pk_Member);

            // 记录订单
            SolneLia.Office.Order.List oOrder = new SolneLia.Office.Order.List();
            oOrder.fk_Customer = intMemberID;
            oOrder.fk_Express = 0;
            oOrder.fk_Contract = 0;
            oOrder.fk_Invoice = 0;
            oOrder.fk_User = int.Parse(Session["UserID"].ToString());
            oOrder.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            oOrder.TypeID = 2;
            oOrder.StatusID = 2;
            // The order number is the current time to the second.
            oOrder.OrderNumber = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            oOrder.TrackingNumber = string.Empty;
            oOrder.CustomerName = strMemberName;
            oOrder.CustomerSex = intSex;
            oOrder.CustomerPhone1 = strPhone1;
            oOrder.CustomerPhone2 = string.Empty;
            oOrder.CustomerQQ = string.Empty;
            oOrder.CustomerEmail = strEmail;
            // The mobile number is stored in the CustomerWX field.
            oOrder.CustomerWX = strMobile;
            oOrder.CustomerWW = string.Empty;
            oOrder.ZipCode = string.Empty;
            oOrder.Country = string.Empty;
            oOrder.Province = string.Empty;
            oOrder.City = string.Empty;
            oOrder.County = string.Empty;
            oOrder.Address = strAddress;
            // A non-empty remark becomes the order title; otherwise the fixed top-up title is
            // used.
            if (txtRemark.Text.Trim() != "")
            {
                oOrder.Title = txtRemark.Text.Trim();
            }else
            {
                oOrder.Title = "会员充值";
            }
            oOrder.Description = string.Empty;
            oOrder.Remark = txtRemark.Text.Trim();
            oOrder.Note = string.Empty;
            oOrder.Freight = 0.0M;
            oOrder.Premium = 0.0M;
            oOrder.Amount = String.ToDecimal(lblAmountTotal.Text);
            oOrder.Gross = 0.0M;
            oOrder.Currency = 0;
            oOrder.fk_Account = 0;
            // Top-up orders are saved as already paid, and their pay, shipment and end dates are
            // all set to now.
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

            // After the alert, the page reloads Balance.aspx, which clears the form for the next
            // top-up.
            Util.RunScript(Page, UpdatePanel1, "alert('充值成功');window.location.href='Balance.aspx'");
        }
    }
}
