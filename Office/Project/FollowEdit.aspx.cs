/*
 * Creates or edits one follow-up record, choosing its mode from encrypted query-string values.
 * projectId alone targets a project, projectId with itemId targets a project stage, and id loads
 * an existing record. The decrypted keys are kept in ViewState so that btnSave_Click, which runs
 * on a postback, can tell whether to update or insert. Only the creator of an existing record may
 * open it for editing; any other user is redirected to an info page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SolneLia.Api;
using SolneLia.Api.UI;
using SolneLia.Office;

public partial class Project_FollowEdit : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hlBack.NavigateUrl = "Follow.aspx?active=" + Request.QueryString["active"];

            // With only projectId present, the heading shows the project's number and title; the
            // stage branch below sets the heading instead when itemId is also present.
            if (Request.QueryString["projectId"] != null && Request.QueryString["itemId"] == null)
            {
                ViewState["pk_Project"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["projectId"]);
                SolneLia.Office.Project.List project = new SolneLia.Office.Project.List();
                project.GetData(int.Parse(ViewState["pk_Project"].ToString()));
                lblTitle.Text = "项目【" + project.Number + "】" + project.Title;
            }

            if (Request.QueryString["projectId"] != null && Request.QueryString["itemId"] != null)
            {
                ViewState["pk_Project"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["projectId"]);
                ViewState["pk_Item"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["itemId"]);
                SolneLia.Office.Project.Item item = new SolneLia.Office.Project.Item();
                item.GetData(int.Parse(ViewState["pk_Item"].ToString()));
                lblTitle.Text = "项目阶段【" + item.Title + "】";
            }

            // The id branch can run together with one of the branches above, and it sets the page
            // title whether or not a project heading was shown.
            if (Request.QueryString["id"] != null)
            {
                ViewState["pk_Follow"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["id"]);
                SolneLia.Office.Project.Follow info = new SolneLia.Office.Project.Follow();
                info.GetData(int.Parse(ViewState["pk_Follow"].ToString()));

                if (Session["UserID"].ToString() != info.CreateUser.ToString())
                {
                    // Response.Redirect with one argument ends the response, so the form fields
                    // below are never filled for a user who did not create the record.
                    Response.Redirect("~/Commons/Info.aspx?type=1");
                }

                txtTitle.Text = info.Title;
                txtDescription.Text = info.Description;
                Title = "跟进编辑：" + txtTitle.Text.Trim();
            }
            else
            {
                Title = "跟进编辑";
            }
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The title is the only required field; an empty description is saved as an empty string.
        if (txtTitle.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写标题");
            return;
        }

        SolneLia.Office.Project.Follow info = new SolneLia.Office.Project.Follow();
        // An existing record takes precedence: when pk_Follow is set, the project and stage keys
        // are ignored and only the title, description and modifier fields change.
        if (ViewState["pk_Follow"] != null)
        {
            info.GetData(int.Parse(ViewState["pk_Follow"].ToString()));
            info.Title = txtTitle.Text.Trim();
            info.Description = txtDescription.Text.Trim();
            info.ModifyUser = int.Parse(Session["UserID"].ToString());
            info.ModifyDate = DateTime.Now.ToString();
            info.UpdateData(info.pk_Follow);
        }
        else if(ViewState["pk_Project"] != null)
        {
            info.fk_Project = int.Parse(ViewState["pk_Project"].ToString());
            if (ViewState["pk_Item"] != null)
            {
                info.fk_Item = int.Parse(ViewState["pk_Item"].ToString());
            }
            else
            {
                // Zero marks a follow-up that belongs to the project as a whole rather than to one
                // stage.
                info.fk_Item = 0;
            }
            info.fk_User = int.Parse(Session["UserID"].ToString());
            info.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            info.TypeID = 0;
            info.StatusID = 0;
            info.Title = txtTitle.Text.Trim();
            info.Description = txtDescription.Text.Trim();
            // CreateUser is the value Page_Load later compares with the session user before it
            // allows editing.
            info.CreateUser = int.Parse(Session["UserID"].ToString());
            info.CreateDate = DateTime.Now.ToString();
            info.ModifyUser = 0;
            info.ModifyDate =  DateTime.Now.ToString();
            info.InsertData();
        }
        // When neither key is in ViewState nothing is saved, but the user is still sent back to
        // the list.
        Response.Redirect("Follow.aspx?active=" + Request.QueryString["active"]);
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("Follow.aspx?active=" + Request.QueryString["active"]);
    }
}
