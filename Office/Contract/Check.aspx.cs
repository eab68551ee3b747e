/*
 * Shows one contract, or the data of one order, for review, and records an approve or reject
 * decision. On first load the type and status lists are filled. Fields then come from the order
 * named by the orderId query value, the contract named by the id query value, or both; each value
 * arrives encrypted and is decrypted before use. The decrypted contract key kept in ViewState is
 * what the approve and reject handlers reload and update, and without it they only redirect. Every
 * exit returns to CheckList.aspx with the same active query value.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SolneLia.Api.UI;
using SolneLia.Api.Text;
using SolneLia.Office;

public partial class Contract_Check : SolneLia.Api.UI.MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Loading only on the first request stops postbacks from rebinding the lists and refilling
        // fields.
        if (!IsPostBack)
        {
            hlBack.NavigateUrl = "CheckList.aspx?active=" + Request.QueryString["active"];

            // Both lists are bound from rows limited to TableName='Contract_List' and ordered by
            // ID ascending. The status list is then disabled, so the reviewer sees the status but
            // never picks it; the buttons set it.
            Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Contract_List'", "ID", "asc");
            Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Contract_List'", "ID", "asc");
            ddlStatus.Enabled = false;

            if (Request.QueryString["orderId"] != null)
            {
                // The order branch fills receiver, amount, type and order label. If an id is also
                // given, the contract branch below runs afterwards and overwrites those same
                // fields.
                ViewState["OrderID"] = Security.DecryptString(Request.QueryString["orderId"]);
                SolneLia.Office.Order.List order = new SolneLia.Office.Order.List();
                order.GetData(int.Parse(ViewState["OrderID"].ToString()));
                lblOrderName.Text = "订单【" + order.OrderNumber + "】" + order.Title;
                SolneLia.Office.Customer.List customer = new SolneLia.Office.Customer.List();
                customer.GetData(order.fk_Customer);
                txtReceiver.Text = customer.FullName;
                txtReceiverID.Text = order.fk_Customer.ToString();
                // N2 adds grouping and two decimals, so 12345.6 shows as 12,345.60 under a culture
                // that groups with commas.
                txtAmount.Text = order.Amount.ToString("N2");
                Sql.ddlFindByValue(ddlType, order.TypeID.ToString());
            }

            if (Request.QueryString["id"] != null)
            {
                ViewState["pk_Contract"] = Security.DecryptString(Request.QueryString["id"]);
                SolneLia.Office.Contract.List obj = new SolneLia.Office.Contract.List();
                obj.GetData(int.Parse( ViewState["pk_Contract"].ToString()));

                // When the logged-in user created this contract, the request is redirected to the
                // info page with type=1. Response.Redirect with one argument ends the response, so
                // nothing below is filled.
                if (Session["UserID"].ToString() == obj.CreateUser.ToString())
                {
                    Response.Redirect("~/Commons/Info.aspx?type=1");
                }

                if (obj.fk_Order > 0)
                {
                    SolneLia.Office.Order.List order = new SolneLia.Office.Order.List();
                    order.GetData(obj.fk_Order);
                    lblOrderName.Text = "订单【" + order.OrderNumber + "】" + order.Title;
                }


                Sql.ddlFindByValue(ddlType, obj.TypeID.ToString());
                Sql.ddlFindByValue(ddlStatus, obj.StatusID.ToString());
                SolneLia.Office.Customer.List customer = new SolneLia.Office.Customer.List();
                customer.GetData(obj.fk_Customer);
                txtReceiver.Text = customer.FullName;
                txtReceiverID.Text = obj.fk_Customer.ToString();
                txtTitle.Text = obj.Title;
                txtNumber.Text = obj.Number;
                txtAmount.Text = obj.Amount.ToString("N2");
                // DateTime.Parse throws on an empty or unreadable stored string. A parsed value
                // keeps only its date part.
                txtSignDate.Text = DateTime.Parse(obj.SignDate).ToString("yyyy-MM-dd");
                txtStartDate.Text = DateTime.Parse(obj.StartDate).ToString("yyyy-MM-dd");
                txtEndDate.Text = DateTime.Parse(obj.EndDate).ToString("yyyy-MM-dd");
                txtNote.Text = obj.Note;
                txtContent.Text = obj.Description;

                hlCustomer.Visible = true;
                hlCustomer.NavigateUrl = "../Customer/Edit.aspx?id=" + Security.EncryptString(txtReceiverID.Text.Trim()) + "&active=121,122";

                Page.Title = "合同审核：" + txtTitle.Text.Trim();
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        SolneLia.Office.Contract.List obj = new SolneLia.Office.Contract.List();
        // Without a contract key, as when only orderId was given, nothing is saved and the user is
        // just sent back.
        if (ViewState["pk_Contract"] != null)
        {
            obj.GetData(int.Parse(ViewState["pk_Contract"].ToString()));

            // StatusID 1 here against 2 in the reject handler is the only difference between the
            // two handlers. Both mark the contract checked and stamp the checker's user and
            // department from session and the server's current time.
            obj.StatusID = 1;
            obj.IsCheck = true;
            obj.CheckUser = int.Parse(Session["UserID"].ToString());
            obj.CheckDate = DateTime.Now.ToString();
            obj.CheckDepartment = int.Parse(Session["DepartmentID"].ToString());
            // The record is loaded first, so fields not set here keep their loaded values on the
            // object passed to UpdateData.
            obj.UpdateData(obj.pk_Contract);
        }

        Response.Redirect("CheckList.aspx?active=" + Request.QueryString["active"]);
    }
    protected void btnReject_Click(object sender, EventArgs e)
    {
        SolneLia.Office.Contract.List obj = new SolneLia.Office.Contract.List();
        if (ViewState["pk_Contract"] != null)
        {
            obj.GetData(int.Parse(ViewState["pk_Contract"].ToString()));

            obj.StatusID = 2;
            obj.IsCheck = true;
            obj.CheckUser = int.Parse(Session["UserID"].ToString());
            obj.CheckDate = DateTime.Now.ToString();
            obj.CheckDepartment = int.Parse(Session["DepartmentID"].ToString());
            obj.UpdateData(obj.pk_Contract);
        }

        Response.Redirect("CheckList.aspx?active=" + Request.QueryString["active"]);
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("CheckList.aspx?active=" + Request.QueryString["active"]);
    }
}
