/*
 * Lists the items of one order in a paged, sortable, searchable grid, with row deletion and links
 * to add, select and edit pages. The first GET decrypts the orderId query value into ViewState and
 * seeds the sort key and direction there. Every later GridBind call, from search, paging, sorting
 * or a row command, reads those entries back to rebuild the AdminPager query.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using SolneLia;
using SolneLia.Api.UI;
using SolneLia.Api.File;
using SolneLia.Api.Text;
using SolneLia.Office;

public partial class Order_Item : SolneLia.Api.UI.MyPage
{

    #region 加载

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["orderId"] != null)
            {
                // The links keep orderId still encrypted, exactly as received; only the ViewState
                // copy below is decrypted, and that copy is the one the grid query uses.
                hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
                hlAdd.NavigateUrl = "ItemEdit.aspx?orderId=" + Request.QueryString["orderId"] + "&active=" + Request.QueryString["active"];
                hlSelectItem.NavigateUrl = "SelectItem.aspx?orderId=" + Request.QueryString["orderId"] + "&active=" + Request.QueryString["active"];

                this.ViewState["pk_Order"] = Security.DecryptString(Request.QueryString["orderId"]);

                // GridBind, GridView1_Sorting and GridView1_RowCreated all read these two entries,
                // so they must be set before the first bind.
                this.ViewState["OrderByKey"] = "pk_Item";
                this.ViewState["OrderByType"] = true;
                this.ViewState["RolePower"] = Sql.GetRolePower(int.Parse(Session["UserID"].ToString()));

                SolneLia.Office.Order.List list = new SolneLia.Office.Order.List();
                list.GetData(int.Parse(this.ViewState["pk_Order"].ToString()));

                GridBind();

                this.Title = lblTitle.Text = "订单商品：" + list.Title;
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

    #endregion

    #region GirdView

    private void GridBind()
    {
        SolneLia.Api.UI.AdminPager ap = new SolneLia.Api.UI.AdminPager(ListPager);

        ap.PageSize = SolneLia.Office.String.PageSize();
        ap.ConnStr = Connection.ConnString();
        ap.TableName = "Order_Item";
        ap.strGetFields = "*";

        // Rows are limited to the current order, and the filtered keyword is matched as a
        // substring in four columns. Example: keyword ab gives fk_Order=N and (ProductName like
        // '%ab%' or ... or Remark like '%ab%').
        string sWhere = "fk_Order=" + this.ViewState["pk_Order"].ToString();
        if (txtKeyword.Text.Trim() != "")
        {
            string key = CheckSql.Filter(txtKeyword.Text.Trim());

            sWhere += " and (ProductName like '%" + key + "%' or Number like '%" + key + "%' or Model like '%" + key + "%' or Remark like '%" + key + "%')";
        }
        ap.where = sWhere;


        ap.fldName = this.ViewState["OrderByKey"].ToString();
        ap.OrderType = (bool)this.ViewState["OrderByType"];

        GridView1.DataSource = ap.GetTable();
        GridView1.DataBind();
    }

    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Clicking the current sort column flips the direction, while clicking another column
        // changes only the key. Example: sorted by pk_Item with true, one click on ProductName
        // keeps true and a second click sets false.
        string SelTypeName = e.SortExpression;
        if (this.ViewState["OrderByKey"].ToString() == SelTypeName)
        {
            if ((bool)this.ViewState["OrderByType"])
            {
                this.ViewState["OrderByType"] = false;
            }
            else
            {
                this.ViewState["OrderByType"] = true;
            }
        }
        else
        {
            this.ViewState["OrderByKey"] = e.SortExpression;
        }

        GridBind();
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // lblThumbnail arrives holding the stored image path and is replaced by HTML. The
            // encrypted path goes into a Files.aspx link to the full image, with a 50 by 50 cut as
            // the visible icon; an empty path gets the placeholder instead.
            if (((Label)e.Row.FindControl("lblThumbnail")).Text != "")
            {
                string url = "../Files.aspx?image=" + Security.EncryptString(((Label)e.Row.FindControl("lblThumbnail")).Text);
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"" + url + "\" class=\"fancybox fancybox.image\" data-fancybox-group=\"gallery\" title=\"" + HttpUtility.HtmlAttributeEncode(((Label)e.Row.FindControl("lblProductName")).Text) + "\"><img src=\"" + url + "&cut=50,50\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
            else
            {
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"#\"><img src=\"../Images/product.png\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }


            Label lbl = (Label)e.Row.FindControl("lblCreateDate");
            // The bound text is reparsed and shown down to minutes, which drops the seconds.
            DateTime time = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text);
            lbl.Text = time.ToString("yyyy-MM-dd HH:mm");


            // The edit link carries the row id encrypted, plus the original query values so that
            // ItemEdit can return here.
            string id = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "ItemEdit.aspx?id=" + id + "&orderId=" + Request.QueryString["orderId"] + "&active=" + Request.QueryString["active"];
        }
    }

    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        SolneLia.Api.UI.AdminGridView.SetSortingRowCreated(e, this.ViewState["OrderByKey"].ToString(), (bool)this.ViewState["OrderByType"], GridView1);

        string[] ControlName = { "gvDelete" };

        SolneLia.Api.UI.AdminGridView.SetDataRow(e, ControlName);
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Order.Item item = new SolneLia.Office.Order.Item();

        if (e.CommandName == "_delete")
        {
            // CommandArgument is the row index within the current page, so the id is read from
            // that row of GridView1.Rows. The grid is rebound afterwards for any command name.
            int vIndex = Convert.ToInt32(e.CommandArgument);

            item.DeleteData(int.Parse(((Label)GridView1.Rows[vIndex].FindControl("lblID")).Text));
        }

        GridBind();
    }

    #endregion

}
