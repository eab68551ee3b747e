/*
 * Edits an existing FAQ entry or creates a new one. First load binds the type and status lists to
 * the entries for Service_FAQ. When an encrypted id is supplied, it decrypts the id into
 * ViewState["pk_FAQ"], lets only the entry's creator stay, and fills the form. Save requires a
 * title, then either updates the reloaded entry when that key exists or inserts a new one. Both
 * save and cancel return to FAQ.aspx with the active value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using SolneLia.Api.Text;
using SolneLia.Api.UI;
using SolneLia.Office;
using SolneLia.Office.Sys;
using Service = SolneLia.Office.Service;

public partial class Service_FAQEdit : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            hlBack.NavigateUrl = "FAQ.aspx?active=" + Request.QueryString["active"];

            // Binding happens before the ddlFindByValue calls, which select among items that are
            // already bound.
            Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Service_FAQ'", "ID", "asc");
            Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Service_FAQ'", "ID", "asc");

            if (Request.QueryString["id"] != null)
            {
                // The decrypted key survives postbacks in ViewState, and its presence makes
                // btnSave_Click update instead of insert.
                ViewState["pk_FAQ"] = Security.DecryptString(Request.QueryString["id"]);
                Service.FAQ bll = new Service.FAQ();
                bll.GetData(int.Parse(ViewState["pk_FAQ"].ToString()));

                // A session UserID that differs from CreateUser sends the user to Info.aspx with
                // type=1.
                if (Session["UserID"].ToString() != bll.CreateUser.ToString())
                {
                    Response.Redirect("~/Commons/Info.aspx?type=1");
                }

                Sql.ddlFindByValue(ddlType, bll.TypeID.ToString());
                Sql.ddlFindByValue(ddlStatus, bll.StatusID.ToString());
                txtTitle.Text = bll.Title;
                txtNote.Text = bll.Note;
                txtTags.Text = bll.Tags;
                txtContent.Text = bll.Description;

                Title = "问题编辑：" + txtTitle.Text.Trim();
            }
            else
            {
                Title = "问题编辑";
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // A blank title shows an alert and stops before anything is read from or written to the
        // database.
        if (txtTitle.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写标题");
            return;
        }

        Service.FAQ bll = new Service.FAQ();
        if (ViewState["pk_FAQ"] != null)
        {
            // Reloading first keeps the stored values of fields the form does not edit, such as
            // the owner and department.
            bll.GetData(int.Parse(ViewState["pk_FAQ"].ToString()));

            bll.TypeID = int.Parse(ddlType.SelectedValue);
            bll.StatusID = int.Parse(ddlStatus.SelectedValue);
            bll.Title = txtTitle.Text.Trim();
            bll.Description = txtContent.Text.Trim();
            bll.Note = txtNote.Text.Trim();
            bll.Tags = txtTags.Text.Trim();

            bll.ModifyUser = int.Parse(Session["UserID"].ToString());
            bll.ModifyDate = DateTime.Now.ToString();
            bll.UpdateData(bll.pk_FAQ);
        }
        else
        {
            // The owner and department are set only on insert, from the session values.
            bll.fk_User = int.Parse(Session["UserID"].ToString());
            bll.fk_Department = int.Parse(Session["DepartmentID"].ToString());

            bll.TypeID = int.Parse(ddlType.SelectedValue);
            bll.StatusID = int.Parse(ddlStatus.SelectedValue);
            bll.Title = txtTitle.Text.Trim();
            bll.Description = txtContent.Text.Trim();
            bll.Note = txtNote.Text.Trim();
            bll.Tags = txtTags.Text.Trim();

            bll.CreateUser = int.Parse(Session["UserID"].ToString());
            bll.CreateDate = DateTime.Now.ToString();
            // ModifyUser starts at 0, while ModifyDate gets the creation time.
            bll.ModifyUser = 0;
            bll.ModifyDate = DateTime.Now.ToString();
            bll.InsertData();
        }

        // Runs only after the save succeeds; the title check returns earlier.
        Response.Redirect("FAQ.aspx?active=" + Request.QueryString["active"]);
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("FAQ.aspx?active=" + Request.QueryString["active"]);
    }
}
