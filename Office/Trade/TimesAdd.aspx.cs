/*
 * Builds a checkout page where staff add prepaid usage counts for products to a member's account.
 * The page has two grids: GridView2 pages through type-1 products and adds rows to a temporary
 * cart, and GridView1 shows that cart for the signed-in user. Editing quantities writes back to
 * the cart and recomputes totals. The checkout button opens a dialog, and btnOrder_Click then
 * saves a type-3 order and its items. It deducts balance or points for the chosen payment type,
 * adds or extends each product's count record for the member, clears the cart and awards points.
 * Every cart query and write is keyed on Session["UserID"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Trade_TimesAdd : SolneLia.Api.UI.MyPage
{
    #region 页面事件
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // GetPostBackEventReference is placed before the disabling script, so the click still
            // posts back after the button greys out, and a second click cannot submit the order
            // twice.
            btnOrder.Attributes["onclick"] = this.GetPostBackEventReference(btnOrder) + ";this.disabled=true;this.value='请稍等...';"; // 禁止按钮

            // The cart grid is bound before the product grid. GridBind1 also fills the total
            // labels through BindTotal.
            GridBind1();
            GridBind2();

            // The order number is the current time to the second as 14 digits, so two checkouts
            // started in the same second get the same number.
            txtOrderNumber.Text = DateTime.Now.ToString("yyyyMMddHHmmss");
            txtOrderDate.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            // The payment-type list is loaded from Sys_TypeID rows for Order_Payment.
            // btnOrder_Click treats value 1 as member balance and value 2 as points.
            SolneLia.Office.Sql.DropDownListBind(ddlPayType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Order_Payment'", "ID", "asc");

            this.Title = "会员充次";
        }
    }
    #endregion

    #region 数据源绑定
    /// <summary>
    /// 查询表1
    /// </summary>
    private void GridBind1()
    {
        DataTable dt = new DataTable();
        // Only temporary cart rows (TypeID 1, StatusID 0, no customer) created by the current user
        // are shown. A missing or non-numeric Session["UserID"] makes int.Parse throw.
        dt = SolneLia.Office.Sql.SqlQueryDS("select * from View_Cart_List where fk_Customer=0 and TypeID=1 and StatusID=0 and CreateUser=" + int.Parse(Session["UserID"].ToString()) + " order by pk_Cart asc").Tables[0];
        GridView1.DataSource = dt;
        GridView1.DataBind();

        // An empty cart shows a prompt to pick products from the right-hand list in place of the
        // grid.
        if (dt.Rows.Count == 0)
        {
            lblSelectInfo.Text = "<div style=\"text-align:center; padding:10px 0px 30px 0px; font-weight:700; font-size:13pt;\">请从右侧商品列表选取商品</div>";
        }
        else
        {
            lblSelectInfo.Text = "";
        }

        lblCounter.Text = dt.Rows.Count.ToString();
        // BindTotal reads the freshly bound rows, so it must run after DataBind.
        BindTotal();
    }

    /// <summary>
    /// 计算总计
    /// </summary>
    private void BindTotal()
    {
        // Totals are rebuilt from the grid's text boxes, not from the data source, so edits a user
        // has typed are counted. For example, price 12.50 and quantity 3 give a row amount of
        // 37.50, and score 5 with quantity 3 adds 15 points.
        decimal price = 0;
        decimal total = 0;
        int totalPoints = 0;

        for (int i = 0; i < GridView1.Rows.Count; i++)
        {
            // price holds only the current row's amount for the lblAmount label; total accumulates
            // the same product across rows.
            price = SolneLia.Office.String.ToDecimal(((TextBox)GridView1.Rows[i].FindControl("txtPrice")).Text.Trim()) * SolneLia.Office.String.ToInt(((TextBox)GridView1.Rows[i].FindControl("txtQty")).Text.Trim());
            total += SolneLia.Office.String.ToDecimal(((TextBox)GridView1.Rows[i].FindControl("txtPrice")).Text.Trim()) * SolneLia.Office.String.ToInt(((TextBox)GridView1.Rows[i].FindControl("txtQty")).Text.Trim());
            // Points are the per-unit score times the quantity. lnbOrder_Click and btnOrder_Click
            // later read the label set here as the points to award.
            totalPoints += SolneLia.Office.String.ToInt(((Label)GridView1.Rows[i].FindControl("lblScore")).Text.Trim()) * SolneLia.Office.String.ToInt(((TextBox)GridView1.Rows[i].FindControl("txtQty")).Text.Trim());
            ((Label)GridView1.Rows[i].FindControl("lblAmount")).Text = price.ToString("N2");
        }

        // The N2 format gives two decimals and culture group separators; ToDecimal in later
        // handlers reads this text back.
        lblTotalAmount.Text = total.ToString("N2");
        lblTotalPoints.Text = totalPoints.ToString();
    }
    #endregion

    #region 表1事件
    /// <summary>
    /// 绑定数据事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // An empty thumbnail path falls back to a default product image. Otherwise the path is
            // encrypted into a Files.aspx link, and a 50x50 cut of that image is shown inside a
            // gallery anchor.
            if (((Label)e.Row.FindControl("lblThumbnail")).Text != "")
            {
                string images = "../Files.aspx?image=" + SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblThumbnail")).Text);
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"" + images + "\" class=\"fancybox fancybox.image\" data-fancybox-group=\"gallery\" title=\"" + HttpUtility.HtmlAttributeEncode(((Label)e.Row.FindControl("lblProductName")).Text) + "\"><img src=\"" + images + "&cut=50,50\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
            else
            {
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"#\"><img src=\"../Images/product.png\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }

            ((TextBox)e.Row.FindControl("txtPrice")).Text = SolneLia.Office.String.ToDecimal(((TextBox)e.Row.FindControl("txtPrice")).Text.Trim()).ToString("N2");
        }
    }

    /// <summary>
    /// 绑定表格小工具
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // The gvDelete column is passed to AdminGridView.SetDataRow as a locked column for each
        // created row.
        string[] lockCols = { "gvDelete" };
        SolneLia.Api.UI.AdminGridView.SetDataRow(e, lockCols);
    }

    /// <summary>
    /// 列外事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        SolneLia.Office.Cart.List item = new SolneLia.Office.Cart.List();
        int row = 0;

        //删除事件
        if (e.CommandName == "_delete")
        {
            // CommandArgument is read as an index into the rows currently in GridView1, and the
            // cart key is taken from that row's lblID label.
            row = System.Convert.ToInt32(e.CommandArgument);
            item.DeleteData(int.Parse(((Label)GridView1.Rows[row].FindControl("lblID")).Text));
        }

        // The grid is rebound after any command, so totals and the empty-cart prompt reflect the
        // deletion.
        GridBind1();
    }

    /// <summary>
    /// 数目发生变化事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void txtQty_TextChanged(object sender, EventArgs e)
    {
        TextBox myTXT = sender as TextBox;
        // The row is found through the text box's naming container, which is the GridViewRow
        // holding it.
        int row = ((myTXT.NamingContainer) as GridViewRow).RowIndex;

        SolneLia.Office.Cart.List item = new SolneLia.Office.Cart.List();
        // The cart row is reloaded, price and quantity are overwritten from the row's boxes, and
        // it is saved under its own key. Other fields keep their stored values.
        item.GetData(int.Parse(((Label)GridView1.Rows[row].FindControl("lblID")).Text));
        // decimal.Parse throws on text that is not a number, while quantity goes through ToInt.
        item.Price = decimal.Parse(((TextBox)GridView1.Rows[row].FindControl("txtPrice")).Text);
        item.Qty = SolneLia.Office.String.ToInt(((TextBox)GridView1.Rows[row].FindControl("txtQty")).Text.Trim());
        item.UpdateData(item.pk_Cart);

        // Only totals are recomputed here, without a rebind, so the other rows keep whatever the
        // user has typed.
        BindTotal();
    }
    #endregion

    #region 通用事件
    /// <summary>
    /// 清空记录
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClear_Click(object sender, EventArgs e)
    {
        // All of the user's temporary cart rows are deleted. Unlike the bind query, this one does
        // not filter on fk_Customer.
        SolneLia.Office.Sql.SqlQuery("delete from Cart_List where TypeID=1 and StatusID=0 and CreateUser=" + int.Parse(Session["UserID"].ToString()));
        GridBind1();
    }
    #endregion

    #region 表2
    /// <summary>
    /// 搜索
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        // A search rebinds the product grid with the current text in txtSearch.
        GridBind2();
    }

    /// <summary>
    /// 分页编辑
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        // A page change rebinds with the pager's new page index and the same search filter.
        GridBind2();
    }

    /// <summary>
    /// 查询表2
    /// </summary>
    private void GridBind2()
    {
        // AdminPager takes the ListPager control and produces one page of View_Product_List rows.
        // The page size comes from configuration.
        SolneLia.Api.UI.AdminPager ap = new SolneLia.Api.UI.AdminPager(ListPager);
        ap.PageSize = SolneLia.Office.String.PageSize();
        ap.ConnStr = SolneLia.Office.Connection.ConnString();
        ap.TableName = "View_Product_List";
        ap.strGetFields = "*";

        // Only products of TypeID 1 are listed.
        string sql = "TypeID=1";

        if (txtSearch.Text.Trim() != "")
        {
            // Single quotes are doubled so the term stays inside the SQL string literal. For
            // example, O'Neil becomes O''Neil.
            string search = txtSearch.Text.Trim().Replace("'", "''");
            // One term is matched as a substring against the product name, category name and
            // number together.
            sql += " and (ProductName like '%" + search + "%' or CategoryName like '%" + search + "%' or Number like '%" + search + "%')";
        }

        ap.where = sql;
        // Paging and ordering are keyed on pk_Product.
        ap.fldName = "pk_Product";
        ap.OrderType = true;
        GridView2.DataSource = ap.GetTable();
        GridView2.DataBind();
    }
    #endregion

    #region 表2事件
    /// <summary>
    /// 绑定数据事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // The thumbnail logic matches GridView1_RowDataBound.
            if (((Label)e.Row.FindControl("lblThumbnail")).Text != "")
            {
                string images = "../Files.aspx?image=" + SolneLia.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblThumbnail")).Text);
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"" + images + "\" class=\"fancybox fancybox.image\" data-fancybox-group=\"gallery\" title=\"" + HttpUtility.HtmlAttributeEncode(((Label)e.Row.FindControl("lblProductName")).Text) + "\"><img src=\"" + images + "&cut=50,50\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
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

    /// <summary>
    /// 绑定表格小工具
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView2_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Locks the gvAdd column for each created product row.
        string[] lockCols = { "gvAdd" };
        SolneLia.Api.UI.AdminGridView.SetDataRow(e, lockCols);
    }

    /// <summary>
    /// 添加到购物车
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Each add inserts a new cart row with quantity 1; it does not increase an existing row
        // for the same product.
        SolneLia.Office.Cart.List cart = new SolneLia.Office.Cart.List();
        int row = 0;

        if (e.CommandName == "_add")
        {
            row = System.Convert.ToInt32(e.CommandArgument);

            cart.fk_Customer = 0;
            cart.fk_Product = int.Parse(((Label)GridView2.Rows[row].FindControl("lblID")).Text);
            // TypeID 1 marks a temporary cart row, the set GridBind1 and checkout use; 0 would be
            // an ordinary cart row.
            cart.TypeID = 1; // 临时1，普通0
            cart.StatusID = 0;
            // The cart price comes from the customer price column, not the special price.
            cart.Price = decimal.Parse(((Label)GridView2.Rows[row].FindControl("lblCustomerPrice")).Text);
            cart.Qty = 1;
            cart.Amount = cart.Price;
            cart.Points = int.Parse(((Label)GridView2.Rows[row].FindControl("lblScore")).Text);
            cart.CreateUser = int.Parse(Session["UserID"].ToString());
            cart.CreateDate = System.DateTime.Now.ToString();
            cart.ModifyUser = 0;
            cart.ModifyDate = System.DateTime.Now.ToString();
            cart.InsertData();
        }
        // The cart grid is rebound after any command so the new row and totals appear.
        GridBind1();
    }
    #endregion

    #region 结账页面事件

    protected void lnbOrder_Click(object sender, EventArgs e)
    {
        // The order is refused while the member name label still holds the literal XXX.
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

        string customer = "";
        SolneLia.Office.Member.List item = new SolneLia.Office.Member.List();
        // The member is looked up by the ID in txtCustomerID. A missing member, shown by pk_Member
        // not above 0, is treated as a walk-in customer.
        item.GetData(int.Parse(txtCustomerID.Text.Trim()));
        if (item.pk_Member > 0)
        {
            // The member name is HTML-encoded because the summary is written into a label and into
            // the dialog as markup.
            customer = "会员：" + HttpUtility.HtmlEncode(item.FullName)
                + "&nbsp;&nbsp;&nbsp;&nbsp;等级：" + item.LevelID
                + "&nbsp;&nbsp;&nbsp;&nbsp;余额：" + item.Powers
                + "&nbsp;&nbsp;&nbsp;&nbsp;积分：" + item.Point.ToString("N0");
        }
        else
        {
            customer = "会员：散客";
        }

        lblMemberInfo.Text = customer;
        // The dialog starts with amount due and amount paid both equal to the cart total, and
        // change at zero.
        txtYingFu.Text = lblTotalAmount.Text;
        txtShiFu.Text = lblTotalAmount.Text;
        txtZhaoLing.Text = "0";
        txtOrderRemark.Text = txtRemark.Text.Trim();
       
        // The summary is escaped for a JavaScript string literal before it is passed to openOrder.
        Util.RunScript(this.Page, UpdatePanel1, "openOrder('" + HttpUtility.JavaScriptStringEncode(customer) + "');");
    }

    protected void ChangePrice_TextChanged(object sender, EventArgs e)
    {
        decimal ying = SolneLia.Office.String.ToDecimal(txtYingFu.Text.Trim());
        decimal shi = SolneLia.Office.String.ToDecimal(txtShiFu.Text.Trim());
        // Change is amount paid minus amount due. For example, 100 due and 120 paid give 20.00,
        // and underpayment gives a negative value.
        decimal zhao = shi - ying;

        txtYingFu.Text = ying.ToString("N2");
        txtShiFu.Text = shi.ToString("N2");
        txtZhaoLing.Text = zhao.ToString("N2");
    }

    /// <summary>
    /// 保存订单
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnOrder_Click(object sender, EventArgs e)
    {
        if (txtOrderNumber.Text.Trim() != "" && GridView1.Rows.Count > 0)
        {
            // int.Parse throws if no payment type is selected.
            int payType = int.Parse(ddlPayType.SelectedValue);

            decimal balance = 0;
            decimal point = 0;
            int customer = 0;
            int sex = 0;
            string customerName = "散客";
            string phone1 = "";
            string mobile = "";
            string email = "";
            string address = "";

            SolneLia.Office.Member.List item = new SolneLia.Office.Member.List();
            // Here the member is looked up by the text in txtKeyword, not by the txtCustomerID
            // value used in lnbOrder_Click. When no member is found, the order is saved for a
            // walk-in customer with id 0.
            item.GetData(txtKeyword.Text.Trim());
            if (item.pk_Member > 0)
            {
                customer = item.pk_Member;
                sex = item.Sex;
                customerName = item.FullName;
                phone1 = item.Phone1;
                mobile = item.Mobile;
                email = item.Email;
                address = item.Address;

                // Powers holds the balance as text, so it is converted before comparison and
                // written back as text after deduction.
                balance = SolneLia.Office.String.ToDecimal(item.Powers);
                point = item.Point;
            }

            // Balance payment needs the balance to cover the amount due. A walk-in customer has
            // balance 0, so with 100 due the order is refused.
            if (payType == 1 && balance < SolneLia.Office.String.ToDecimal(txtYingFu.Text.Trim()))
            {
                Util.RunScript(this.Page, UpdatePanel1, "alert('余额不足')");
                return;

            }

            // Points are compared one-for-one with the money amount due. A member with 80 points
            // cannot pay 100 due.
            if (payType == 2 && point < SolneLia.Office.String.ToDecimal(txtYingFu.Text.Trim()))
            {
                Util.RunScript(this.Page, UpdatePanel1, "alert('积分不足')");
                return;

            }

            SolneLia.Office.Order.List order = new SolneLia.Office.Order.List();
            order.fk_Customer = customer;
            order.fk_Express = 0;
            order.fk_Contract = 0;
            order.fk_Invoice = 0;
            order.fk_User = int.Parse(Session["UserID"].ToString());
            order.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            // Order type 3 marks a count top-up, as opposed to type 1 for offline checkout and
            // type 2 for front-end orders.
            order.TypeID = 3; // 此处订单类型被重新定义 1线下收银 2前台订单 3会员充次
            // The order is saved already paid and closed: status 2, paid, with shipment, payment
            // and end dates set to now.
            order.StatusID = 2;
            order.OrderNumber = txtOrderNumber.Text.Trim();
            order.TrackingNumber ="";

            order.CustomerName = customerName;
            order.CustomerSex = sex;
            order.CustomerPhone1 = phone1;
            order.CustomerPhone2 = "";
            order.CustomerQQ = "";
            order.CustomerEmail = email;
            // The member's mobile number is stored in the CustomerWX field.
            order.CustomerWX = mobile;
            order.CustomerWW = "";
            order.ZipCode = "";
            order.Country = "";
            order.Province = "";
            order.City = "";
            order.County = "";
            order.Address = address;

            // The title is the first cart row's product name followed by an ellipsis.
            order.Title = ((Label)GridView1.Rows[0].FindControl("lblProductName")).Text + "...";// 不好处理
            order.Description = "";// 不好处理
            order.Remark = txtRemark.Text.Trim();
            order.Note = "";

            order.Freight = 0;
            order.Premium = 0;
            // The order amount is the amount due from the dialog, which the user may have edited,
            // not the recomputed cart total.
            order.Amount =SolneLia.Office.String.ToDecimal(txtYingFu.Text.Trim());
            order.Gross =0;
            order.Currency = 0;

            // The selected payment type is stored as the account key.
            order.fk_Account = payType;
            order.IsPay = true;
            order.PayDate = DateTime.Now.ToString(); // "", 数据库不允许为空
            order.ShipmentDate = DateTime.Now.ToString();
            order.ShipperCode = "";
            order.LogisticCode ="";
            order.LogisticInfo = "";

            order.Comments = "";
            order.IsAssess = false;
            order.EndDate = DateTime.Now.ToString();

            order.CreateUser = int.Parse(Session["UserID"].ToString());
            order.CreateDate = System.DateTime.Now.ToString();
            order.ModifyUser = 0;
            order.ModifyDate = System.DateTime.Now.ToString();
            // InsertData returns the new order key, which links each item saved below.
            int orderid = order.InsertData();

            // The deduction runs after the order insert. Payment types other than 1 and 2 deduct
            // nothing.
            switch (payType)
            {
                case 1: // 余额
                    // The log text shows the amount with no decimals. For example, 1200.00 prints
                    // as 1,200 under a comma-grouping culture.
                    BalanceLog(customer, 1, order.Amount, "会员充次扣除" + order.Amount.ToString("N0") + "元");
                    // The new balance is computed from the value read before the check, not
                    // reloaded.
                    item.Powers = (balance - order.Amount).ToString();
                    item.UpdateData(item.pk_Member);
                    break;
                case 2: // 积分
                    PointLog(customer, 1, order.Amount, "会员充次扣除" + order.Amount.ToString("N0") + "积分");
                    item.Point = point - order.Amount;
                    item.UpdateData(item.pk_Member);
                    break;
            }

            // One Order.Item instance is reused for each row; every field is reassigned before
            // each InsertData.
            SolneLia.Office.Order.Item oItem = new SolneLia.Office.Order.Item();
            for (int i = 0; i < GridView1.Rows.Count; i++)
            {
                oItem.fk_Order = orderid;
                oItem.fk_Product = int.Parse(((Label)GridView1.Rows[i].FindControl("lblProductID")).Text);
                oItem.CategoryName = "";
                oItem.ProductName = ((Label)GridView1.Rows[i].FindControl("lblProductName")).Text;
                oItem.Number = "";
                oItem.Model = "";
                oItem.ImagePath = ((Label)GridView1.Rows[i].FindControl("lblImagePath")).Text;
                oItem.Price = SolneLia.Office.String.ToDecimal(((TextBox)GridView1.Rows[i].FindControl("txtPrice")).Text.Trim());
                oItem.Qty = SolneLia.Office.String.ToInt(((TextBox)GridView1.Rows[i].FindControl("txtQty")).Text.Trim());
                // The item amount is recomputed from the row's price and quantity, not taken from
                // lblAmount.
                oItem.Amount = oItem.Price * oItem.Qty;
                oItem.Currency = 0;
                oItem.Unit = "";
                oItem.Remark = "";
                oItem.CreateUser = int.Parse(Session["UserID"].ToString());
                oItem.CreateDate = System.DateTime.Now.ToString();
                oItem.ModifyUser = 0;
                oItem.ModifyDate = System.DateTime.Now.ToString();
                oItem.InsertData();
                
                // 办理充次
                SolneLia.Office.Member.Times mTimes = new SolneLia.Office.Member.Times();
                // The count record is looked up by member and product. A walk-in sale uses member
                // 0, so its counts are recorded under member 0.
                mTimes.GetData(customer, oItem.fk_Product);
                if (mTimes.pk_Times > 0)
                {
                    // An existing record gains the purchased quantity in both total and remaining
                    // counts. For example, total 10 and remaining 4 with 3 bought become 13 and 7.
                    // Amount is replaced by this line's amount, not added to it.
                    mTimes.TotalTimes += oItem.Qty;
                    mTimes.SurplusTimes += oItem.Qty;
                    mTimes.Amount = oItem.Amount;
                    mTimes.ModifyUser = int.Parse(Session["UserID"].ToString());
                    mTimes.ModifyDate = System.DateTime.Now.ToString();
                    mTimes.UpdateData(mTimes.pk_Times);
                }
                else
                {
                    // With no record yet, a new one starts with total and remaining counts both
                    // equal to the quantity bought.
                    mTimes.fk_Member = customer;
                    mTimes.fk_Product = oItem.fk_Product;
                    mTimes.TotalTimes = oItem.Qty;
                    mTimes.SurplusTimes = oItem.Qty;
                    mTimes.Amount = oItem.Amount;
                    mTimes.Remark = "";
                    mTimes.StatusID = 0;
                    mTimes.CreateUser = int.Parse(Session["UserID"].ToString());
                    mTimes.CreateDate = System.DateTime.Now.ToString();
                    mTimes.ModifyUser = 0;
                    mTimes.ModifyDate = System.DateTime.Now.ToString();
                    mTimes.InsertData();
                }
            }

            // 取消购物车记录
            SolneLia.Office.Sql.SqlQuery("delete from Cart_List where fk_Customer=0 and TypeID=1 and StatusID=0 and CreateUser=" + int.Parse(Session["UserID"].ToString()));

            // 按照商品单独设置积分，因此采用总计计算积分
            int addPoints;
            // Points are awarded only to a found member.
            if (customer > 0)
            {
                // The points come from the lblTotalPoints label that BindTotal last filled, so
                // they reflect the per-product scores times quantities, not the amount paid.
                addPoints = SolneLia.Office.String.ToInt(lblTotalPoints.Text.Trim());
                if (addPoints > 0)
                {
                    // The member is reloaded before points are added, so the balance or points
                    // already deducted and saved above are not overwritten.
                    item.GetData(customer);
                    item.Point = item.Point + addPoints;
                    item.UpdateData(item.pk_Member);

                    // 积分日志
                    PointLog(customer, 0, addPoints, "会员充次获得" + addPoints.ToString() + "积分");
                }
            }
            // The page reloads itself after the alert, which starts a fresh order number and an
            // empty cart view.
            Util.RunScript(this.Page, UpdatePanel1, "alert('结算成功');window.location.href='TimesAdd.aspx'");
        }
    }

    #endregion

    #region 公共方法

    /// <summary>
    /// 余额日志
    /// </summary>
    /// <param name="memberId">会员ID</param>
    /// <param name="typeId">类型编号0收入1支出</param>
    /// <param name="amount">金额</param>
    /// <param name="desc">描述</param>
    private void BalanceLog(int memberId, int typeId, decimal amount, string desc)
    {
        // Each call inserts one balance movement row. Type 0 means income and 1 means expense, and
        // the charge is recorded as a positive amount.
        SolneLia.Office.Member.Balance balance = new SolneLia.Office.Member.Balance();
        balance.fk_Member = memberId;
        balance.TypeID = typeId;
        balance.StatusID = 0;
        balance.Amount1 = amount;
        balance.Amount2 = 0;
        // The total is Amount1 plus Amount2, and with Amount2 fixed at 0 it equals the amount
        // passed in.
        balance.AmountTotal = balance.Amount1 + balance.Amount2;
        balance.Title = desc;
        balance.Remark = "";
        balance.CreateDate = System.DateTime.Now.ToString();
        balance.CreateUserID = int.Parse(Session["UserID"].ToString());
        balance.ModifyDate = System.DateTime.Now.ToString();
        balance.ModifyUserID = 0;
        balance.InsertData();
    }

    /// <summary>
    /// 积分日志
    /// </summary>
    /// <param name="memberId">会员ID</param>
    /// <param name="typeId">类型编号0收入1支出</param>
    /// <param name="amount">金额</param>
    /// <param name="desc">描述</param>
    private void PointLog(int memberId, int typeId, decimal amount, string desc)
    {
        // Each call inserts one points movement row with the same type convention. btnOrder_Click
        // uses type 1 for points spent and 0 for points earned.
        SolneLia.Office.Member.Point point = new SolneLia.Office.Member.Point();
        point.fk_Member = memberId;
        point.TypeID = typeId;
        point.StatusID = 0;
        point.Amount = amount;
        point.Title = desc;
        point.Remark = "";
        point.CreateDate = System.DateTime.Now.ToString();
        point.CreateUserID = int.Parse(Session["UserID"].ToString());
        point.ModifyDate = System.DateTime.Now.ToString();
        point.ModifyUserID = 0;
        point.InsertData();
    }

    /// <summary>
    /// 添加库存记录
    /// </summary>
    /// <param name="typeId">类型编号0收入1支出</param>
    /// <param name="qty">数量</param>
    /// <param name="inventoryQty">剩余</param>
    /// <param name="pid">产品ID</param>
    private void AddInventory(int typeId, int qty, int inventoryQty, int pid)
    {
        // Writes one inventory movement for a product, tagged with the current user, department
        // and order number.
        SolneLia.Office.Product.Inventory inventory = new SolneLia.Office.Product.Inventory();
        inventory.fk_Product = pid;
        inventory.fk_User = int.Parse(Session["UserID"].ToString());
        inventory.fk_Department = int.Parse(Session["DepartmentID"].ToString());
        inventory.TypeID = typeId;
        inventory.StatusID = 0;
        inventory.Title ="";
        inventory.Description = "";
        // The quantity is stored negated as a stock-out. For example, qty 3 is saved as -3, while
        // inventoryQty is stored as passed.
        inventory.Qty = -qty; // 出库为负数
        inventory.InventoryQty = inventoryQty;
        inventory.DoDate =System.DateTime.Now.ToString();
        // The remark embeds the order number currently in txtOrderNumber.
        inventory.Remark = "订单出库，订单号【" + txtOrderNumber.Text.Trim() + "】";
        inventory.CreateUser = int.Parse(Session["UserID"].ToString());
        inventory.CreateDate = System.DateTime.Now.ToString();
        inventory.ModifyUser = 0;
        inventory.ModifyDate = System.DateTime.Now.ToString();
        inventory.InsertData();
    }
    #endregion
}
