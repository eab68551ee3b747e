/*
 * Edits one campaign record or creates a new one, then returns to the campaign list. Page_Load
 * decrypts the id in the query string and stores the key in ViewState["pk_Campaign"]. It then
 * fills the form from the stored record, and only that record's creator may open it. btnSave_Click
 * uses that ViewState entry to choose between update and insert. Every exit back to the list
 * carries the incoming "active" query value along.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SolneLia.Api.UI;
using SolneLia.Office;
using System.Data.SqlClient;
using SolneLia.Api.Web;
using SolneLia.Api.Text;
public partial class Campaign_Edit : MyPage
{
    /// <summary>
    /// Runs its setup only on the first request, so postbacks keep what the user typed instead of
    /// reloading the stored values.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
            // Both lists are filled from the lookup rows for Campaign_List, ordered by ID
            // ascending. This binding has to happen before ddlFindByValue below, or there is no
            // item to select.
            Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Campaign_List'", "ID", "asc");
            Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Campaign_List'", "ID", "asc");
            if (Request.QueryString["id"] != null)
            {
                // The decrypted key outlives the postback in ViewState. Its presence later makes
                // save update rather than insert, and int.Parse throws if the decrypted text is
                // not an integer.
                ViewState["pk_Campaign"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["id"]);
                SolneLia.Office.Campaign.List dbCampaign = new SolneLia.Office.Campaign.List();
                dbCampaign.GetData(int.Parse(ViewState["pk_Campaign"].ToString()));
                // The session user and the record creator are compared as strings. Anyone else is
                // redirected before the form is filled, and Session["UserID"] must be set.
                if (Session["UserID"].ToString() != dbCampaign.CreateUser.ToString())
                {
                    Response.Redirect("~/Commons/Info.aspx?type=1");
                }
                Sql.ddlFindByValue(ddlType, dbCampaign.TypeID.ToString());
                Sql.ddlFindByValue(ddlStatus, dbCampaign.StatusID.ToString());
                txtTitle.Text = dbCampaign.Title;
                txtContent.Text = dbCampaign.Description;
                txtTarget.Text = dbCampaign.Target;
                txtResult.Text = dbCampaign.Result;
                // The budget is shown in full, without rounding or separators. That shown text is
                // what gets parsed on save.
                txtBudget.Text = dbCampaign.Budget.ToString();
                // The stored date text is cut to its date part, which matches the " 00:00:00" that
                // save appends to it again.
                txtStartDate.Text = DateTime.Parse(dbCampaign.StartDate).ToString("yyyy-MM-dd");
                txtEndDate.Text = DateTime.Parse(dbCampaign.EndDate).ToString("yyyy-MM-dd");
                Title = "活动编辑：" + txtTitle.Text.Trim();
            }
            else
            {
                // A new campaign defaults to starting today and ending seven days later.
                txtStartDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                txtEndDate.Text = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd");
                Title = "活动编辑";
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // A blank or whitespace-only title shows an alert and saves nothing.
        if (txtTitle.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger","请填写名称");
            return;
        }
        SolneLia.Office.Campaign.List dbCampaign = new SolneLia.Office.Campaign.List();
        if (ViewState["pk_Campaign"] != null)
        {
            // The record is reloaded first, so columns not on the form (creator, ProductName,
            // BudgetTrue, file paths) keep their stored values. Only the form fields and the
            // modify stamp are overwritten.
            dbCampaign.GetData(int.Parse(ViewState["pk_Campaign"].ToString()));
            dbCampaign.TypeID = int.Parse(ddlType.SelectedValue);
            dbCampaign.StatusID = int.Parse(ddlStatus.SelectedValue);
            dbCampaign.Title = txtTitle.Text.Trim();
            dbCampaign.Description = txtContent.Text.Trim();
            dbCampaign.Target = txtTarget.Text.Trim();
            dbCampaign.Budget = SolneLia.Office.String.ToDecimal(txtBudget.Text.Trim());
            dbCampaign.Result = txtResult.Text.Trim();
            // The form's date text, for example "yyyy-MM-dd", is stored as "yyyy-MM-dd 00:00:00".
            // It is not validated here.
            dbCampaign.StartDate = txtStartDate.Text.Trim() + " 00:00:00";
            dbCampaign.EndDate = txtEndDate.Text.Trim() + " 00:00:00";
            dbCampaign.ModifyUser = int.Parse(Session["UserID"].ToString());
            dbCampaign.ModifyDate = DateTime.Now.ToString();
            dbCampaign.UpdateData(dbCampaign.pk_Campaign);
        }
        else
        {
            // For a new record, the owner and department come from the session. Fields the form
            // does not show are set to empty strings or zero.
            dbCampaign.fk_User = int.Parse(Session["UserID"].ToString());
            dbCampaign.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            dbCampaign.TypeID = int.Parse(ddlType.SelectedValue);
            dbCampaign.StatusID = int.Parse(ddlStatus.SelectedValue);
            dbCampaign.Title = txtTitle.Text.Trim();
            dbCampaign.Description = txtContent.Text.Trim();
            dbCampaign.ProductName = string.Empty;
            dbCampaign.Target = txtTarget.Text.Trim();
            dbCampaign.Budget = SolneLia.Office.String.ToDecimal(txtBudget.Text.Trim());
            dbCampaign.BudgetTrue = 0;
            dbCampaign.Result = txtResult.Text.Trim();
            dbCampaign.RateReturn = 0;
            dbCampaign.ImagePath = string.Empty;
            dbCampaign.FilePath = string.Empty;
            dbCampaign.StartDate = txtStartDate.Text.Trim() + " 00:00:00";
            dbCampaign.EndDate = txtEndDate.Text.Trim() + " 00:00:00";
            dbCampaign.CreateUser = int.Parse(Session["UserID"].ToString());
            dbCampaign.CreateDate = DateTime.Now.ToString();
            // A new record starts with ModifyUser 0 and a ModifyDate equal to its creation time.
            dbCampaign.ModifyUser = 0;
            dbCampaign.ModifyDate = DateTime.Now.ToString();
            dbCampaign.InsertData();
        }
        // Both save paths end back at the list with the same "active" value.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Leaves without saving. Nothing typed into the form is kept.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
}
