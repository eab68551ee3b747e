/*
 * Shows the members of one project, given by an encrypted projectId, in a paged, sortable grid
 * with a keyword search over name, department and phone. The sorting state, the project key and
 * the user's role power are stored in ViewState on the first request and reused by every postback
 * through GridBind. Each bound row is rewritten for display (avatar link, formatted date, gender
 * text) and gets edit and delete controls only when MayEdit allows them. The leader flag is saved
 * through lnbSaveInfo_Click, which checks the submitted ID against the rows currently in the grid
 * before it updates anything.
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
using Wuqi.Webdiyer;
using SolneLia.Office;

public partial class Project_Member : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Every ViewState value is set only inside this branch, so GridBind and the postback
            // handlers depend on the page having been opened with a projectId.
            if (Request.QueryString["projectId"] != null)
            {
                hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
                // The add link passes the still-encrypted projectId on unchanged; only the
                // ViewState copy is decrypted.
                hlAdd.NavigateUrl = "SelectMember.aspx?projectId=" + Request.QueryString["projectId"]+"&active=" + Request.QueryString["active"];

                ViewState["pk_Project"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["projectId"]);

                // The initial sort key is a two-column expression that carries its own direction
                // for IsLeader; it is handed to the pager as a single field name.
                ViewState["OrderByKey"] = "IsLeader desc,pk_Member";
                ViewState["OrderByType"] = true;
                ViewState["RolePower"] = Sql.GetRolePower(int.Parse(Session["UserID"].ToString()));

                SolneLia.Office.Project.List project = new SolneLia.Office.Project.List();
                project.GetData(int.Parse(ViewState["pk_Project"].ToString()));

                GridBind();
                Title = lblTitle.Text = "项目成员："+project.Title;
            }
        }
    }

    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }

    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind();
    }

    private void GridBind()
    {
        SolneLia.Api.UI.AdminPager adminPager = new SolneLia.Api.UI.AdminPager(ListPager);
        adminPager.PageSize = SolneLia.Office.String.PageSize();
        adminPager.ConnStr = Connection.ConnString();
        adminPager.TableName = "View_Project_Member";
        adminPager.strGetFields = "*";
        // Every query is scoped to the project key from ViewState, so the keyword search only
        // narrows the list within this project.
        string strWhere = "fk_Project=" + ViewState["pk_Project"].ToString();

        // The filter runs even when the box is empty; its result is used only when the trimmed
        // text is not empty.
        string keyword = SolneLia.Api.Text.CheckSql.Filter(txtKeyword.Text.Trim());
        if (txtKeyword.Text.Trim() != string.Empty)
        {
            strWhere += " and (FullName like '%" + keyword + "%' or DepartmentName like '%" + keyword + "%' or Phone1 like '%" + keyword + "%')";
        }

        adminPager.where = strWhere;
        adminPager.fldName = ViewState["OrderByKey"].ToString();
        adminPager.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = adminPager.GetTable();
        GridView1.DataBind();
    }

    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string sortExpression = e.SortExpression;
        // The same rule applies as on the follow-up list: clicking the same column flips the
        // direction, and a new column keeps the current one.
        if (ViewState["OrderByKey"].ToString() == sortExpression)
        {
            if ((bool)ViewState["OrderByType"])
            {
                ViewState["OrderByType"] = false;
            }
            else
            {
                ViewState["OrderByType"] = true;
            }
        }
        else
        {
            ViewState["OrderByKey"] = e.SortExpression;
        }
        GridBind();
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // A stored thumbnail path is encrypted into a Files.aspx link that serves both the
            // full image and the small avatar. The member's name is attribute-encoded because it
            // goes into a title attribute. An empty path falls back to the default user image.
            if (((Label)e.Row.FindControl("lblThumbnail")).Text != "")
            {
                string imgPath = "../Files.aspx?image="+SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblThumbnail")).Text);
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"" + imgPath + "\" class=\"fancybox fancybox.image\" data-fancybox-group=\"gallery\" title=\"" + HttpUtility.HtmlAttributeEncode(((Label)e.Row.FindControl("lblFullName")).Text) + "\"><img src=\"" + imgPath + "&cut=50,50\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
            else
            {
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"#\"><img src=\"../Images/user.png\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
            ((Label)e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");

            // Only "0" maps to 男 (male); every other value, including an empty one, shows 女
            // (female).
            if (((Label)e.Row.FindControl("lblSex")).Text == "0")
            {
                ((Label)e.Row.FindControl("lblSex")).Text = "男";
            }
            else
            {
                ((Label)e.Row.FindControl("lblSex")).Text = "女";
            }

            // Rows the user may not edit lose both the edit link and the delete button. Editable
            // rows get a client-side editInfo call that receives the raw member ID.
            if (MayEdit(e.Row))
            {
                ((HyperLink)e.Row.FindControl("gvEdit")).ToolTip = ((Label)e.Row.FindControl("lblFullName")).Text;
                ((HyperLink)e.Row.FindControl("gvEdit")).Attributes.Add("onclick", "editInfo('" + ((Label)e.Row.FindControl("lblID")).Text + "')");
                SolneLia.Office.String.ShowDel(e);
            }
            else
            {
                ((HyperLink)e.Row.FindControl("gvEdit")).Visible = false;
                ((LinkButton)e.Row.FindControl("gvDelete")).Visible = false;
            }
        }
    }

    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        SolneLia.Api.UI.AdminGridView.SetSortingRowCreated(e, ViewState["OrderByKey"].ToString(), (bool)ViewState["OrderByType"], GridView1);
        string[] deleteStrs ={ "gvDelete" };
        SolneLia.Api.UI.AdminGridView.SetDataRow(e, deleteStrs);
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Project.Member info = new SolneLia.Office.Project.Member();
        int index = 0;
        if (e.CommandName == "_delete")
        {                     
            index = Convert.ToInt32(e.CommandArgument);
            // Deleting reads the ID from the row at the command's index on the current page.
            info.DeleteData(int.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));
        }
        GridBind();
    }

    // the member's own row, or any row for full role power
    private bool MayEdit(GridViewRow row)
    {
        // lblUser is compared as text with the session user ID, and role power must equal exactly
        // 100, unlike the below-100 test on the follow-up list.
        return ((Label)row.FindControl("lblUser")).Text == Session["UserID"].ToString() || (int)ViewState["RolePower"] == 100;
    }

    protected void lnbSaveInfo_Click(object sender, EventArgs e)
    {
        SolneLia.Office.Project.Member info = new SolneLia.Office.Project.Member();
        bool allowed = false;
        foreach (GridViewRow row in GridView1.Rows)
        {
            // Only rows bound on the current page are checked. An ID that is not shown right now,
            // or one that MayEdit rejects, leaves allowed false and nothing is saved.
            if (((Label)row.FindControl("lblID")).Text == txtInfoID.Text.Trim() && MayEdit(row))
            {
                allowed = true;
            }
        }
        if (txtInfoID.Text.Trim() != "" && allowed)
        {
            // GetData reloads the whole record; only the leader flag and the modifier fields are
            // changed before it is written back.
            info.GetData(int.Parse(txtInfoID.Text.Trim()));
            info.IsLeader = cbLeader.Checked;
            info.ModifyUser = int.Parse(Session["UserID"].ToString());
            info.ModifyDate = DateTime.Now.ToString();
            info.UpdateData(info.pk_Member);
        }
        GridBind();
    }
}
