/*
 * Creates or edits one project record. On the first request, Page_Load fills the type and status
 * lists. With an id in the query string, it decrypts the id into ViewState, loads that project and
 * the customer it names, and fills the form. Without one, it presets the number and dates.
 * btnSave_Click checks the number and title, rejects a number that another project already uses,
 * and then updates or inserts. The ViewState key pk_Project links load and save: its presence
 * means edit mode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SolneLia.Api.UI;
using SolneLia.Api.Text;
using SolneLia.Office;
using Project = SolneLia.Office.Project;
using Customer = SolneLia.Office.Customer;


public partial class Project_Edit : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Filling only on the first request keeps the user's edits and list selections across
        // postbacks.
        if (!IsPostBack)
        {
            // The active query value is carried back so the list reopens on the same view.
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
            hlSearch.NavigateUrl = "../Customer/Search.aspx";

            // Options come from rows limited to TableName='Project_List', ordered by ID ascending.
            Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Project_List'", "ID", "asc");
            Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Project_List'", "ID", "asc");
            if (Request.QueryString["id"] != null)//编辑
            {
                // The decrypted key is kept in ViewState so the save postback knows which record
                // it is editing.
                this.ViewState["pk_Project"] = Security.DecryptString(Request.QueryString["id"]);
                Project.List dbItem = new Project.List();
                dbItem.GetData(int.Parse(this.ViewState["pk_Project"].ToString()));
                // Only the user who created the project may edit it; anyone else is sent to the
                // info page.
                if (Session["UserID"].ToString() != dbItem.CreateUser.ToString())
                {
                    Response.Redirect("~/Commons/Info.aspx?type=1");
                }
                Sql.ddlFindByValue(ddlType, dbItem.TypeID.ToString());
                Sql.ddlFindByValue(ddlStatus, dbItem.StatusID.ToString());
                Customer.List mod = new Customer.List();
                mod.GetData(dbItem.fk_Customer);
                // The receiver box shows the customer's full name, while txtReceiverID holds the
                // key that is saved.
                txtReceiver.Text = mod.FullName;
                txtReceiverID.Text = dbItem.fk_Customer.ToString();
                txtTitle.Text = dbItem.Title;
                txtNumber.Text = dbItem.Number;
                // Dates are stored as text, so they are parsed and shown without the time part.
                txtStartDate.Text = DateTime.Parse(dbItem.StartDate).ToString("yyyy-MM-dd");
                txtEndDate.Text = DateTime.Parse(dbItem.EndDate).ToString("yyyy-MM-dd");
                txtContent.Text = dbItem.Description;
                txtIndustry.Text = dbItem.Industry;
                this.Title = "项目编辑：" + txtTitle.Text.Trim();
            }
            else
            {
                // A new project gets a 14-digit number taken from the current time down to the
                // second, and an end date one month after today.
                this.txtNumber.Text = DateTime.Now.ToString("yyyyMMddHHmmss");
                txtStartDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                txtEndDate.Text = DateTime.Now.AddMonths(1).ToString("yyyy-MM-dd");
                this.Title = "项目编辑";
            }
        }
    }

    //保存
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (this.txtNumber.Text.Trim() == "" || txtTitle.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写编号和标题");
            return;
        }
        // When adding, "0" stands as the key, so the existence check below runs against rows whose
        // key is not 0.
        string pk_Project = "0";
        if (this.ViewState["pk_Project"] != null)
        {
            pk_Project = this.ViewState["pk_Project"].ToString();
        }
        // The number must be unique among other projects; the current record is excluded so it can
        // keep its own number.
        if (Sql.IsExist("Project_List", "Number", txtNumber.Text.Trim(), "pk_Project<>" + pk_Project))
        {
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "项目编号已存在");
            return;
        }
        Project.List dbItem = new Project.List();
        if (this.ViewState["pk_Project"] != null)//修改
        {
            // The existing row is loaded first so fields missing from the form keep their stored
            // values when it is updated.
            dbItem.GetData(int.Parse(this.ViewState["pk_Project"].ToString()));
            dbItem.fk_Customer = SolneLia.Office.String.ToInt(txtReceiverID.Text.Trim());
            dbItem.TypeID = int.Parse(ddlType.SelectedValue);
            dbItem.StatusID = int.Parse(ddlStatus.SelectedValue);
            dbItem.Number = txtNumber.Text.Trim();
            dbItem.Title = txtTitle.Text.Trim();
            dbItem.Description = txtContent.Text.Trim();
            dbItem.Industry = txtIndustry.Text.Trim();
            // The form collects only dates, so midnight is appended to form the stored value.
            dbItem.StartDate = txtStartDate.Text.Trim() + " 00:00:00";
            dbItem.EndDate = txtEndDate.Text.Trim() + " 00:00:00";
            dbItem.ModifyUser = int.Parse(Session["UserID"].ToString());
            dbItem.ModifyDate = System.DateTime.Now.ToString();
            dbItem.UpdateData(dbItem.pk_Project);
        }
        else//添加
        {
            dbItem.fk_Customer = SolneLia.Office.String.ToInt(txtReceiverID.Text.Trim());
            dbItem.fk_User = int.Parse(Session["UserID"].ToString());
            dbItem.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            dbItem.TypeID = int.Parse(ddlType.SelectedValue);
            dbItem.StatusID = int.Parse(ddlStatus.SelectedValue);
            // Fields that the form does not collect get fixed defaults when a project is inserted.
            dbItem.LevelID = 0;
            dbItem.Number = txtNumber.Text.Trim();
            dbItem.Title = txtTitle.Text.Trim();
            dbItem.Description = txtContent.Text.Trim();
            dbItem.Remark = string.Empty;
            dbItem.Note = string.Empty;
            dbItem.Industry = txtIndustry.Text.Trim();
            dbItem.Amount = 0;
            dbItem.ImagePath = string.Empty;
            dbItem.FilePath = string.Empty;
            dbItem.StartDate = txtStartDate.Text.Trim() + " 00:00:00";
            dbItem.EndDate = txtEndDate.Text.Trim() + " 00:00:00";
            dbItem.CreateUser = int.Parse(Session["UserID"].ToString());
            dbItem.CreateDate = System.DateTime.Now.ToString();
            // A new project records no modifying user, though its modify date is set.
            dbItem.ModifyUser = 0;
            dbItem.ModifyDate = System.DateTime.Now.ToString();
            dbItem.InsertData();
        }
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }

    //取消
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Leaves without saving and returns to the same list view.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
}
