/*
 * Runs a point-of-sale checkout page: the signed-in user's open cart (Cart_List rows with
 * fk_Customer, TypeID and StatusID all 0 and CreateUser equal to Session["UserID"]) is shown in
 * GridView1, and a paged product catalogue is shown in GridView2. Adding a product inserts a cart
 * row, quantity edits update it, and BindTotal recomputes line amounts, totals and points from the
 * text in the grid's boxes. The pending button parks the cart by moving its rows onto a new
 * pending record. Checkout opens a payment dialog, then btnOrder_Click writes the order and its
 * items, charges balance or points for pay types 1 and 2, lowers stock with an inventory log,
 * empties the cart and awards points to members. Session "UserID" must hold an integer throughout,
 * and checkout also needs "DepartmentID".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SolneLia.Api.Text;
using SolneLia.Api.UI;
using SolneLia.Office;

public partial class Trade_Product : SolneLia.Api.UI.MyPage
{
    /// <summary>
    /// Hides the inherited Profile member and returns the request's profile cast to DefaultProfile;
    /// the cast throws if the configured profile is of another type.
    /// </summary>
    new protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Hides the inherited ApplicationInstance and returns the current context's application
    /// object.
    /// </summary>
    new protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return (System.Web.HttpApplication)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The script posts back first and only then disables the button and changes its
            // caption, so a second click during the wait is blocked while the first submission
            // still goes through.
            btnPending.Attributes["onclick"] = Page.ClientScript.GetPostBackEventReference(btnPending, null) + ";this.disabled=true;this.value='请稍等...';";
            btnOrder.Attributes["onclick"] = Page.ClientScript.GetPostBackEventReference(btnOrder, null) + ";this.disabled=true;this.value='请稍等...';";

            // GridBind1 also runs BindTotal, so the cart totals are filled on first load;
            // GridBind2 fills the catalogue with no search filter because the search box is still
            // empty.
            GridBind1();
            GridBind2();

            txtSpecialPrice.Text = "0";
            // The order number is the current time from year to second as 14 digits;
            // btnOrder_Click refuses to run if this box has been cleared.
            txtOrderNumber.Text = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            txtOrderDate.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            // Payment types come from Sys_TypeID rows tagged 'Order_Payment', with ID as the
            // value; btnOrder_Click gives values 1 and 2 special handling.
            SolneLia.Office.Sql.DropDownListBind(ddlPayType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Order_Payment'", "ID", "asc");

            this.Title = "商品消费";
        }

    }

    /// <summary>
    /// Sets up a walk-in sale: customer ID 0 makes lnbOrder_Click show the walk-in caption, and
    /// btnOrder_Click looks the member up by txtKeyword, so a keyword that matches no member keeps
    /// fk_Customer at 0.
    /// </summary>
    protected void btnSK_Click(object sender, EventArgs e)
    {
        txtKeyword.Text = "00000";
        lblFullName.Text = "散客";
        lblLevelName.Text = "无";
        lblBalance.Text = "0.00";
        lblPoints.Text = "0";
        txtCustomerID.Text = "0";
    }

    /// <summary>
    /// Reloads the open cart from View_Cart_List in primary-key order and shows a prompt when it is
    /// empty. BindTotal must run after DataBind because it reads the controls in the freshly bound
    /// rows.
    /// </summary>
    private void GridBind1()
    {
        DataTable dt = new DataTable();
        dt = SolneLia.Office.Sql.SqlQueryDS("select * from View_Cart_List where fk_Customer=0 and TypeID=0 and StatusID=0 and CreateUser=" + int.Parse(Session["UserID"].ToString()) + " order by pk_Cart asc").Tables[0];
        GridView1.DataSource = dt;
        GridView1.DataBind();

        if (dt.Rows.Count == 0)
        {
            lblSelectInfo.Text = "<div style=\"text-align:center; padding:10px 0px 30px 0px; font-weight:700; font-size:13pt;\">请从右侧商品列表选取商品</div>";
        }
        else
        {
            lblSelectInfo.Text = "";
        }

        lblCounter.Text = dt.Rows.Count.ToString();
        BindTotal();
    }

    /// <summary>
    /// Works from the text boxes, not the database, so edited prices and quantities count at once.
    /// For example, rows priced 12.50 × 3 and 10.00 × 1 give line amounts 37.50 and 10.00 and a
    /// total of 47.50. A special price of 5 makes the grand total 52.50, and a negative value
    /// lowers it. Points are each row's score times its quantity.
    /// </summary>
    private void BindTotal()
    {
        decimal _Amount = 0;
        decimal _Total = 0;
        int _Points = 0;
        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            // _Amount is recomputed from scratch for each row and holds only that row's line
            // amount.
            _Amount = SolneLia.Office.String.ToDecimal(((TextBox)GridView1.Rows[i].FindControl("txtPrice")).Text.Trim()) * SolneLia.Office.String.ToInt(((TextBox)GridView1.Rows[i].FindControl("txtQty")).Text.Trim());
            _Total = _Total + SolneLia.Office.String.ToDecimal(((TextBox)GridView1.Rows[i].FindControl("txtPrice")).Text.Trim()) * SolneLia.Office.String.ToInt(((TextBox)GridView1.Rows[i].FindControl("txtQty")).Text.Trim());
            _Points = _Points + SolneLia.Office.String.ToInt(((Label)GridView1.Rows[i].FindControl("lblScore")).Text.Trim()) * SolneLia.Office.String.ToInt(((TextBox)GridView1.Rows[i].FindControl("txtQty")).Text.Trim());
            ((Label)GridView1.Rows[i].FindControl("lblAmount")).Text = _Amount.ToString("N2");
        }
        lblTotal.Text = _Total.ToString("N2");
        // The extra charge is added to the goods total only in the grand total; lblTotal keeps the
        // goods-only sum.
        decimal specialPrice = SolneLia.Office.String.ToDecimal(txtSpecialPrice.Text.Trim());
        lblTotalAmount.Text = (_Total + specialPrice).ToString("N2");
        lblTotalPoints.Text = _Points.ToString();
    }

    /// <summary>
    /// A non-empty thumbnail path is encrypted into a Files.aspx query. The small image asks for a
    /// 50×50 cut and links to the full image for the gallery viewer, and the product name is
    /// attribute-encoded into the title. Rows with no path show a stock icon. The price is
    /// rewritten in N2 form, which may include group separators; decimal.Parse in
    /// txtQty_TextChanged accepts those.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (((Label)e.Row.FindControl("lblThumbnail")).Text != "")
            {
                string ImageUrlString = "../Files.aspx?image=" + SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblThumbnail")).Text);
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"" + ImageUrlString + "\" class=\"fancybox fancybox.image\" data-fancybox-group=\"gallery\" title=\"" + HttpUtility.HtmlAttributeEncode(((Label)e.Row.FindControl("lblProductName")).Text) + "\"><img src=\"" + ImageUrlString + "&cut=50,50\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
            else
            {
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"#\"><img src=\"../Images/product.png\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }

            ((TextBox)e.Row.FindControl("txtPrice")).Text = SolneLia.Office.String.ToDecimal(((TextBox)e.Row.FindControl("txtPrice")).Text.Trim()).ToString("N2");
        }
    }

    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {

        // "gvDelete" is the only action name given for cart rows.
        string[] gvActionName = { "gvDelete" };
        SolneLia.Api.UI.AdminGridView.SetDataRow(e, gvActionName);
    }

    /// <summary>
    /// The command argument is the row index in the current grid, and that row's lblID gives the
    /// cart key to delete. The grid is rebound whatever the command was.
    /// </summary>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Cart.List ds = new SolneLia.Office.Cart.List();
        int i = 0;

        if (e.CommandName == "_delete")
        {
            i = Convert.ToInt32(e.CommandArgument);
            ds.DeleteData(int.Parse(((Label)GridView1.Rows[i].FindControl("lblID")).Text));
        }

        GridBind1();
    }

    /// <summary>
    /// Finds the edited row through the text box's naming container. Text that is not an integer,
    /// or a quantity above the row's stock label, raises an alert and returns before anything is
    /// saved or the totals are redrawn. A quantity equal to the stock is accepted.
    /// </summary>
    protected void txtQty_TextChanged(object sender, EventArgs e)
    {
        SolneLia.Office.Cart.List ds = new SolneLia.Office.Cart.List();

        TextBox gvQty = sender as TextBox;
        GridViewRow gvr = gvQty.NamingContainer as GridViewRow;
        int index = gvr.RowIndex;

        int qty;
        if (!int.TryParse(((TextBox)GridView1.Rows[index].FindControl("txtQty")).Text, out qty))
        {
            Util.RunScript(this.Page, UpdatePanel1, "alert('数量无效');");
            return;
        }

        if (qty > int.Parse(((Label)GridView1.Rows[index].FindControl("lblInventory")).Text))
        {
            Util.RunScript(this.Page, UpdatePanel1, "alert('库存不足');");
            return;
        }
        else
        {
            // The cart row is reloaded before saving, and the price box is written back with the
            // quantity, so an edited price is stored as well. Only the totals are redrawn, not the
            // grid.
            ds.GetData(int.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));
            ds.Price = decimal.Parse(((TextBox)GridView1.Rows[index].FindControl("txtPrice")).Text);
            ds.Qty = qty;
            ds.UpdateData(ds.pk_Cart);
        }

        BindTotal();

    }

    /// <summary>
    /// The extra charge only changes the grand total, so recomputing is enough and nothing is
    /// saved.
    /// </summary>
    protected void txtSpecialPrice_TextChanged(object sender, EventArgs e)
    {
        BindTotal();
    }

    /// <summary>
    /// Creates a pending record titled with the first product's name plus "...". Moving the open
    /// cart rows onto its new id takes them out of the open-cart filter, which needs fk_Customer to
    /// be 0, so the cart is empty afterwards. The redirect happens even when the cart had no rows.
    /// </summary>
    protected void btnPending_Click(object sender, EventArgs e)
    {
        if (GridView1.Rows.Count > 0)
        {
            SolneLia.Office.Cart.Pending info = new SolneLia.Office.Cart.Pending();

            info.Title = ((Label)GridView1.Rows[0].FindControl("lblProductName")).Text + "...";
            info.MemberID = "";
            info.CreateDate = DateTime.Now.ToString();
            info.OrderNumber = txtOrderNumber.Text.Trim();
            info.OrderDate = txtOrderDate.Text.Trim();
            info.SpecialPrice = txtSpecialPrice.Text.Trim();
            info.Remark = txtRemark.Text.Trim();
            int id = info.InsertData();

            SolneLia.Office.Sql.SqlQuery("update Cart_List set fk_Customer=" + id + " where fk_Customer=0 and TypeID=0 and StatusID=0 and CreateUser=" + int.Parse(Session["UserID"].ToString()));

            GridBind1();
        }

        Response.Redirect("Pending.aspx");
    }

    protected void btnClear_Click(object sender, EventArgs e)
    {
        // Removes only this user's open cart rows; parked pending rows have a non-zero fk_Customer
        // and are kept.
        SolneLia.Office.Sql.SqlQuery("delete from Cart_List where fk_Customer=0 and TypeID=0 and StatusID=0 and CreateUser=" + int.Parse(Session["UserID"].ToString()));
        GridBind1();
    }

    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        GridBind2();
    }

    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind2();
    }

    /// <summary>
    /// Shows products with TypeID 0, a page at a time, keyed on pk_Product. Doubling apostrophes
    /// keeps a keyword such as O'Neil inside its quoted literal. The keyword is matched as a
    /// substring of the product name, category name or number.
    /// </summary>
    private void GridBind2()
    {
        SolneLia.Api.UI.AdminPager EntryPager = new SolneLia.Api.UI.AdminPager(this.ListPager);
        EntryPager.PageSize = SolneLia.Office.String.PageSize();
        EntryPager.ConnStr = SolneLia.Office.Connection.ConnString();
        EntryPager.TableName = "View_Product_List";
        EntryPager.strGetFields = "*";
        string Where = "TypeID=0";
        if (txtSearch.Text.Trim() != "")
        {
            string keyWord = txtSearch.Text.Trim().Replace("'", "''");
            Where = Where + " and (ProductName like '%" + keyWord + "%' or CategoryName like '%" + keyWord + "%' or Number like '%" + keyWord + "%')";
        }
        EntryPager.where = Where;
        EntryPager.fldName = "pk_Product";
        EntryPager.OrderType = true;
        GridView2.DataSource = EntryPager.GetTable();
        GridView2.DataBind();
    }

    /// <summary>
    /// Formats catalogue rows in the same thumbnail style as the cart. The type label is replaced
    /// by its name from the Product_List type table. Both price labels must hold numbers, or
    /// decimal.Parse throws while binding.
    /// </summary>
    protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (((Label)e.Row.FindControl("lblThumbnail")).Text != "")
            {
                string ImageUrlString = "../Files.aspx?image=" + SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblThumbnail")).Text);
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"" + ImageUrlString + "\" class=\"fancybox fancybox.image\" data-fancybox-group=\"gallery\" title=\"" + HttpUtility.HtmlAttributeEncode(((Label)e.Row.FindControl("lblProductName")).Text) + "\"><img src=\"" + ImageUrlString + "&cut=50,50\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
            else
            {
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"#\"><img src=\"../Images/product.png\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }

            ((Label)e.Row.FindControl("lblType")).Text = SolneLia.Office.Sys.TypeID.GetTypeName("Product_List", ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            ((Label)e.Row.FindControl("lblCustomerPrice")).Text = decimal.Parse(((Label)e.Row.FindControl("lblCustomerPrice")).Text).ToString("N2");
            ((Label)e.Row.FindControl("lblSpecialPrice")).Text = decimal.Parse(((Label)e.Row.FindControl("lblSpecialPrice")).Text).ToString("N2");
        }
    }

    protected void GridView2_RowCreated(object sender, GridViewRowEventArgs e)
    {

        // "gvAdd" is the only action name given for catalogue rows.
        string[] gvActionName = { "gvAdd" };
        SolneLia.Api.UI.AdminGridView.SetDataRow(e, gvActionName);
    }

    /// <summary>
    /// Each add inserts a new cart row with quantity 1 at the customer price, with the amount equal
    /// to that price and points equal to the product's score. Adding the same product twice makes
    /// two separate rows rather than raising the quantity.
    /// </summary>
    protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Cart.List ds = new SolneLia.Office.Cart.List();
        int i = 0;

        if (e.CommandName == "_add")
        {
            i = Convert.ToInt32(e.CommandArgument);

            ds.fk_Customer = 0;
            ds.fk_Product = int.Parse(((Label)GridView2.Rows[i].FindControl("lblID")).Text);
            ds.TypeID = 0;
            ds.StatusID = 0;
            ds.Price = decimal.Parse(((Label)GridView2.Rows[i].FindControl("lblCustomerPrice")).Text);
            ds.Qty = 1;
            ds.Amount = ds.Price;
            ds.Points = int.Parse(((Label)GridView2.Rows[i].FindControl("lblScore")).Text);
            ds.CreateUser = int.Parse(Session["UserID"].ToString());
            ds.CreateDate = DateTime.Now.ToString();
            ds.ModifyUser = 0;
            ds.ModifyDate = DateTime.Now.ToString();
            ds.InsertData();
        }

        GridBind1();
    }

    /// <summary>
    /// Prepares the payment dialog. It stops with an alert while the cart grid has no rows.
    /// </summary>
    protected void lnbOrder_Click(object sender, EventArgs e)
    {

        if (lblFullName.Text == "XXX")
        {
            Util.RunScript(this.Page, UpdatePanel1, "alert('请选择会员');");
            return;
        }

        if (GridView1.Rows.Count == 0)
        {
            Util.RunScript(this.Page, UpdatePanel1, "alert('请选择商品');");
            return;
        }

        string memberInfo = "";

        SolneLia.Office.Member.List ml = new SolneLia.Office.Member.List();
        // Looks the member up by txtCustomerID; an ID of 0, as set by btnSK_Click, falls to the
        // walk-in caption.
        ml.GetData(int.Parse(txtCustomerID.Text.Trim()));

        if (ml.pk_Member > 0)
        {
            // The name is HTML-encoded because the caption is later written as markup, and the
            // &nbsp; runs space out the fields.
            memberInfo = "会员：" + HttpUtility.HtmlEncode(ml.FullName) + "&nbsp;&nbsp;&nbsp;&nbsp;等级：" + ml.LevelID + "&nbsp;&nbsp;&nbsp;&nbsp;余额：" + ml.Powers + "&nbsp;&nbsp;&nbsp;&nbsp;积分：" + ml.Point.ToString("N0");
        }
        else
        {
            memberInfo = "会员：散客";
        }


        lblMemberInfo.Text = memberInfo;

        // Amount due and amount paid both start at the grand total, so the change starts at 0
        // until the cashier edits the paid amount.
        txtYingFu.Text = lblTotalAmount.Text;
        txtShiFu.Text = lblTotalAmount.Text;
        txtZhaoLing.Text = "0";
        txtOrderRemark.Text = txtRemark.Text.Trim();

        // The HTML caption is also JavaScript-string-encoded so quotes or line breaks in it cannot
        // end the openOrder argument early.
        Util.RunScript(this.Page, UpdatePanel1, "openOrder('" + HttpUtility.JavaScriptStringEncode(memberInfo) + "');");
    }

    /// <summary>
    /// Change is the amount paid minus the amount due. For example, due 52.50 and paid 60 give
    /// 7.50, and a paid amount below the due amount gives a negative change. All three boxes are
    /// rewritten in N2 form.
    /// </summary>
    protected void ChangePrice_TextChanged(object sender, EventArgs e)
    {
        decimal ymAmount = SolneLia.Office.String.ToDecimal(txtYingFu.Text.Trim());
        decimal ssAmount = SolneLia.Office.String.ToDecimal(txtShiFu.Text.Trim());
        decimal zlAmount = ssAmount - ymAmount;

        txtYingFu.Text = ymAmount.ToString("N2");
        txtShiFu.Text = ssAmount.ToString("N2");
        txtZhaoLing.Text = zlAmount.ToString("N2");
    }

    protected void btnOrder_Click(object sender, EventArgs e)
    {
        // A blank order number or an empty cart makes the click do nothing, with no message.
        if (txtOrderNumber.Text.Trim() != "")
        {
            if (GridView1.Rows.Count > 0)
            {
                int _payType = int.Parse(ddlPayType.SelectedValue);
                decimal _amount = 0;
                decimal _point = 0;
                int fk_Customer = 0;
                int _sex = 0;
                string _fullName = "散客";
                string _phone1 = "";
                string _mobile = "";
                string _email = "";
                string _address = "";
                
                SolneLia.Office.Member.List ml = new SolneLia.Office.Member.List();
                // The member is found by the keyword box, not by txtCustomerID as in
                // lnbOrder_Click. With no match, the walk-in defaults stay and balance and points
                // stay 0.
                ml.GetData(txtKeyword.Text.Trim());
                if(ml.pk_Member>0)
                {
                    fk_Customer = ml.pk_Member;
                    _sex = ml.Sex;
                    _fullName = ml.FullName;
                    _phone1 = ml.Phone1;
                    _mobile = ml.Mobile;
                    _email = ml.Email;
                    _address = ml.Address;

                    _amount = SolneLia.Office.String.ToDecimal(ml.Powers);
                    _point = ml.Point;
                }

                // Pay type 1 needs the member's balance, and type 2 their points, to cover the
                // amount due one for one. A walk-in therefore fails both checks whenever anything
                // is due.
                if (_payType == 1 && _amount < SolneLia.Office.String.ToDecimal(txtYingFu.Text.Trim()))
                {
                    Util.RunScript(this.Page, UpdatePanel1, "alert('余额不足')");
                    return;
                }
                if (_payType == 2 && _point < SolneLia.Office.String.ToDecimal(txtYingFu.Text.Trim()))
                {
                    Util.RunScript(this.Page, UpdatePanel1, "alert('积分不足')");
                    return;
                }
                
        
                SolneLia.Office.Order.List ds = new SolneLia.Office.Order.List();
                ds.fk_Customer = fk_Customer;     
                ds.fk_Express = 0;
                ds.fk_Contract = 0;
                ds.fk_Invoice = 0;
                ds.fk_User = int.Parse(Session["UserID"].ToString());
                ds.fk_Department = int.Parse(Session["DepartmentID"].ToString());
                ds.TypeID = 0;
                // The order is saved as already paid, with status 2 and pay, shipment and end
                // dates all set to now. fk_Account holds the payment type.
                ds.StatusID = 2;
                ds.OrderNumber = txtOrderNumber.Text.Trim();
                ds.TrackingNumber = string.Empty;
                ds.CustomerName = _fullName;
                ds.CustomerSex = _sex;
                ds.CustomerPhone1 = _phone1;
                ds.CustomerPhone2 = string.Empty;
                ds.CustomerQQ = string.Empty;
                ds.CustomerEmail = _email;
                ds.CustomerWX = _mobile;
                ds.CustomerWW = string.Empty;
                ds.ZipCode = string.Empty;
                ds.Country = string.Empty;
                ds.Province = string.Empty;
                ds.City = string.Empty;
                ds.County = string.Empty;
                ds.Address = _address;
                ds.Title = ((System.Web.UI.WebControls.Label)(GridView1.Rows[0].FindControl("lblProductName"))).Text + "...";
                ds.Description = string.Empty;
                ds.Remark = txtOrderRemark.Text.Trim();

                if (txtSpecialPrice.Text.Trim() != "" && txtSpecialPrice.Text.Trim() != "0")
                {
                    ds.Note = "附加费用：" + txtSpecialPrice.Text.Trim();
                }
                else
                {
                    ds.Note = string.Empty;
                }

                ds.Freight = 0;
                ds.Premium = 0;
                // The charged amount is the possibly edited amount-due box, not lblTotalAmount, so
                // it can differ from the cart's total.
                ds.Amount = SolneLia.Office.String.ToDecimal(txtYingFu.Text.Trim());
                ds.Gross = 0;
                ds.Currency = 0;
                ds.fk_Account = _payType;
                ds.IsPay = true;
                ds.PayDate = DateTime.Now.ToString();
                ds.ShipmentDate = DateTime.Now.ToString();
                ds.ShipperCode = string.Empty;
                ds.LogisticCode = string.Empty;
                ds.LogisticInfo = string.Empty;
                ds.Comments = string.Empty;
                ds.IsAssess = false;
                ds.EndDate = DateTime.Now.ToString();
                ds.CreateUser = int.Parse(Session["UserID"].ToString());
                ds.CreateDate = DateTime.Now.ToString();
                ds.ModifyUser = 0;
                ds.ModifyDate = DateTime.Now.ToString();
                int orderId = ds.InsertData();

                if (_payType == 1)
                {
                    // The deduction is logged before the new balance is saved. Powers is stored as
                    // text, so the difference is written back as a string.
                    BalanceLog(fk_Customer, 1, ds.Amount, "商品消费扣除" + ds.Amount.ToString("N0") + "元");
                    ml.Powers = (_amount - ds.Amount).ToString();
                    ml.UpdateData(ml.pk_Member);
                }
                else if (_payType == 2)
                {
                    // Points are reduced by the order's currency amount, logged with type 1 as a
                    // deduction.
                    PointLog(fk_Customer, 1, ds.Amount, "商品消费扣除" + ds.Amount.ToString("N0") + "积分");
                    ml.Point = _point - ds.Amount;
                    ml.UpdateData(ml.pk_Member);
                }
        
                
                // One Item object is reused for every cart row. Each pass reassigns all of its
                // fields before InsertData, so each inserted row carries that pass's values.
                SolneLia.Office.Order.Item dt = new SolneLia.Office.Order.Item();
                for (int i = 0; i < GridView1.Rows.Count; i++)
                {
                    dt.fk_Order = orderId;
                    dt.fk_Product = int.Parse(((Label)this.GridView1.Rows[i].FindControl("lblProductID")).Text);
                    dt.CategoryName = string.Empty;
                    dt.ProductName = ((Label)this.GridView1.Rows[i].FindControl("lblProductName")).Text;
                    dt.Number = string.Empty;
                    dt.Model = string.Empty;
                    dt.ImagePath = ((Label)this.GridView1.Rows[i].FindControl("lblImagePath")).Text;
                    // Price and quantity come from the grid boxes, so an edit not yet saved to the
                    // cart still reaches the order.
                    dt.Price = SolneLia.Office.String.ToDecimal(((TextBox)GridView1.Rows[i].FindControl("txtPrice")).Text.Trim());
                    dt.Qty = SolneLia.Office.String.ToInt(((TextBox)GridView1.Rows[i].FindControl("txtQty")).Text.Trim());
                    dt.Amount = dt.Price * dt.Qty;
                    dt.Currency = 0;
                    dt.Unit = string.Empty;
                    dt.Remark = string.Empty;
                    dt.CreateUser = int.Parse(Session["UserID"].ToString());
                    dt.CreateDate = DateTime.Now.ToString();
                    dt.ModifyUser = 0;
                    dt.ModifyDate = DateTime.Now.ToString();
                    dt.InsertData();

                    // Stock is read fresh, lowered by the sold quantity, saved, and then logged
                    // with the remaining count. For example, stock 10 and quantity 3 store 7 and
                    // log −3 with 7 remaining.
                    SolneLia.Office.Product.List pdt = new SolneLia.Office.Product.List();
                    pdt.GetData(dt.fk_Product);
                    int _invQty = pdt.Qty;
                    _invQty = _invQty - dt.Qty;

                    pdt.Qty = _invQty;
                    pdt.UpdateData(pdt.pk_Product);

                    AddInventory(1, dt.Qty, _invQty, dt.fk_Product);
                }
                
                // The open cart is cleared only after every order item and stock change has been
                // written.
                SolneLia.Office.Sql.SqlQuery("delete from Cart_List where fk_Customer=0 and TypeID=0 and StatusID=0 and CreateUser=" + int.Parse(Session["UserID"].ToString()));
                
                // Earned points come from lblTotalPoints, which BindTotal filled, and go only to
                // members. The member is reloaded first, so the award adds to the balance or
                // points already saved after any deduction above.
                if (fk_Customer > 0)
                {
                    int points = SolneLia.Office.String.ToInt(lblTotalPoints.Text.Trim());
                    if (points > 0)
                    {
                        ml.GetData(fk_Customer);
                        ml.Point = ml.Point + points;
                        ml.UpdateData(ml.pk_Member);

                        PointLog(fk_Customer, 0, points, "商品消费获得" + points.ToString() + "积分");
                    }
                }

                // The alert runs before the page reloads, which starts a fresh order number and an
                // empty cart.
                Util.RunScript(this.Page, UpdatePanel1, "alert('结算成功');window.location.href='Product.aspx'");
            }
        }
    }

    /// <summary>
    /// Writes one balance-history row. Amount2 is always 0 here, so AmountTotal equals the amount
    /// passed in. Checkout uses type 1 for a deduction.
    /// </summary>
    private void BalanceLog(int memberId, int typeId, decimal amount, string desc)
    {
        SolneLia.Office.Member.Balance dt1 = new SolneLia.Office.Member.Balance();
        dt1.fk_Member = memberId;
        dt1.TypeID = typeId;
        dt1.StatusID = 0;
        dt1.Amount1 = amount;
        dt1.Amount2 = 0;
        dt1.AmountTotal = dt1.Amount1 + dt1.Amount2;
        dt1.Title = desc;
        dt1.Remark = string.Empty;
        dt1.CreateDate = DateTime.Now.ToString();
        dt1.CreateUserID = int.Parse(Session["UserID"].ToString());
        dt1.ModifyDate = DateTime.Now.ToString();
        dt1.ModifyUserID = 0;
        dt1.InsertData();
    }

    /// <summary>
    /// Writes one points-history row. Checkout passes type 1 for points spent and type 0 for points
    /// earned.
    /// </summary>
    private void PointLog(int memberId, int typeId, decimal amount, string desc)
    {
        SolneLia.Office.Member.Point dt1 = new SolneLia.Office.Member.Point();
        dt1.fk_Member = memberId;
        dt1.TypeID = typeId;
        dt1.StatusID = 0;
        dt1.Amount = amount;
        dt1.Title = desc;
        dt1.Remark = string.Empty;
        dt1.CreateDate = DateTime.Now.ToString();
        dt1.CreateUserID = int.Parse(Session["UserID"].ToString());
        dt1.ModifyDate = DateTime.Now.ToString();
        dt1.ModifyUserID = 0;
        dt1.InsertData();
    }

    /// <summary>
    /// Logs stock leaving the store. The quantity is stored negated, and the remaining stock is
    /// recorded alongside it. The remark reads the order-number box, so this must run while that
    /// box still holds the current order's number.
    /// </summary>
    private void AddInventory(int typeId, int qty, int inventoryQty, int pid)
    {
        SolneLia.Office.Product.Inventory dt2 = new SolneLia.Office.Product.Inventory();
        dt2.fk_Product = pid;
        dt2.fk_User = int.Parse(Session["UserID"].ToString());
        dt2.fk_Department = int.Parse(Session["DepartmentID"].ToString());
        dt2.TypeID = typeId;
        dt2.StatusID = 0;
        dt2.Title = string.Empty;
        dt2.Description = string.Empty;
        dt2.Qty = -qty;
        dt2.InventoryQty = inventoryQty;
        dt2.DoDate = DateTime.Now.ToString();
        dt2.Remark = "订单出库，订单号【" + txtOrderNumber.Text.Trim() + "】";
        dt2.CreateUser = int.Parse(Session["UserID"].ToString());
        dt2.CreateDate = DateTime.Now.ToString();
        dt2.ModifyUser = 0;
        dt2.ModifyDate = DateTime.Now.ToString();
        dt2.InsertData();
    }

}
