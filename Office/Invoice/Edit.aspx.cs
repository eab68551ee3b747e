/*
 * Creates or edits one invoice record. On the first request, Page_Load fills the type and status
 * lists. It then either prefills the form from an order (orderId in the query string), loads an
 * existing invoice (id), or sets defaults for a new one. The decrypted keys are kept in ViewState,
 * so on postback btnSave_Click can tell an update (pk_Invoice present) from an insert, and can
 * link a new invoice to its order. Saving checks the required fields and that Number is unique,
 * stores any uploaded attachment, writes the record and returns to the list page.
 */
using SolneLia.Api.File;
using SolneLia.Api.Text;
using SolneLia.Api.UI;
using SolneLia.Office;
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using String = SolneLia.Office.String;

/// <summary>
/// Session state is required because the user and department IDs are read from Session on load and
/// on save.
/// </summary>
public class Invoice_Edit : MyPage, IRequiresSessionState
{
    protected HyperLink hlBack;
    protected Label lblOrderName;
    protected Label Label1;
    protected DropDownList ddlType;
    protected Label Label30;
    protected DropDownList ddlStatus;
    protected Label Label8;
    protected System.Web.UI.WebControls.TextBox txtNumber;
    protected Label Label9;
    protected System.Web.UI.WebControls.TextBox txtInvoiceNumber;
    protected Label Label2;
    protected System.Web.UI.WebControls.TextBox txtTitle;
    protected Label Label6;
    protected System.Web.UI.WebControls.TextBox txtAmount;
    protected Label Label4;
    protected System.Web.UI.WebControls.TextBox txtHandler;
    protected Label Label5;
    protected System.Web.UI.WebControls.TextBox txtStartDate;
    protected Label Label7;
    protected HyperLink hlCustomer;
    protected System.Web.UI.WebControls.TextBox txtReceiver;
    protected System.Web.UI.WebControls.TextBox txtReceiverID;
    protected HyperLink hlSearch;
    protected Controls_KindEditor txtContent;
    protected System.Web.UI.WebControls.TextBox txtFilePath;
    protected FileUpload fuAttachment;
    protected Button btnSave;
    protected Button btnCancel;
    protected System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // The incoming active query value is passed through unchanged, so the list page gets the
        // same value this page was opened with.
        base.Response.Redirect("List.aspx?active=" + base.Request.QueryString["active"]);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Number and Title are required, and the values are trimmed, so whitespace-only input
        // counts as empty and the page stays open with a danger alert.
        if ((this.txtNumber.Text.Trim() == "") || (this.txtTitle.Text.Trim() == ""))
        {
            this.AlertDiv.InnerHtml = String.ShowAlert("danger", "请填写编号和标题");
        }
        else
        {
            // A new invoice uses "0" as the excluded key. When editing, the invoice's own key is
            // excluded, so saving invoice 15 with its number unchanged checks "pk_Invoice<>15" and
            // does not count its own row as a duplicate.
            string str = "0";
            if (this.ViewState["pk_Invoice"] != null)
            {
                str = this.ViewState["pk_Invoice"].ToString();
            }
            if (Sql.IsExist("Invoice_List", "Number", this.txtNumber.Text.Trim(), "pk_Invoice<>" + str))
            {
                this.AlertDiv.InnerHtml = String.ShowAlert("danger", "发票编号已存在");
            }
            else
            {
                // Attachments go into a folder per user, "Invoice/" plus the session UserID, and
                // the file is named by Function.DateTimeString(true).
                Upload upload = new Upload {
                    FilePath = "Invoice/" + this.Session["UserID"].ToString(),
                    FileName = Function.DateTimeString(true)
                };
                upload.DoFileUpload(this.fuAttachment);
                // The path is replaced only when a file was actually uploaded. Otherwise
                // txtFilePath keeps the value loaded in Page_Load, so an edit without a new file
                // keeps the existing attachment path.
                if (upload.IsUpload)
                {
                    this.txtFilePath.Text = upload.OldFilePath;
                }
                SolneLia.Office.Invoice.List list = new SolneLia.Office.Invoice.List();
                if (this.ViewState["pk_Invoice"] != null)
                {
                    // The stored record is loaded first, so fields not assigned below, such as
                    // fk_Order, fk_User, CreateUser and CreateDate, keep whatever GetData set.
                    list.GetData(int.Parse(this.ViewState["pk_Invoice"].ToString()));
                    list.fk_Customer = String.ToInt(this.txtReceiverID.Text.Trim());
                    list.TypeID = int.Parse(this.ddlType.SelectedValue);
                    list.StatusID = int.Parse(this.ddlStatus.SelectedValue);
                    list.Number = this.txtNumber.Text.Trim();
                    list.InvoiceNumber = this.txtInvoiceNumber.Text.Trim();
                    list.Title = this.txtTitle.Text.Trim();
                    list.Description = this.txtContent.Text.Trim();
                    list.Handler = this.txtHandler.Text.Trim();
                    list.FilePath = this.txtFilePath.Text.Trim();
                    list.Amount = String.ToDecimal(this.txtAmount.Text.Trim());
                    // StartDate is stored as text: the date from the box with midnight appended,
                    // giving "yyyy-MM-dd 00:00:00".
                    list.StartDate = this.txtStartDate.Text.Trim() + " 00:00:00";
                    list.ModifyUser = int.Parse(this.Session["UserID"].ToString());
                    list.ModifyDate = DateTime.Now.ToString();
                    list.UpdateData(list.pk_Invoice);
                }
                else
                {
                    // OrderID exists in ViewState only when the page was opened with orderId. 0
                    // means no linked order, and Page_Load treats only fk_Order > 0 as a link.
                    if (this.ViewState["OrderID"] != null)
                    {
                        list.fk_Order = int.Parse(this.ViewState["OrderID"].ToString());
                    }
                    else
                    {
                        list.fk_Order = 0;
                    }
                    list.fk_Customer = String.ToInt(this.txtReceiverID.Text.Trim());
                    list.fk_User = int.Parse(this.Session["UserID"].ToString());
                    // The owner and department come from the session. A missing UserID or
                    // DepartmentID entry makes ToString throw here.
                    list.fk_Department = int.Parse(this.Session["DepartmentID"].ToString());
                    list.TypeID = int.Parse(this.ddlType.SelectedValue);
                    list.StatusID = int.Parse(this.ddlStatus.SelectedValue);
                    list.Number = this.txtNumber.Text.Trim();
                    list.InvoiceNumber = this.txtInvoiceNumber.Text.Trim();
                    list.Title = this.txtTitle.Text.Trim();
                    list.Description = this.txtContent.Text.Trim();
                    list.Handler = this.txtHandler.Text.Trim();
                    list.FilePath = this.txtFilePath.Text.Trim();
                    list.Amount = String.ToDecimal(this.txtAmount.Text.Trim());
                    list.StartDate = this.txtStartDate.Text.Trim() + " 00:00:00";
                    // On insert, EndDate and ModifyDate both get the creation time, and ModifyUser
                    // is 0 until the first update sets it.
                    list.EndDate = DateTime.Now.ToString();
                    list.CreateUser = int.Parse(this.Session["UserID"].ToString());
                    list.CreateDate = DateTime.Now.ToString();
                    list.ModifyUser = 0;
                    list.ModifyDate = DateTime.Now.ToString();
                    list.InsertData();
                }
                // The redirect is reached only after a successful insert or update; validation
                // failures leave the user on the page with the alert.
                base.Response.Redirect("List.aspx?active=" + base.Request.QueryString["active"]);
            }
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request. On postbacks the controls keep their posted and
        // ViewState values, so the user's edits are not overwritten.
        if (!base.IsPostBack)
        {
            this.hlBack.NavigateUrl = "List.aspx?active=" + base.Request.QueryString["active"];
            this.hlSearch.NavigateUrl = "../Customer/Search.aspx";
            // Both lists are filled from the lookup tables, filtered to Invoice_List and ordered
            // by ID. This must happen before ddlFindByValue selects stored values below.
            Sql.DropDownListBind(this.ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Invoice_List'", "ID", "asc");
           Sql.DropDownListBind(this.ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Invoice_List'", "ID", "asc");
            // Opening from an order prefills receiver, amount and type from that order. The amount
            // is shown in "N2" format, e.g. 1234.5 becomes "1,234.50" under a culture that uses
            // comma grouping.
            if (base.Request.QueryString["orderId"] != null)
            {
                this.ViewState["OrderID"] = Security.DecryptString(base.Request.QueryString["orderId"]);
                SolneLia.Office.Order.List list = new SolneLia.Office.Order.List();
                list.GetData(int.Parse(this.ViewState["OrderID"].ToString()));
                this.lblOrderName.Text = "订单【" + list.OrderNumber + "】" + list.Title;
                SolneLia.Office.Customer.List list2 = new SolneLia.Office.Customer.List();
                list2.GetData(list.fk_Customer);
                this.txtReceiver.Text = list2.FullName;
                this.txtReceiverID.Text = list.fk_Customer.ToString();
                this.txtAmount.Text = list.Amount.ToString("N2");
                Sql.ddlFindByValue(this.ddlType, list.TypeID.ToString());
            }
            // This branch runs after the orderId branch, so if both keys are given, the invoice's
            // own values replace the ones taken from the order.
            if (base.Request.QueryString["id"] != null)
            {
                this.ViewState["pk_Invoice"] = Security.DecryptString(base.Request.QueryString["id"]);
                SolneLia.Office.Invoice.List list3 = new SolneLia.Office.Invoice.List();
                list3.GetData(int.Parse(this.ViewState["pk_Invoice"].ToString()));
                // Only the user who created the invoice may open it for editing. Anyone else is
                // redirected to the info page, and Response.Redirect with its default overload
                // ends the response there.
                if (this.Session["UserID"].ToString() != list3.CreateUser.ToString())
                {
                    base.Response.Redirect("~/Commons/Info.aspx?type=1");
                }
                // The order label is filled only for invoices linked to an order, since 0 means
                // none.
                if (list3.fk_Order > 0)
                {
                    SolneLia.Office.Order.List list4 = new SolneLia.Office.Order.List();
                    list4.GetData(list3.fk_Order);
                    this.lblOrderName.Text = "订单【" + list4.OrderNumber + "】" + list4.Title;
                }
                Sql.ddlFindByValue(this.ddlType, list3.TypeID.ToString());
                Sql.ddlFindByValue(this.ddlStatus, list3.StatusID.ToString());
                SolneLia.Office.Customer.List list5 = new SolneLia.Office.Customer.List();
                list5.GetData(list3.fk_Customer);
                this.txtReceiver.Text = list5.FullName;
                this.txtReceiverID.Text = list3.fk_Customer.ToString();
                this.txtTitle.Text = list3.Title;
                this.txtNumber.Text = list3.Number;
                this.txtInvoiceNumber.Text = list3.InvoiceNumber;
                this.txtHandler.Text = list3.Handler;
                this.txtAmount.Text = list3.Amount.ToString("N2");
                // The stored text date is parsed and shown as "yyyy-MM-dd", dropping the "
                // 00:00:00" that saving appends.
                this.txtStartDate.Text = DateTime.Parse(list3.StartDate).ToString("yyyy-MM-dd");
                this.txtContent.Text = list3.Description;
                this.txtFilePath.Text = list3.FilePath;
                // The customer link appears only in edit mode and carries the customer ID
                // encrypted, in the same way this page receives its own id.
                this.hlCustomer.Visible = true;
                this.hlCustomer.NavigateUrl = "../Customer/Edit.aspx?id=" + Security.EncryptString(this.txtReceiverID.Text.Trim()) + "&active=121,122";
                base.Title = "发票编辑：" + this.txtTitle.Text.Trim();
            }
            else
            {
                // A new invoice gets a 14-digit default number from the current time
                // ("yyyyMMddHHmmss"). The user can change it, and it is still checked for
                // uniqueness on save.
                this.txtNumber.Text = DateTime.Now.ToString("yyyyMMddHHmmss");
                this.txtStartDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                base.Title = "发票编辑";
            }
        }
    }

    /// <summary>
    /// Exposes the request's HttpApplication through the page context.
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Exposes the request's profile, cast to DefaultProfile.
    /// </summary>
    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile) this.Context.Profile;
        }
    }
}
