/*
 * Shows one service record for editing, or a blank form for a new one, and saves it. On first load
 * it binds the type and status lists to the entries for Service_List. If an id query value is
 * present, it decrypts it into ViewState["pk_Service"], loads the record, redirects anyone but its
 * creator, and copies the fields into the form. Without an id it prefills a number and today's
 * date. On save, the presence of that ViewState key decides between updating the loaded record and
 * inserting a new one, after checking the required fields and that the number is unique and
 * storing any uploaded attachment.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using SolneLia.Api.UI;
using SolneLia.Api.File;
using SolneLia.Api.Text;
using SolneLia.Office;
using SolneLia.Office.Sys;
using SolneLia.Office.Service;
using Customer = SolneLia.Office.Customer;

public partial class Service_Edit : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // The incoming active value is passed back to List.aspx here, and again after save or
            // cancel, so the list page gets the same value it sent.
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
            hlSearch.NavigateUrl = "../Customer/Search.aspx";

            // The lists must be bound before the ddlFindByValue calls below, which can only select
            // among items already present.
            Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Service_List'", "ID", "asc");
            Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Service_List'", "ID", "asc");

            if (Request.QueryString["id"] != null)
            {
                // ViewState keeps the decrypted key across postbacks, and btnSave_Click treats its
                // presence as the signal to update rather than insert.
                ViewState["pk_Service"] = Security.DecryptString(Request.QueryString["id"]);
                List bll = new List();
                bll.GetData(int.Parse(ViewState["pk_Service"].ToString()));

                // Only the user whose session UserID matches the record's CreateUser keeps the
                // page; anyone else is sent to Info.aspx with type=1.
                if (Session["UserID"].ToString() != bll.CreateUser.ToString())
                {
                    Response.Redirect("~/Commons/Info.aspx?type=1");
                }

                Sql.ddlFindByValue(ddlType, bll.TypeID.ToString());
                Sql.ddlFindByValue(ddlStatus, bll.StatusID.ToString());
                // ddlServiceType is never bound in this code, so its items come from the page
                // markup.
                Sql.ddlFindByValue(ddlServiceType, bll.ServiceType.ToString());

                // The customer's full name is only for display; txtReceiverID holds the customer
                // key, which is what save reads back.
                Customer.List p = new Customer.List();
                p.GetData(bll.fk_Customer);
                txtReceiver.Text = p.FullName;
                txtReceiverID.Text = bll.fk_Customer.ToString();

                txtTitle.Text = bll.Title;
                txtNumber.Text = bll.Number;
                txtSource.Text = bll.Source;
                // StartDate is held as a string, and parsing then formatting keeps only the
                // yyyy-MM-dd part, matching the date-only box that save pads with midnight.
                txtStartDate.Text = DateTime.Parse(bll.StartDate).ToString("yyyy-MM-dd");

                txtContent.Text = bll.Description;
                txtFeedback.Text = bll.Feedback;
                txtNote.Text = bll.Note;
                txtFilePath.Text = bll.FilePath;

                hlCustomer.Visible = true;
                // The customer key is encrypted the same way as the id this page decrypts, so the
                // customer edit page can read it.
                hlCustomer.NavigateUrl = "../Customer/Edit.aspx?id=" + Security.EncryptString(txtReceiverID.Text.Trim()) + "&active=121,122";

                Title = "客服编辑：" + txtTitle.Text.Trim();
            }
            else
            {
                // A new record's default number is the current time to the second as 14 digits in
                // yyyyMMddHHmmss form; the user may change it, and uniqueness is checked on save.
                txtNumber.Text = DateTime.Now.ToString("yyyyMMddHHmmss");
                txtStartDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                Title = "客服编辑";
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Number and title are required; if either is blank after trimming, an alert is shown and
        // nothing is written.
        if (txtNumber.Text.Trim() == "" || txtTitle.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写编号和标题");
            return;
        }

        // For a new record s stays "0", so the uniqueness check runs against every row whose key
        // is not 0; when editing, the record's own row is excluded so that keeping its number is
        // not a clash.
        string s = "0";
        if (ViewState["pk_Service"] != null)
        {
            s = ViewState["pk_Service"].ToString();
        }

        if (Sql.IsExist("Service_List", "Number", txtNumber.Text.Trim(), "pk_Service<>" + s))
        {
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "客服编号已存在");
            return;
        }

        // The file is stored under Service/<user id> with a name from
        // Function.DateTimeString(true); txtFilePath takes upload.OldFilePath only when a file
        // actually arrived.
        Upload upload = new Upload();
        upload.FilePath = "Service/" + Session["UserID"].ToString();
        upload.FileName = Function.DateTimeString(true);
        upload.DoFileUpload(fuAttachment);
        if (upload.IsUpload)
        {
            txtFilePath.Text = upload.OldFilePath;
        }

        // On update the record is reloaded first, so fields the form does not show keep their
        // stored values.
        List bll = new List();
        if (ViewState["pk_Service"] != null)
        {
            bll.GetData(int.Parse(ViewState["pk_Service"].ToString()));

            bll.fk_Customer = SolneLia.Office.String.ToInt(txtReceiverID.Text.Trim());
            bll.TypeID = int.Parse(ddlType.SelectedValue);
            bll.StatusID = int.Parse(ddlStatus.SelectedValue);
            bll.Number = txtNumber.Text.Trim();
            bll.Title = txtTitle.Text.Trim();
            bll.ServiceType = ddlServiceType.SelectedValue;
            bll.Source = txtSource.Text.Trim();
            bll.Description = txtContent.Text.Trim();
            bll.Note = txtNote.Text.Trim();
            bll.Feedback = txtFeedback.Text.Trim();
            // A new upload or an emptied box replaces the stored path; otherwise the stored path
            // stays. For example, with no upload and the box still showing the old path, nothing
            // changes, while with the box cleared the path becomes empty.
            bll.FilePath = upload.IsUpload || txtFilePath.Text.Trim() == "" ? txtFilePath.Text.Trim() : bll.FilePath;
            // The date-only input is padded with " 00:00:00" to give a full date-time string.
            bll.StartDate = txtStartDate.Text.Trim() + " 00:00:00";

            bll.ModifyUser = int.Parse(Session["UserID"].ToString());
            bll.ModifyDate = DateTime.Now.ToString();
            bll.UpdateData(bll.pk_Service);
        }
        else
        {
            // Fields that the form lacks are filled here: order, product and level are 0, Remark
            // is empty, and the owner and department come from the session.
            bll.fk_Order = 0;
            bll.fk_Customer = SolneLia.Office.String.ToInt(txtReceiverID.Text.Trim());
            bll.fk_Product = 0;
            bll.fk_User = int.Parse(Session["UserID"].ToString());
            bll.fk_Department = int.Parse(Session["DepartmentID"].ToString());

            bll.TypeID = int.Parse(ddlType.SelectedValue);
            bll.StatusID = int.Parse(ddlStatus.SelectedValue);
            bll.LevelID = 0;
            bll.Number = txtNumber.Text.Trim();
            bll.Title = txtTitle.Text.Trim();
            bll.ServiceType = ddlServiceType.SelectedValue;
            bll.Source = txtSource.Text.Trim();
            bll.Description = txtContent.Text.Trim();
            bll.Note = txtNote.Text.Trim();
            bll.Remark = string.Empty;
            bll.Feedback = txtFeedback.Text.Trim();
            // On insert the path is taken only from a fresh upload; any text typed into the box is
            // ignored.
            bll.FilePath = upload.IsUpload ? txtFilePath.Text.Trim() : string.Empty;
            bll.StartDate = txtStartDate.Text.Trim() + " 00:00:00";
            // EndDate is set to the creation time.
            bll.EndDate = DateTime.Now.ToString();

            bll.CreateUser = int.Parse(Session["UserID"].ToString());
            bll.CreateDate = DateTime.Now.ToString();
            // ModifyUser starts at 0, while ModifyDate still gets the creation time.
            bll.ModifyUser = 0;
            bll.ModifyDate = DateTime.Now.ToString();

            bll.InsertData();
        }

        // Runs only after a successful update or insert; the earlier validation returns keep the
        // user on the page with the alert.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
}
