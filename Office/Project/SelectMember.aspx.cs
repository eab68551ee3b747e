/*
 * Lets a user choose people from the unlocked user list and add them as members of one project. On
 * first load the encrypted projectId is decrypted into ViewState together with the sort state, and
 * the grid is bound only when projectId is present. Search, paging and sorting rebind from that
 * state. lnbAdd_Click walks the checked rows on the current page, inserts those not yet in the
 * project and returns to Member.aspx.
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

public class Project_SelectMember : SolneLia.Api.UI.MyPage, System.Web.SessionState.IRequiresSessionState
{
    protected Label lblTitle;
    protected HtmlGenericControl AlertDiv;
    protected HyperLink hlBack;
    protected LinkButton lnbAdd;
    protected TextBox txtKeyword;
    protected LinkButton lnbSearch;
    protected GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager ListPager;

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
            // Without projectId nothing is stored in ViewState and the grid stays unbound.
            if (Request.QueryString["projectId"] != null)
            {
                // The back link keeps projectId encrypted and passes active on as received.
                hlBack.NavigateUrl = "Member.aspx?projectId=" + Request.QueryString["projectId"] + "&active=" + Request.QueryString["active"];
                ViewState["pk_Project"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["projectId"]);
                ViewState["OrderByKey"] = "pk_User";
                ViewState["OrderByType"] = true;
                GridBind();
                this.Title = "选择成员";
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

    // 数据绑定
    private void GridBind()
    {
        AdminPager ap = new AdminPager(ListPager);
        ap.PageSize = SolneLia.Office.String.PageSize();
        ap.ConnStr = Connection.ConnString();
        ap.TableName = "View_User_List";
        ap.strGetFields = "*";
        // Only users with IsLock=0 are listed. A filtered keyword is matched against phone, full
        // name or department name.
        string podSql = "IsLock=0";
        if (txtKeyword.Text.Trim() != "")
        {
            string StrCase = CheckSql.Filter(txtKeyword.Text.Trim());
            podSql += " and (Phone1 like '%" + StrCase + "%' or FullName like '%" + StrCase + "%' or DepartmentName like '%" + StrCase + "%')";
        }
        ap.where = podSql;
        ap.fldName = ViewState["OrderByKey"].ToString();
        ap.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = ap.GetTable();
        GridView1.DataBind();
    }
    // 排序
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string str = e.SortExpression;
        // Clicking the column already sorted on flips the direction; another column changes the
        // key but keeps the direction.
        if (ViewState["OrderByKey"].ToString() == str)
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
        // Only data rows are rewritten. The thumbnail label becomes image markup, and the sex
        // label becomes display text: "0" gives one label, and any other value, even empty, gives
        // the other.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // 用户头像
            if (((Label)e.Row.FindControl("lblThumbnail")).Text != "")
            {
                // A stored thumbnail path is encrypted and served through Files.aspx, with
                // cut=50,50 added for the small image and the HTML-encoded full name as the link
                // title. Users without one get the default user.png.
                string filename = SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblThumbnail")).Text);
                string filelink = "../Files.aspx?image=" + filename;
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"" + filelink + "\" class=\"fancybox fancybox.image\" data-fancybox-group=\"gallery\" title=\"" + HttpUtility.HtmlEncode(((Label)e.Row.FindControl("lblFullName")).Text) + "\"><img src=\"" + filelink + "&cut=50,50\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
            else
            {
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"#\"><img src=\"../Images/user.png\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
            // 性别
            if (((Label)e.Row.FindControl("lblSex")).Text == "0")
            {
                ((Label)e.Row.FindControl("lblSex")).Text = "男";
            }
            else
            {
                ((Label)e.Row.FindControl("lblSex")).Text = "女";
            }
        }
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Only sort marks are set here; rows get no SetDataRow call.
        SolneLia.Api.UI.AdminGridView.SetSortingRowCreated(e as GridViewRowEventArgs, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], (GridView)GridView1);
    }
    protected void lnbAdd_Click(object sender, EventArgs e)
    {
        // count also counts checked users who are already members, so selecting only existing
        // members still redirects without an alert.
        int count = 0;
        if (GridView1.Rows.Count > 0)
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                if (((CheckBox)GridView1.Rows[i].FindControl("cbSelect")).Checked == true)
                {
                    // Skips users already in Project_Member for this project (matched on fk_User,
                    // with fk_Project as the extra condition), so one user is never added twice to
                    // the same project.
                    if (!Sql.IsExist("Project_Member", "fk_User", ((Label)GridView1.Rows[i].FindControl("lblID")).Text, "fk_Project=" + int.Parse(ViewState["pk_Project"].ToString())))
                    {
                        SolneLia.Office.Project.Member member = new Member();
                        member.fk_Project = int.Parse(ViewState["pk_Project"].ToString());
                        member.fk_User = int.Parse(((Label)GridView1.Rows[i].FindControl("lblID")).Text);
                        // The department comes from the row's lblDepartmentID label; new members
                        // are never leaders.
                        member.fk_Department = int.Parse(((Label)GridView1.Rows[i].FindControl("lblDepartmentID")).Text);
                        member.IsLeader = false;
                        member.CreateUser = int.Parse(Session["UserID"].ToString());
                        member.CreateDate = DateTime.Now.ToString();
                        member.ModifyUser = 0;
                        member.ModifyDate = DateTime.Now.ToString();
                        member.InsertData();
                    }
                    count++;
                }
            }
        }

        // No checked row shows an alert and keeps the page; otherwise the user returns to the
        // member list with the same projectId and active.
        if (count == 0)
        {
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请选择成员");
        }
        else
        {
            Response.Redirect("Member.aspx?projectId=" + Request.QueryString["projectId"] + "&active=" + Request.QueryString["active"]);
        }
    }
}
