/*
 * Creates or edits one chance record, depending on whether the query string carries an encrypted
 * id. On first load the page fills the type and status lists. With an id, it decrypts the id into
 * ViewState["pk_Chance"], loads the record and copies it into the form. The save handler reads
 * that same ViewState entry to choose between updating and inserting. Save and cancel both return
 * to List.aspx with the incoming "active" value unchanged.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SolneLia.Office;

public partial class Chance_Edit : SolneLia.Api.UI.MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The back link passes on the current "active" query value, as the save and cancel
            // redirects do.
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
            hlSearch.NavigateUrl = "../Customer/Search.aspx";
            //类型
            Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Chance_List'", "ID", "asc");
            //状态
            Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Chance_List'", "ID", "asc");
            if (Request.QueryString["id"] != null)
            {
                // The decrypted id stays in ViewState across postbacks, so btnSave_Click can tell
                // an edit from a new record without reading the query string again.
                ViewState["pk_Chance"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["id"]);
                SolneLia.Office.Chance.List myList = new SolneLia.Office.Chance.List();
                myList.GetData(int.Parse(ViewState["pk_Chance"].ToString()));
                // A user other than the record's CreateUser is sent to the info page.
                // Response.Redirect(url) ends the response, so no field is filled for that user.
                if (Session["UserID"].ToString() != myList.CreateUser.ToString())
                {
                    Response.Redirect("~/Commons/Info.aspx?type=1");
                }
                //类型
                Sql.ddlFindByValue(ddlType, myList.TypeID.ToString());
                //状态
                Sql.ddlFindByValue(ddlStatus, myList.StatusID.ToString());
                //级别
                Sql.ddlFindByValue(ddlLevel, myList.LevelID.ToString());
                //客户内容
                SolneLia.Office.Customer.List myCustomer = new SolneLia.Office.Customer.List();
                // The customer's name is looked up only to display it. The hidden txtReceiverID
                // holds the fk_Customer value that save reads back.
                myCustomer.GetData(myList.fk_Customer);
                txtReceiver.Text = myCustomer.FullName;
                txtReceiverID.Text = myList.fk_Customer.ToString();
                txtTitle.Text = myList.Title;
                // The amount is shown in full without group separators, so 1234.5 shows as
                // "1234.5". On save the amount is parsed back through ToDecimal.
                txtAmount.Text = myList.Amount.ToString();
                txtSource.Text = myList.Source;
                // AlertDate is stored as a string with a time part. Only the date is shown here,
                // and save appends " 00:00:00" again, so the time is always reset to midnight.
                txtAlertDate.Text = DateTime.Parse(myList.AlertDate).ToString("yyyy-MM-dd");
                txtContent.Text = myList.Description;
                //设置查看客户详情
                hlCustomer.Visible = true;
                // The customer id is encrypted the same way the list page encrypts chance ids, so
                // the customer edit page can decrypt it.
                hlCustomer.NavigateUrl = "../Customer/Edit.aspx?id=" + SolneLia.Api.Text.Security.EncryptString(txtReceiverID.Text.Trim()) + "&active=121,122";

                this.Title = "商机编辑：" + txtTitle.Text.Trim();
            }
            else
            {
                //如果是新增
                txtAlertDate.Text = DateTime.Now.ToString("yyyy-MM-dd");

                this.Title = "商机编辑";
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // A title that is empty after trimming stops the save and shows an alert. Nothing is
        // written in that case.
        if (txtTitle.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写名称");
            return;
        }
        // Update reloads the stored record before overwriting the form fields, so fields the form
        // does not show keep their saved values.
        SolneLia.Office.Chance.List myList = new SolneLia.Office.Chance.List();
        if (ViewState["pk_Chance"] != null)
        {
            //如果是更新
            myList.GetData(int.Parse(ViewState["pk_Chance"].ToString()));
            myList.fk_Customer = SolneLia.Office.String.ToInt(txtReceiverID.Text.Trim());
            myList.TypeID = int.Parse(ddlType.SelectedValue);
            myList.StatusID = int.Parse(ddlStatus.SelectedValue);
            myList.LevelID = int.Parse(ddlLevel.SelectedValue);
            myList.Title = txtTitle.Text.Trim();
            myList.Description = txtContent.Text.Trim();
            myList.Amount = SolneLia.Office.String.ToDecimal(txtAmount.Text.Trim());
            myList.Source = txtSource.Text.Trim();
            // The date text gets midnight appended, which matches the format Page_Load parses
            // back.
            myList.AlertDate = txtAlertDate.Text.Trim() + " 00:00:00";
            myList.ModifyUser = int.Parse(Session["UserID"].ToString());
            myList.ModifyDate = DateTime.Now.ToString();
            // UpdateData is keyed by the pk_Chance read by GetData, not by the form.
            myList.UpdateData(myList.pk_Chance);
        }
        else
        {
            //如果是添加
            myList.fk_Customer = SolneLia.Office.String.ToInt(txtReceiverID.Text.Trim());
            // A new record sets every field the form does not expose to 0, false or an empty
            // string. The creating user and department come from the session.
            myList.fk_Product = 0;
            myList.fk_User = int.Parse(Session["UserID"].ToString());
            myList.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            myList.TypeID = int.Parse(ddlType.SelectedValue);
            myList.StatusID = int.Parse(ddlStatus.SelectedValue);
            myList.LevelID = int.Parse(ddlLevel.SelectedValue);
            myList.Title = txtTitle.Text.Trim();
            myList.Description = txtContent.Text.Trim();
            myList.Contact = "";
            myList.ContactPhone = "";
            myList.ProductName = "";
            myList.Amount = SolneLia.Office.String.ToDecimal(txtAmount.Text.Trim());
            myList.Advantage = "";
            myList.State = "";
            myList.Source = txtSource.Text.Trim();
            myList.ImagePath = "";
            myList.FilePath = "";
            myList.IsStar = false;
            myList.IsAlert = false;
            myList.AlertDate = txtAlertDate.Text.Trim() + " 00:00:00";
            myList.AlertInfo = "";
            myList.CreateUser = int.Parse(Session["UserID"].ToString());
            myList.CreateDate = DateTime.Now.ToString();
            // ModifyUser is 0 on insert, while ModifyDate still gets the current time.
            myList.ModifyUser = 0;
            myList.ModifyDate = DateTime.Now.ToString();
            myList.InsertData();
        }
        // The redirect runs after either branch, so the user returns to the list with the same
        // "active" value.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
}
