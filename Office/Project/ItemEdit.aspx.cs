/*
 * Creates or edits one project stage. On first load the encrypted projectId and id from the query
 * string are decrypted into ViewState. An id means edit mode and fills the form from the stored
 * stage; without one, defaults are set for a new stage. btnSave_Click updates when pk_Item is in
 * ViewState, otherwise inserts when pk_Project is, and then returns to Item.aspx with the same
 * active value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SolneLia.Api.Text;
using SolneLia.Api.Web;
using SolneLia.Api.UI;
using SolneLia.Office;
using SolneLia.Office.Sys;
using SolneLia.Office.Project;

public class Project_ItemEdit : SolneLia.Api.UI.MyPage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlGenericControl AlertDiv;
    protected HyperLink hlBack;
    protected Label lblTitle;
    protected Label Label2;
    protected TextBox txtTitle;
    protected Label Label7;
    protected TextBox txtReceiver;
    protected TextBox txtReceiverID;
    protected HyperLink hlAdd;
    protected Label Label1;
    protected TextBox txtVisual;
    protected Label Label15;
    protected DropDownList ddlComplete;
    protected Label Label5;
    protected TextBox txtStartDate;
    protected Label Label6;
    protected TextBox txtEndDate;
    protected Label Label3;
    protected TextBox txtDescription;
    protected Button btnSave;
    protected Button btnCancel;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // active is carried on the way back to the list so the list page receives the same
            // value.
            hlBack.NavigateUrl = "Item.aspx?active=" + Request.QueryString["active"];
            hlAdd.NavigateUrl = "Receiver.aspx";
            if (Request.QueryString["projectId"] != null)
            {
                // Decrypted IDs go to ViewState so that btnSave_Click knows on postback which
                // project and stage it works on.
                ViewState["pk_Project"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["projectId"]);
                SolneLia.Office.Project.List ss = new SolneLia.Office.Project.List();
                ss.GetData(int.Parse(ViewState["pk_Project"].ToString()));
                lblTitle.Text = "【" + ss.Number + "】" + ss.Title;
            }
            if (Request.QueryString["id"] != null)
            {
                ViewState["pk_Item"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["id"]);
                SolneLia.Office.Project.Item ss = new SolneLia.Office.Project.Item();
                ss.GetData(int.Parse(ViewState["pk_Item"].ToString()));
                // Only the user recorded as CreateUser may edit the stage; anyone else is
                // redirected to the info page. Response.Redirect ends the request by default, so
                // the form is not filled for them.
                if (Session["UserID"].ToString() != ss.CreateUser.ToString())
                {
                    Response.Redirect("~/Commons/Info.aspx?type=1");
                }

                // Selects the completion dropdown item whose value matches the stored Complete
                // number.
                Sql.ddlFindByValue(ddlComplete, ss.Complete.ToString());
                txtTitle.Text = ss.Title;
                txtReceiverID.Text = ss.UserList;
                // This must follow the assignment to txtReceiverID, because GetReceiver reads the
                // IDs from that text box.
                txtReceiver.Text = GetReceiver();
                txtVisual.Text = ss.Visual;
                // Stored dates are shown as yyyy-MM-dd; btnSave_Click appends " 00:00:00" again
                // when saving.
                txtStartDate.Text = DateTime.Parse(ss.StartDate).ToString("yyyy-MM-dd");
                txtEndDate.Text = DateTime.Parse(ss.EndDate).ToString("yyyy-MM-dd");
                txtDescription.Text = ss.Description;
                this.Title = "阶段编辑：" + txtTitle.Text.Trim();
            }
            else
            {
                // A new stage defaults to color #4BDA98 and a range from today to three days
                // later; created on the 10th, it ends on the 13th.
                txtVisual.Text = "#4BDA98";
                txtStartDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                txtEndDate.Text = DateTime.Now.AddDays(3).ToString("yyyy-MM-dd");
                this.Title = "阶段编辑";
            }
        }
    }
    /// <summary>
    /// Builds the participant names from the pipe-separated IDs in txtReceiverID, joined by "; ".
    /// "3|8" gives two names with "; " between them, and the trailing "; " is cut. An empty box
    /// gives "".
    /// </summary>
    private string GetReceiver()
    {
        string str = "";
        string[] array = txtReceiverID.Text.Trim().Split('|');
        if (array.Length > 0 && txtReceiverID.Text.Trim() != "")
        {
            for (int i = 0; i < array.Length; i++)
            {
                SolneLia.Office.User.List user = new SolneLia.Office.User.List();
                user.GetData(int.Parse(array[i]));
                str += user.FullName + "; ";
            }
        }
        if (str.Length > 1)
        {
            str = str.Substring(0, str.Length - 2);
        }
        return str;
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Only the title is checked here. A blank title shows an alert in AlertDiv and nothing is
        // saved.
        if (txtTitle.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写阶段名称");
            return;
        }

        SolneLia.Office.Project.Item ss = new SolneLia.Office.Project.Item();

        // 更新数据
        if (ViewState["pk_Item"] != null)
        {
            // Edit mode reloads the stored stage first, so fields that are not on the form keep
            // their values; UpdateData is then called with the loaded pk_Item.
            ss.GetData(int.Parse(ViewState["pk_Item"].ToString()));
            ss.Title = txtTitle.Text.Trim();
            ss.Description = txtDescription.Text.Trim();
            ss.Complete = int.Parse(ddlComplete.SelectedValue);
            ss.Visual = txtVisual.Text.Trim();
            ss.UserList = txtReceiverID.Text.Trim();
            // Dates are saved as strings: the yyyy-MM-dd text from the box plus a midnight time.
            ss.StartDate = txtStartDate.Text.Trim() + " 00:00:00";
            ss.EndDate = txtEndDate.Text.Trim() + " 00:00:00";
            ss.ModifyUser = int.Parse(Session["UserID"].ToString());
            ss.ModifyDate = DateTime.Now.ToString();
            ss.UpdateData(ss.pk_Item);
        }

        // 添加数据
        else if (ViewState["pk_Project"] != null)
        {
            // Insert mode needs a project ID from the query string. A new stage starts with type
            // and status 0, empty image and file paths, and its actual start and end set to now.
            // If neither ID is in ViewState, nothing is saved, but the redirect below still runs.
            ss.fk_Project = int.Parse(ViewState["pk_Project"].ToString());
            ss.fk_User = int.Parse(Session["UserID"].ToString());
            // Session["DepartmentID"] must be set as well as Session["UserID"], or ToString
            // throws.
            ss.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            ss.TypeID = 0;
            ss.StatusID = 0;
            ss.Title = txtTitle.Text.Trim();
            ss.Description = txtDescription.Text.Trim();
            ss.Complete = int.Parse(ddlComplete.SelectedValue);
            ss.Visual = txtVisual.Text.Trim();
            ss.ImagePath = string.Empty;
            ss.FilePath = string.Empty;
            ss.UserList = txtReceiverID.Text.Trim();
            ss.StartDate = txtStartDate.Text.Trim() + " 00:00:00";
            ss.EndDate = txtEndDate.Text.Trim() + " 00:00:00";
            ss.StartDateTrue = DateTime.Now.ToString();
            ss.EndDateTrue = DateTime.Now.ToString();
            ss.CreateUser = int.Parse(Session["UserID"].ToString());
            ss.CreateDate = DateTime.Now.ToString();
            ss.ModifyUser = 0;
            ss.ModifyDate = DateTime.Now.ToString();
            ss.InsertData();
        }
        // Reached after either branch, or after neither, and returns to the list with the same
        // active value.
        Response.Redirect("Item.aspx?active=" + Request.QueryString["active"]);
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("Item.aspx?active=" + Request.QueryString["active"]);
    }
}
