/*
 * Lets the user pick receivers from View_User_List in a paged, sortable grid with a user name
 * filter, then hands the choice back to the page that opened it. lnbAdd replaces the parent's
 * receiver name and id fields with the checked rows, while lnbAddTo appends to them. Names are
 * joined with '; ' and ids with '|', which is the format Edit.aspx splits when it sends notices.
 * The injected script then closes the parent's fancybox dialog.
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
using SolneLia.Api.UI;
using SolneLia.Api.Text;

public partial class Process_Receiver : SolneLia.Api.UI.MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Sort state is set before the first GridBind, which casts it directly.
            ViewState["OrderByKey"] = "pk_User";
            ViewState["OrderByType"] = true;
            GridBind();

            Title = "接收人";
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
        AdminPager adminPager = new AdminPager(ListPager);
        adminPager.PageSize = SolneLia.Office.String.PageSize();
        adminPager.ConnStr = Connection.ConnString();
        //显示表名
        adminPager.TableName = "View_User_List";
        adminPager.strGetFields = "*";
        // With no keyword the where property is never assigned, so no filter condition is set.
        if (txtKeyword.Text.Trim() != "")
        {
            string Keyword = CheckSql.Filter(txtKeyword.Text.Trim());
            // The keyword is filtered through CheckSql.Filter and matched anywhere in UserName, so
            // ann matches joanna.
            adminPager.where =  "UserName like '%" + Keyword + "%'";
        }
        //排序
        adminPager.fldName = ViewState["OrderByKey"].ToString();
        adminPager.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = adminPager.GetTable();
        GridView1.DataBind();
    }

    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string field = e.SortExpression;
        if (ViewState["OrderByKey"].ToString() == field)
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
            // A user with a thumbnail gets a linked round image served through Files.aspx with the
            // encrypted path, the full name as the HTML-encoded title and cut=50,50 on the small
            // picture; other users get the default user image.
            if (((Label)e.Row.FindControl("lblThumbnail")).Text != "")
            {
                string fileAddr = "../Files.aspx?image=" + Security.EncryptString(((Label)e.Row.FindControl("lblThumbnail")).Text);
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"" + fileAddr + "\" class=\"fancybox fancybox.image\" data-fancybox-group=\"gallery\" title=\"" + HttpUtility.HtmlAttributeEncode(((Label)e.Row.FindControl("lblFullName")).Text) + "\"><img src=\"" + fileAddr + "&cut=50,50\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
            else
            {
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"#\"><img src=\"../Images/user.png\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }

        }
    }

    protected void lnbAdd_Click(object sender, EventArgs e)
    {
        // GridView1.Rows holds only the current page, so only the boxes checked on that page are
        // collected.
        if (GridView1.Rows.Count > 0)
        {
            string UserTures = "";
            string UserIDS = "";
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                //获得选中人的值，拼接字符串
                if (((CheckBox)GridView1.Rows[i].FindControl("cbSelect")).Checked)
                {
                    // Each checked row adds 'name; ' to UserTures and 'id|' to UserIDS.
                    UserTures = UserTures + ((Label)GridView1.Rows[i].FindControl("lblFullName")).Text + "; ";
                    UserIDS = UserIDS + ((Label)GridView1.Rows[i].FindControl("lblID")).Text + "|";
                }
            }
            //截取结尾的空格，和|
            if (UserIDS.Length > 1)
            {
                // The trailing '; ' and '|' are trimmed, so 'Ann; Bo; ' and '3|7|' become 'Ann;
                // Bo' and '3|7'; with nothing checked both stay empty and the parent fields are
                // cleared.
                UserTures = UserTures.Substring(0, UserTures.Length - 2);
                UserIDS = UserIDS.Substring(0, UserIDS.Length - 1);
            }
            // Names are JavaScript-encoded for the single-quoted literal; the element ids must
            // match the client ids of txtReceiver and txtReceiverID on the parent page.
            Script.RunScript(this, "window.parent.document.getElementById('ctl00_cphMain_txtReceiver').value='" + HttpUtility.JavaScriptStringEncode(UserTures) + "';" + "window.parent.document.getElementById('ctl00_cphMain_txtReceiverID').value='" + UserIDS + "';" + "window.parent.$.fancybox.close();");
        }
    }

    protected void lnbAddTo_Click(object sender, EventArgs e)
    {
        if (GridView1.Rows.Count > 0)
        {
            string UserTures = "";
            string UserIDS = "";
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                //获得选中人的值，拼接字符串
                if (((CheckBox)GridView1.Rows[i].FindControl("cbSelect")).Checked)
                {
                    // Unlike lnbAdd, this skips checked rows whose lblID is empty.
                    if (((Label)GridView1.Rows[i].FindControl("lblID")).Text != "")
                    {
                        UserTures = UserTures + ((Label)GridView1.Rows[i].FindControl("lblFullName")).Text + "; ";
                        UserIDS = UserIDS + ((Label)GridView1.Rows[i].FindControl("lblID")).Text + "|";
                    }
                }
            }
            //截取结尾的空格，和|
            if (UserIDS.Length > 1)
            {
                UserTures = UserTures.Substring(0, UserTures.Length - 2);
                UserIDS = UserIDS.Substring(0, UserIDS.Length - 1);
            }
            // The new values are appended after a '; ' and a '|' separator; if the parent id field
            // was empty it starts with '|', and Edit.aspx drops that empty piece when it splits
            // with RemoveEmptyEntries.
            Script.RunScript(this, "window.parent.document.getElementById('ctl00_cphMain_txtReceiver').value=window.parent.document.getElementById('ctl00_cphMain_txtReceiver').value+'; " + HttpUtility.JavaScriptStringEncode(UserTures) + "';" + "window.parent.document.getElementById('ctl00_cphMain_txtReceiverID').value=window.parent.document.getElementById('ctl00_cphMain_txtReceiverID').value+'|" + UserIDS + "';" + "window.parent.$.fancybox.close();");
        }
    }
}
