/*
 * Shows the logged-in member's cart in a grid, keeps a running count and total of the ticked rows,
 * and lets the member change quantities, delete rows and move on to ordering. Page_Init checks the
 * login first. GridBind loads the rows keyed by Session["Member_UserID"] and always ends in
 * Counter. Counter reads the checkboxes, quantity boxes and price labels out of the rendered grid,
 * so it has to run after binding and after any tick or quantity change. The ticked cart IDs are
 * kept as a comma list in Session["Cart_IDList"], and lnbOrder_Click needs that value before it
 * redirects.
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

public partial class Default_Cart : WebUI.Page
{
    /// <summary>
    /// Set in Page_Init from the base page's GetMainClass, and public so the page markup can read
    /// it.
    /// </summary>
    public string MainCss;

    protected void Page_Init(Object sender, EventArgs e)
    {
        MainCss = GetMainClass();

        // Runs before Page_Load and GridBind, which both read Session["Member_UserID"] with no
        // null check.
        SolneLia.Office.Member.List.ChkLogin();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Title = lblTitle.Text = "购物车";
        
        // The grid is bound only on the first request. On postbacks the rows come back from view
        // state, so ticks and typed quantities are still there for the event handlers.
        if (!IsPostBack)
        {
            GridBind();
        }
    }

    #region 变量、方法
    private void LoadProduct()
    {
        GridBind();
    }

    private void GridBind()
    {
        GridView1.ShowHeader = false;
        // Lists only this member's rows with StatusID 0 and TypeID 0, newest first. The member ID
        // is joined into the SQL text from the session.
        GridView1.DataSource = SolneLia.Office.Sql.SqlQueryDS("select * from View_Member_Cart where fk_Member=" + Session["Member_UserID"].ToString() + " and StatusID=0 and TypeID=0 order by CreateDate desc").Tables[0];
        GridView1.DataBind();
        // Counter runs after every bind so that the total, the submit button and
        // Session["Cart_IDList"] match the rows now shown.
        Counter();

        if (GridView1.Rows.Count == 0)
        {
            panEmpty.Visible = true;
            panOrder.Visible = false;
        }
        else
        {
            panEmpty.Visible = false;
            panOrder.Visible = true;
        }
    }
    #endregion

    #region 统计
    /// <summary>
    /// Totals come from the row controls rather than the data source, so they reflect current ticks
    /// and typed quantities. Example: ticked rows with price 12.5, qty 2, ID 7 and price 3, qty 1,
    /// ID 9 give j=2, q=3, p=28 and l "7,9" once the trailing comma is cut. The price used is the
    /// one-decimal text that RowDataBound wrote.
    /// </summary>
    private void Counter()
    {
        int j = 0;               //选中数量
        int q = 0;               //总数量
        decimal p = 0;           //总金额
        string l = "";           //选中列表

        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("cbSelect");
            if (cb.Checked)
            {
                j += 1;
                q += int.Parse(((TextBox)GridView1.Rows[i].FindControl("txtQty")).Text.Trim());
                p += decimal.Parse(((Label)GridView1.Rows[i].FindControl("lblPrice")).Text) * int.Parse(((TextBox)GridView1.Rows[i].FindControl("txtQty")).Text.Trim());
                l += ((Label)GridView1.Rows[i].FindControl("lblID")).Text + ",";
            }
        }

        //全选
        if (j == GridView1.Rows.Count)
        {
            // With no rows, j and the row count are both 0, so the select-all box ends up ticked.
            cbSelectAll.Checked = true;
        }
        else
        {
            cbSelectAll.Checked = false;
        }

        //结算
        if (q == 0 || p == 0)
        {
            // Checkout is disabled when nothing is ticked or the ticked total is zero, so a ticked
            // zero-price item on its own cannot be submitted.
            btnSubmit.Enabled = false;
            btnSubmit.Attributes.Add("style", "width:100px; line-height:40px; background:#ccc; border-radius:50px; border:0px; font-size:10pt; margin:0px;");
            btnSubmit.Text = "结算";
        }
        else
        {
            btnSubmit.Enabled = true;
            btnSubmit.Attributes.Add("style", "width:100px; line-height:40px; background-image: linear-gradient(to right, #6BB7FF , #42A4FF); border-radius:50px; border:0px; font-size:10pt; margin:0px;");
            // The label shows the total quantity q, not the number of ticked rows j.
            btnSubmit.Text = "结算（" + q + "）";
        }

        //已选择列表
        if (l.Length > 1)
        {
            // Each ticked row adds its ID plus a comma, so the length check passes whenever a row
            // with a non-empty ID is ticked.
            l = l.Substring(0, l.Length - 1);
            // Only written when something is selected; the list is removed when nothing is selected.
            Session["Cart_IDList"] = l;
        }
        else
        {
            Session.Remove("Cart_IDList");
        }

        //小计
        lblTotal.Text = p.ToString("N1");
    }
    #endregion

    #region GridView事件
    /// <summary>
    /// Turns the bound label texts into HTML. Each label's original text is read on the right-hand
    /// side before it is overwritten. The image path is base64-encoded from its UTF-8 bytes,
    /// URL-encoded and requested at 60x60. Both links carry lblfkID passed through EncryptString.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblImage = (Label)e.Row.FindControl("lblImage");
            lblImage.Text = "<a href='ProductDetail.aspx?id=" + SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblfkID")).Text) + "'><img src='../Files.aspx?image=" + Server.UrlEncode(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(((Label)e.Row.FindControl("lblImage")).Text))) + "&w=60&h=60' alt='' /></a>";

            Label lblProductName = (Label)e.Row.FindControl("lblProductName");
            lblProductName.Text = "<a href='ProductDetail.aspx?id=" + SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblfkID")).Text) + "' style=\"color:#333;\">" + ((Label)e.Row.FindControl("lblProductName")).Text + "</a>";
            
            ((Label)e.Row.FindControl("lblPrice")).Text = decimal.Parse(((Label)e.Row.FindControl("lblPrice")).Text).ToString("N1");
        }
    }

    /// <summary>
    /// Runs on every request, postbacks included, so the three link buttons always carry their row
    /// index for GridView1_RowCommand to look the row up.
    /// </summary>
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ((LinkButton)(e.Row.FindControl("lnbAdd"))).CommandArgument = e.Row.RowIndex.ToString();
            ((LinkButton)(e.Row.FindControl("lnbReduce"))).CommandArgument = e.Row.RowIndex.ToString();
            ((LinkButton)(e.Row.FindControl("lnbDelete"))).CommandArgument = e.Row.RowIndex.ToString();
        }
    }

    /// <summary>
    /// Works on the quantity currently in the row's text box, saves through the cart object, then
    /// rebinds from the database.
    /// </summary>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        int rowindex = Convert.ToInt32(e.CommandArgument);
        int qty = int.Parse(((TextBox)GridView1.Rows[rowindex].FindControl("txtQty")).Text.Trim());
        SolneLia.Office.Member.Cart cart = new SolneLia.Office.Member.Cart();

        //增加
        if (e.CommandName == "_add" && qty < GetQty(((Label)GridView1.Rows[rowindex].FindControl("lblfkID")).Text))
        {
            // Because && short-circuits, GetQty is only queried for _add. Once the quantity
            // reaches stock (for example stock 5, qty 5), the row is left unchanged.
            qty += 1;
            
            ((TextBox)GridView1.Rows[rowindex].FindControl("txtQty")).Text = qty.ToString();

            // Loads the stored cart record by lblID, changes only Qty, and writes it back under
            // its own key pk_Cart.
            cart.GetData(int.Parse(((Label)GridView1.Rows[rowindex].FindControl("lblID")).Text));
            cart.Qty = qty;
            cart.UpdateData(cart.pk_Cart);
        }

        //减少
        if (e.CommandName == "_reduce")
        {
            qty = qty - 1;
            // Reducing from 1 gives 0, which deletes the cart row instead of saving a zero
            // quantity.
            if (qty > 0)
            {
                ((TextBox)GridView1.Rows[rowindex].FindControl("txtQty")).Text = qty.ToString();

                cart.GetData(int.Parse(((Label)GridView1.Rows[rowindex].FindControl("lblID")).Text));
                cart.Qty = qty;
                cart.UpdateData(cart.pk_Cart);
            }
            else
            {
                cart.DeleteData(int.Parse(((Label)GridView1.Rows[rowindex].FindControl("lblID")).Text));
            }
        }
        
        if (e.CommandName == "_delete")
        {
            cart.DeleteData(int.Parse(((Label)GridView1.Rows[rowindex].FindControl("lblID")).Text));
        }

        // Reloading from the database drops deleted rows, and Counter then recomputes.
        GridBind();
    }

    //根据商品ID获取库存数量
    private int GetQty(string pid)
    {
        // Returns the stock Qty of the product loaded by ID. pid goes through int.Parse, so it has
        // to hold a number.
        int qty = 0;
        SolneLia.Office.Product.List pro = new SolneLia.Office.Product.List();
        pro.GetData(int.Parse(pid));
        qty = pro.Qty;
        return qty;
    }
    #endregion

    #region 触发事件
    protected void cbSelect_CheckedChanged(object sender, EventArgs e)
    {
        // The new tick state is already in the posted control, so a recount is all that is needed.
        Counter();
    }

    protected void cbSelectAll_CheckedChanged(object sender, EventArgs e)
    {
        //全选
        if (cbSelectAll.Checked)
        {
            // Copies the header box's state onto every row before recounting.
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("cbSelect");
                cb.Checked = true;
            }
        }
        else
        {
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                CheckBox cb = (CheckBox)GridView1.Rows[i].FindControl("cbSelect");
                cb.Checked = false;
            }
        }

        Counter();
    }

    protected void txtQty_TextChanged(object sender, EventArgs e)
    {
        TextBox txt = sender as TextBox;
        // A single handler serves every row's box, so the row is found through the text box's
        // NamingContainer.
        GridViewRow gvrow = txt.NamingContainer as GridViewRow;
        int rowindex = gvrow.RowIndex;

        int qty = SolneLia.Office.String.ToInt(((TextBox)GridView1.Rows[rowindex].FindControl("txtQty")).Text.Trim());
        // A typed quantity above stock, zero, negative or non-numeric is not saved and the box
        // is reset to the stored quantity.
        SolneLia.Office.Member.Cart cart = new SolneLia.Office.Member.Cart();
        // The stored record is loaded before the check so that the else branch can put its
        // quantity back into the box.
        cart.GetData(int.Parse(((Label)GridView1.Rows[rowindex].FindControl("lblID")).Text));
        if (qty > 0 && qty <= GetQty(((Label)GridView1.Rows[rowindex].FindControl("lblfkID")).Text))
        {
            cart.Qty = qty;
            cart.UpdateData(cart.pk_Cart);
        }
        else
        {
            ((TextBox)GridView1.Rows[rowindex].FindControl("txtQty")).Text = cart.Qty.ToString();
        }

        // Recounts so the totals use the saved or restored quantity.
        Counter();
    }
    #endregion

    #region 动作
    //立即下单
    protected void lnbOrder_Click(object sender, EventArgs e)
    {
        // Counter removes Cart_IDList when nothing is ticked, so the click does nothing then. The
        // selection travels only in the session, not in the URL.
        if (Session["Cart_IDList"] != null)
        {
            Response.Redirect("Order.aspx");
        }
    }

    //继续挑选
    protected void lnbBuy_Click(object sender, EventArgs e)
    {
        Response.Redirect("Product.aspx");
    }
    #endregion
}
