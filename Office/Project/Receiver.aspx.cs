/*
 * Lists users from View_User_List in a sortable, paged GridView with an optional keyword search,
 * and passes the checked users back to the browser. GridBind fetches one page through AdminPager,
 * using the sort column and direction kept in ViewState. RowDataBound turns each row's thumbnail
 * label into avatar markup. The two add handlers gather the checked rows into a name string and an
 * ID string and hand both to client-side functions.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using SolneLia.Api.UI;
using SolneLia.Api.Text;
using SolneLia.Office;

public partial class Project_Receiver : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ViewState["OrderByKey"] = "pk_User";
            ViewState["OrderByType"] = true;
            GridBind();
            this.Title = "参与人员";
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
        AdminPager pager = new AdminPager(ListPager);
        pager.PageSize = SolneLia.Office.String.PageSize();
        pager.ConnStr = Connection.ConnString();
        pager.TableName = "View_User_List";
        pager.strGetFields = "*";
        if (txtKeyword.Text.Trim() != "")
        {
            string keyword = CheckSql.Filter(txtKeyword.Text.Trim());
            // The keyword is matched against user name, full name and department name; with no
            // keyword, pager.where is left unset here.
            pager.where = "(UserName like '%" + keyword + "%' or FullName like '%" + keyword + "%' or DepartmentName like '%" + keyword + "%')";
        }
        pager.fldName = ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool)ViewState["OrderByType"];

        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();
    }

    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string key = e.SortExpression;
        // Clicking the column already sorted flips the direction. Clicking a different column
        // switches to it and keeps the current direction.
        if (ViewState["OrderByKey"].ToString() == key)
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
            // A non-empty thumbnail value is encrypted into a Files.aspx link that opens in the
            // gallery, and the inline image requests the same URL with cut=50,50 appended.
            if (((Label)e.Row.FindControl("lblThumbnail")).Text != "")
            {
                string ImgUrl = "../Files.aspx?image=" + Security.EncryptString(((Label)e.Row.FindControl("lblThumbnail")).Text);
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"" + ImgUrl + "\" class=\"fancybox fancybox.image\" data-fancybox-group=\"gallery\" title=\"" + HttpUtility.HtmlAttributeEncode(((Label)e.Row.FindControl("lblFullName")).Text) + "\"><img src=\"" + ImgUrl + "&cut=50,50\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
            else
            {
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"#\"><img src=\"../Images/user.png\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
        }
    }

    protected void lnbAdd_Click(object sender, EventArgs e)
    {
        if (GridView1.Rows.Count > 0)
        {
            string fullNames = "";
            string ids = "";
            // Checked rows give names joined by "; " and IDs joined by "|". For example, checking
            // users with IDs 4 and 9 yields "4|9" once the trailing separators are cut; with
            // nothing checked, both strings stay empty.
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                if (((CheckBox)GridView1.Rows[i].FindControl("cbSelect")).Checked)
                {
                    fullNames = fullNames + ((Label)GridView1.Rows[i].FindControl("lblFullName")).Text + "; ";
                    ids = ids + ((Label)GridView1.Rows[i].FindControl("lblID")).Text + "|";
                }
            }
            // Any checked row with a non-empty ID makes ids at least two characters long, so the
            // last "; " and "|" are trimmed only when something was collected.
            if (ids.Length > 1)
            {
                fullNames = fullNames.Substring(0, fullNames.Length - 2);
                ids = ids.Substring(0, ids.Length - 1);
            }
            Script.RunScript(this, "setReceiver1('" + HttpUtility.JavaScriptStringEncode(fullNames) + "','" + HttpUtility.JavaScriptStringEncode(ids) + "')");
        }
    }

    protected void lnbAddTo_Click(object sender, EventArgs e)
    {
        if (GridView1.Rows.Count > 0)
        {
            string fullNames = "";
            string ids = "";
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                // Unlike lnbAdd, checked rows whose ID label is empty are skipped here, and the
                // result goes to setReceiver2.
                if (((CheckBox)GridView1.Rows[i].FindControl("cbSelect")).Checked && ((Label)GridView1.Rows[i].FindControl("lblID")).Text != "")
                {
                    fullNames = fullNames + ((Label)GridView1.Rows[i].FindControl("lblFullName")).Text + "; ";
                    ids = ids + ((Label)GridView1.Rows[i].FindControl("lblID")).Text + "|";
                }
            }
            if (ids.Length > 1)
            {
                fullNames = fullNames.Substring(0, fullNames.Length - 2);
                ids = ids.Substring(0, ids.Length - 1);
            }
            Script.RunScript(this, "setReceiver2('" + fullNames + "','" + ids + "')");
        }
    }
}
