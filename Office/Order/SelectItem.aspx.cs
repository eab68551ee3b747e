/*
 * Lists products for picking and adds a chosen one as a line of an order, taking its quantity out
 * of stock. On the first request that has an encrypted orderId, Page_Load stores the decrypted
 * order key, the default sort and the user's role power in ViewState. GridBind reads these values
 * on every search, page change and sort. RowDataBound turns each row into a thumbnail and an add
 * link that passes the row's values to the client function openPanel. lnbSave_Click reads the
 * resulting text boxes, checks the quantity and stock, lowers the product stock and inserts the
 * item. AddInventory then recomputes the order total and logs an outbound inventory record.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using SolneLia.Api.UI;

/// <summary>
/// 订单-选择商品
/// </summary>
public partial class Order_SelectItem : MyPage
{
    #region 页面初始加载
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without orderId nothing is initialised, and the ViewState values that GridBind and the
        // save handler read are never set.
        if (!IsPostBack && Request.QueryString["orderId"] != null)
        {
            hlBack.NavigateUrl = "Item.aspx?orderId=" + Request.QueryString["orderId"] + "&active=" + Request.QueryString["active"];

            ViewState["pk_Order"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["orderId"]);

            // The default sort is by pk_Product. GridView1_Sorting later changes the key or flips
            // OrderByType.
            ViewState["OrderByKey"] = "pk_Product";
            ViewState["OrderByType"] = true;

            // The role power is fetched once and cached. GridBind limits users below 100 to their
            // own products.
            ViewState["RolePower"] = SolneLia.Office.Sql.GetRolePower(int.Parse(Session["UserID"].ToString()));

            GridBind();
            
            Title = "选择商品";
        }
    }
    #endregion
    #region 绑定GridView1
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }
    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind();
    }
    /// <summary>
    /// Builds a where clause and sort for the paged view View_Product_List and binds the resulting
    /// table.
    /// </summary>
    private void GridBind()
    {
        AdminPager pager = new AdminPager(ListPager);

        pager.PageSize = SolneLia.Office.String.PageSize();
        pager.ConnStr = SolneLia.Office.Connection.ConnString();
        pager.TableName = "View_Product_List";
        pager.strGetFields = "*";

        // Starting with "1=1" lets each optional condition begin with " and ". For example, user 7
        // with power 50 searching "abc" gets "1=1 and fk_User=7 and (CategoryName like '%abc%' or
        // ... or Barcode like '%abc%')".
        string strWhere = "1=1";
        if ((int)ViewState["RolePower"] < 100)
        {
            strWhere += " and fk_User=" + Session["UserID"].ToString();
        }
        if (txtKeyword.Text.Trim() != "")
        {
            // The keyword goes through CheckSql.Filter and is then placed into every like pattern.
            string keyword = SolneLia.Api.Text.CheckSql.Filter(txtKeyword.Text.Trim());
            // These two statements build one parenthesised OR group. The opening bracket is here
            // and the closing bracket ends the next line, so they must change together.
            strWhere += " and (CategoryName like '%" + keyword + "%' or ProductName like '%" + keyword + "%' or Number like '%" + keyword + "%' or Model like '%" + keyword + "%' or CustomerPrice like '%" + keyword + "%'";
            strWhere += " or Qty like '%" + keyword + "%' or FullName like '%" + keyword + "%' or SupplierName like '%" + keyword + "%' or Barcode like '%" + keyword + "%')";
        }

        pager.where = strWhere;
        pager.fldName = ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool)ViewState["OrderByType"];

        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();
    }
    #endregion
    #region 构造GridView1排序表达式和数据绑定事件
    /// <summary>
    /// Clicking the current sort column flips the direction; clicking another column switches the
    /// key but keeps the current direction. For example, starting from pk_Product/true, clicking
    /// pk_Product gives false, and then clicking ProductName gives ProductName/false.
    /// </summary>
    protected void GridView1_Sorting(Object sender, GridViewSortEventArgs e)
    {
        string sortField = e.SortExpression;
        if (ViewState["OrderByKey"].ToString() == sortField)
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
            // A non-empty path becomes an encrypted Files.aspx link, with "&cut=50,50" added for
            // the small image. An empty path shows the default product image.
            if (((Label)e.Row.FindControl("lblThumbnail")).Text != "")
            {
                string imgsrc = "../Files.aspx?image=" + SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblThumbnail")).Text);

                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"" + imgsrc + "\" class=\"fancybox fancybox.image\" data-fancybox-group=\"gallery\" title=\"" + HttpUtility.HtmlAttributeEncode(((Label)e.Row.FindControl("lblProductName")).Text) + "\"><img src=\"" + imgsrc + "&cut=50,50\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
            else
            {
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"#\"><img src=\"../Images/product.png\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }

            ((Label)e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");
            ((Label)e.Row.FindControl("lblStatus")).Text = SolneLia.Office.Sys.StatusID.GetStatusName("Product_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");

            // These values come from the row labels and are passed to openPanel. Each one is
            // JavaScript-string-encoded because it sits inside single quotes. Only the constant
            // qty "1" and the empty remark are inserted unencoded.
            string pk_Product = ((Label)e.Row.FindControl("lblID")).Text;
            string imgsrc_Product = ((Label)e.Row.FindControl("lblImagePath")).Text;
            string productName = ((Label)e.Row.FindControl("lblProductName")).Text;
            string number = ((Label)e.Row.FindControl("lblNumber")).Text;
            string model = ((Label)e.Row.FindControl("lblModel")).Text;
            string price = ((Label)e.Row.FindControl("lblCustomerPrice")).Text;
            string unit = ((Label)e.Row.FindControl("lblUnit")).Text;
            string qty = "1";
            string remark = "";

            ((HyperLink)e.Row.FindControl("gvAdd")).Attributes.Add("onclick", "openPanel('" + HttpUtility.JavaScriptStringEncode(pk_Product) + "','" + HttpUtility.JavaScriptStringEncode(imgsrc_Product) + "','" + HttpUtility.JavaScriptStringEncode(productName) + "','" + HttpUtility.JavaScriptStringEncode(number) + "','" + HttpUtility.JavaScriptStringEncode(model) + "','" + HttpUtility.JavaScriptStringEncode(price) + "','" + HttpUtility.JavaScriptStringEncode(unit) + "','" + qty + "','" + remark + "')");
        }
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Passes the current sort key and direction to AdminGridView, which uses them when each
        // row is created.
        AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
    }
    #endregion
    #region 保存子订单
    /// <summary>
    /// If txtID is empty, no product was picked, so nothing is saved and the page only redirects.
    /// </summary>
    protected void lnbSave_Click(object sender, EventArgs e)
    {
        SolneLia.Office.Order.Item order = new SolneLia.Office.Order.Item();

        if (txtID.Text.Trim() != "")
        {
            order.fk_Order = int.Parse(ViewState["pk_Order"].ToString());
            order.fk_Product = int.Parse(txtID.Text.Trim());
            order.CategoryName = string.Empty;
            order.ProductName = txtProductName.Text.Trim();
            order.Number = txtNumber.Text.Trim();
            order.Model = txtModel.Text.Trim();
            order.ImagePath = txtImagePath.Text.Trim();
            order.Price = SolneLia.Office.String.ToDecimal(txtPrice.Text.Trim());
            order.Qty = SolneLia.Office.String.ToInt(txtQty.Text.Trim());
            // Line amount is price times quantity, e.g. 12.50 × 3 = 37.50.
            order.Amount = order.Price * (decimal)order.Qty;
            order.Currency = 0;
            order.Unit = txtUnit.Text.Trim();
            order.Remark = txtRemark.Text.Trim();
            order.CreateUser = int.Parse(Session["UserID"].ToString());
            order.CreateDate = DateTime.Now.ToString();
            order.ModifyUser = 0;
            order.ModifyDate = DateTime.Now.ToString();

            int inventoryQty = order.Qty;
            // A quantity of zero or less is rejected with an alert, and nothing is written.
            if (inventoryQty <= 0)
            {
                Script.RunScript(this, "alert('请输入有效数字')");
                return;
            }

            SolneLia.Office.Product.List product = new SolneLia.Office.Product.List();
            product.GetData(order.fk_Product);

            //减去产品的库存数量
            int num = product.Qty;
            // Remaining stock check: with stock 5, a quantity of 3 leaves 2 and is accepted, while
            // a quantity of 6 gives -1 and shows the low-stock alert without changes.
            num -= inventoryQty;
            if (num < 0)
            {
                Script.RunScript(this, "alert('库存不足')");
                return;
            }
            else
            {
                // Stock is written before the item is inserted. AddInventory must run after
                // InsertData because it sums the amounts of every Order_Item row, including this
                // new one.
                product.Qty = num;
                product.UpdateData(product.pk_Product);

                order.InsertData();

                AddInventory(1, num, order.fk_Product);
            }
        }

        // Every path except the two alerts ends here, returning to the order's item list.
        Response.Redirect("Item.aspx?orderId=" + Request.QueryString["orderId"] + "&active=" + Request.QueryString["active"]);
    }
    #endregion
    #region 创建出库记录
    /// <summary>
    /// typeId is stored as the inventory type (the caller passes 1), qty is the stock left after
    /// the deduction, and pid is the product.
    /// </summary>
    private void AddInventory(int typeId, int qty, int pid)
    {
        SolneLia.Office.Order.List order = new SolneLia.Office.Order.List();
        order.GetData(int.Parse(ViewState["pk_Order"].ToString()));

        decimal amount = Convert.ToDecimal(0);
        // Recomputes the order amount as the sum of all its item amounts, e.g. 37.50 + 20.00 =
        // 57.50; with no rows it stays 0.
        DataTable dt = SolneLia.Office.Sql.SqlQueryDS("select Amount from Order_Item where fk_Order=" + order.pk_Order.ToString()).Tables[0];
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                amount += decimal.Parse(dt.Rows[i]["Amount"].ToString());
            }
        }
        order.Amount = amount;
        order.UpdateData(order.pk_Order);

        SolneLia.Office.Product.Inventory inventory = new SolneLia.Office.Product.Inventory();
        inventory.fk_Product = pid;
        inventory.fk_User = int.Parse(Session["UserID"].ToString());
        inventory.fk_Department = int.Parse(Session["DepartmentID"].ToString());
        inventory.TypeID = typeId;
        inventory.StatusID = 0;
        inventory.Title = string.Empty;
        inventory.Description = string.Empty; 
        // The movement is stored as the negative of the requested quantity (3 becomes -3), while
        // InventoryQty holds the stock left afterwards.
        inventory.Qty = -SolneLia.Office.String.ToInt(txtQty.Text.Trim());
        inventory.InventoryQty = qty;
        inventory.DoDate = DateTime.Now.ToString();
        inventory.Remark = "订单出库，订单号【" + order.OrderNumber + "】";
        inventory.CreateUser = int.Parse(Session["UserID"].ToString());
        inventory.CreateDate = DateTime.Now.ToString();
        inventory.ModifyUser = 0;
        inventory.ModifyDate = DateTime.Now.ToString();

        inventory.InsertData();
    }
    #endregion
}
