/*
 * Shows a form for creating or editing one order and saves it back. On first load, Page_Load fills
 * the type, status and express drop-downs. If the query string carries an encrypted id, it
 * decrypts it into ViewState["pk_Order"], loads the order and its customer into the controls, and
 * builds links to items, contract, invoice, customer and tracking. Without an id it proposes a
 * time-based order number and a pay date one year ahead. btnSave_Click uses ViewState["pk_Order"]
 * to choose between updating that record and inserting a new one, after checking the required
 * fields and that the order number is unique; save and cancel both return to List.aspx with the
 * incoming "active" value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using SolneLia.Api.UI;
using SolneLia.Api.Text;

public partial class Order_Edit : MyPage
{
    #region 页面初始加载
    /// <summary>
    /// Does all its work on the first request only.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // On postback the controls keep their posted values, so rebinding and refilling here would
        // reset the user's selections and edits before btnSave_Click reads them.
        if (!IsPostBack)
        {
            // The back link carries the type filter only when the page was opened with one.
            if (Request.QueryString["type"] != null)
            {
                hlBack.NavigateUrl = "List.aspx?type=" + Request.QueryString["type"] + "&active=" + Request.QueryString["active"];
            }
            else
            {
                hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
            }

            hlSearch.NavigateUrl = "../Customer/Search.aspx";

            // Binds each list from a table, using the given text column, value column, filter and
            // sort. This must run before ddlFindByValue below, which can only select items that
            // already exist.
            SolneLia.Office.Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Order_List'", "ID", "asc");
            SolneLia.Office.Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Order_List'", "ID", "asc");
            SolneLia.Office.Sql.DropDownListBind(ddlExpress, "Sys_Express", "FullName", "pk_Express", "Visible=1", "FullName", "asc");

            if (Request.QueryString["id"] != null)// 编辑方式进入
            {
                // The query-string id is encrypted. The decrypted key is kept in ViewState so that
                // btnSave_Click can tell an edit from a new order on postback, while the links
                // below reuse the still-encrypted id unchanged.
                ViewState["pk_Order"] = Security.DecryptString(Request.QueryString["id"]);

                // Shows how many Order_Item rows belong to this order.
                int num = SolneLia.Office.Sql.GetResultCount("Order_Item", "fk_Order=" + ViewState["pk_Order"].ToString());
                lblCount.Text = num.ToString();
                hlAddProduct.Visible = true;
                hlAddProduct.NavigateUrl = "Item.aspx?orderId=" + Request.QueryString["id"] + "&active=143,144";
                hlAddContract.NavigateUrl = "../Contract/Edit.aspx?orderId=" + Request.QueryString["id"] + "&active=151,152";
                hlAddInvoice.NavigateUrl = "../Invoice/Edit.aspx?orderId=" + Request.QueryString["id"] + "&active=156,157";

                SolneLia.Office.Order.List order = new SolneLia.Office.Order.List();
                // Loads the stored order by its decrypted key; int.Parse needs the decrypted text
                // to be an integer.
                order.GetData(int.Parse(ViewState["pk_Order"].ToString()));

                //针对非管理员权限员工，仅允许编辑自己的，禁止编辑他人的订单。
                if (Session["UserID"].ToString() != order.fk_User.ToString() && SolneLia.Office.Sql.GetRolePower(int.Parse(Session["UserID"].ToString())) < 100)
                {
                    // Save is disabled only when both conditions hold: the user does not own the
                    // order and the role power is below 100. For example, user 7 with power 50
                    // opening an order of user 3 can view it but not save, while the owner or any
                    // user with power 100 or more can save.
                    btnSave.Enabled = false;
                }

                // Selects the list item whose value equals the stored id.
                SolneLia.Office.Sql.ddlFindByValue(ddlType, order.TypeID.ToString());
                SolneLia.Office.Sql.ddlFindByValue(ddlStatus, order.StatusID.ToString());

                SolneLia.Office.Sql.ddlFindByValue(ddlExpress, order.fk_Express.ToString());
                SolneLia.Office.Sql.ddlFindByValue(ddlSex, order.CustomerSex.ToString());

                // Only the customer's name is shown. The numeric id goes into txtReceiverID, which
                // the save handler reads back into fk_Customer.
                SolneLia.Office.Customer.List customer = new SolneLia.Office.Customer.List();
                customer.GetData(order.fk_Customer);
                txtReceiver.Text = customer.FullName;
                txtReceiverID.Text = order.fk_Customer.ToString();


                txtOrderNumber.Text = order.OrderNumber;
                txtTitle.Text = order.Title;
                txtRemark.Text = order.Remark;
                txtContact.Text = order.CustomerName;
                txtMobile.Text = order.CustomerPhone1;
                txtTEL.Text = order.CustomerPhone2;
                txtEmail.Text = order.CustomerEmail;
                txtQQ.Text = order.CustomerQQ;
                txtWechat.Text = order.CustomerWX;
                txtWangwang.Text = order.CustomerWW;
                txtCountry.Text = order.Country;
                txtProvince.Text = order.Province;
                txtCity.Text = order.City;
                txtCounty.Text = order.County;
                txtAddress.Text = order.Address;
                txtZipCode.Text = order.ZipCode;
                txtLogisticCode.Text = order.LogisticCode;
                // "N2" shows two decimals with group separators in the current culture, e.g.
                // 1234.5 becomes 1,234.50.
                txtFreight.Text = order.Freight.ToString("N2");
                txtPremium.Text = order.Premium.ToString("N2");
                txtContent.Text = order.Description;
                // PayDate is stored as text with a time; only the date part is shown here, and the
                // save handler appends " 00:00:00" again.
                txtPayDate.Text = DateTime.Parse(order.PayDate).ToString("yyyy-MM-dd");
                cbPay.Checked = order.IsPay;

                hlCustomer.Visible = true;
                // The customer id is encrypted again for the customer edit link, the same way this
                // page receives its own id.
                hlCustomer.NavigateUrl = "../Customer/Edit.aspx?id=" + Security.EncryptString(txtReceiverID.Text.Trim()) + "&active=121,122";

                SolneLia.Office.Sys.Express expo = new SolneLia.Office.Sys.Express();
                // Looks up the carrier selected above to get its ShortName for the tracking link.
                expo.GetData(int.Parse(ddlExpress.SelectedValue));
                string www = "../Express/Search.aspx?id=" + Request.QueryString["id"].ToString() + "&cid=" + expo.ShortName + "&code=" + txtLogisticCode.Text.Trim();
                // The whole relative URL is URL-encoded and then passed as a string argument, with
                // 1000 and 600, to the client-side openWin call.
                www = HttpUtility.UrlEncode(www);
                hlExpress.NavigateUrl = "javascript:openWin('" + www + "',1000,600)";

                Title = "订单编辑：" + txtTitle.Text.Trim();
            }
            else 
            {
                // For a new order, the number is the current time down to the second as 14 digits;
                // its uniqueness is checked only on save.
                txtOrderNumber.Text = DateTime.Now.ToString("yyyyMMddHHmmss");
                // The default pay date is one year from today.
                txtPayDate.Text = DateTime.Now.AddYears(1).ToString("yyyy-MM-dd");

                Title = "订单编辑";
            }
        }
    }
    #endregion
    #region 点击保存按钮提交事件
    /// <summary>
    /// Validates the form, then updates or inserts the order and returns to the list.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Order number and title are the only required fields.
        if (txtOrderNumber.Text.Trim() == "" || txtTitle.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写编号和标题");
            return;
        }
        else
        {
            // The id stays "0" for a new order. When editing, "pk_Order<>id" excludes the order
            // itself, so keeping its own number does not count as a duplicate.
            string id = "0";
            if (ViewState["pk_Order"] != null)
            {
                id = ViewState["pk_Order"].ToString();
            }
            if (SolneLia.Office.Sql.IsExist("Order_List", "OrderNumber", txtOrderNumber.Text.Trim(), "pk_Order<>" + id))
            {
                AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "订单编号已存在");
                return;
            }
            else
            {
                SolneLia.Office.Order.List order = new SolneLia.Office.Order.List();
                if (ViewState["pk_Order"] != null)
                {
                    // Reloading the stored record first means fields the form does not show, such
                    // as Amount, fk_Contract, fk_Invoice and CreateUser, keep their stored values
                    // when UpdateData writes the whole object back.
                    order.GetData(int.Parse(ViewState["pk_Order"].ToString()));

                    // The receiver id comes from a text box and is converted with ToInt rather
                    // than int.Parse.
                    order.fk_Customer = SolneLia.Office.String.ToInt(txtReceiverID.Text.Trim());
                    order.fk_Express = int.Parse(ddlExpress.SelectedValue);

                    order.TypeID = int.Parse(ddlType.SelectedValue);
                    order.StatusID = int.Parse(ddlStatus.SelectedValue);
                    
                    order.OrderNumber = txtOrderNumber.Text.Trim();
                    order.CustomerName = txtContact.Text.Trim();
                    order.CustomerSex = int.Parse(ddlSex.SelectedValue);
                    order.CustomerPhone1 = txtMobile.Text.Trim();
                    order.CustomerPhone2 = txtTEL.Text.Trim();
                    order.CustomerQQ = txtQQ.Text.Trim();
                    order.CustomerEmail = txtEmail.Text.Trim();
                    order.CustomerWX = txtWechat.Text.Trim();
                    order.CustomerWW = txtWangwang.Text.Trim();
                    order.ZipCode = txtZipCode.Text.Trim();
                    order.Country = txtCountry.Text.Trim();
                    order.Province = txtProvince.Text.Trim();
                    order.City = txtCity.Text.Trim();
                    order.County = txtCounty.Text.Trim();
                    order.Address = txtAddress.Text.Trim();

                    order.Title = txtTitle.Text.Trim();
                    order.Description = txtContent.Text.Trim();
                    order.Remark = txtRemark.Text.Trim();

                    order.Freight = SolneLia.Office.String.ToDecimal(txtFreight.Text.Trim());
                    order.Premium = SolneLia.Office.String.ToDecimal(txtPremium.Text.Trim());

                    order.LogisticCode = txtLogisticCode.Text.Trim();
                    // EndDate is reset to the current time on every save, in both branches.
                    order.EndDate = DateTime.Now.ToString();
                    order.IsPay = cbPay.Checked;
                    order.PayDate = txtPayDate.Text.Trim() + " 00:00:00";

                    // Records who changed the order; CreateUser and fk_User stay as loaded.
                    order.ModifyUser = int.Parse(Session["UserID"].ToString());
                    order.ModifyDate = DateTime.Now.ToString();

                    order.UpdateData(order.pk_Order);
                }
                else
                {
                    // New-order branch: every field is set explicitly, including defaults for
                    // fields the form does not show.
                    order.fk_Customer = SolneLia.Office.String.ToInt(txtReceiverID.Text.Trim());
                    order.fk_Express = int.Parse(ddlExpress.SelectedValue);
                    order.fk_Contract = 0;
                    order.fk_Invoice = 0;
                    // The owner and department come from the session. fk_User set here is what
                    // Page_Load later compares with the current user to allow editing.
                    order.fk_User = int.Parse(Session["UserID"].ToString());
                    order.fk_Department = int.Parse(Session["DepartmentID"].ToString());
                    order.TypeID = int.Parse(ddlType.SelectedValue);
                    order.StatusID = int.Parse(ddlStatus.SelectedValue);
                    
                    order.OrderNumber = txtOrderNumber.Text.Trim();
                    order.TrackingNumber = string.Empty;
                    order.CustomerName = txtContact.Text.Trim();
                    order.CustomerSex = int.Parse(ddlSex.SelectedValue);
                    order.CustomerPhone1 = txtMobile.Text.Trim();
                    order.CustomerPhone2 = txtTEL.Text.Trim();
                    order.CustomerQQ = txtQQ.Text.Trim();
                    order.CustomerEmail = txtEmail.Text.Trim();
                    order.CustomerWX = txtWechat.Text.Trim();
                    order.CustomerWW = txtWangwang.Text.Trim();
                    order.ZipCode = txtZipCode.Text.Trim();
                    order.Country = txtCountry.Text.Trim();
                    order.Province = txtProvince.Text.Trim();
                    order.City = txtCity.Text.Trim();
                    order.County = txtCounty.Text.Trim();
                    order.Address = txtAddress.Text.Trim();

                    order.Title = txtTitle.Text.Trim();
                    order.Description = txtContent.Text.Trim(); 
                    order.Remark = txtRemark.Text.Trim();
                    order.Note = string.Empty;

                    order.Freight = SolneLia.Office.String.ToDecimal(txtFreight.Text.Trim());
                    order.Premium = SolneLia.Office.String.ToDecimal(txtPremium.Text.Trim());
                    
                    // Amount starts at 0. AddInventory in SelectItem.aspx.cs later replaces it
                    // with the sum of this order's Order_Item amounts each time an item is added.
                    order.Amount = Convert.ToDecimal(0);
                    order.Gross = Convert.ToDecimal(0);
                    order.Currency = 0;

                    order.fk_Account = 0;
                    order.IsPay = cbPay.Checked;
                    order.PayDate = txtPayDate.Text.Trim() + " 00:00:00";
                    order.ShipmentDate = DateTime.Now.ToString();
                    order.ShipperCode = string.Empty;
                    order.LogisticCode = txtLogisticCode.Text.Trim();
                    order.LogisticInfo = string.Empty;
                    order.Comments = string.Empty;
                    order.IsAssess = false;
                    order.EndDate = DateTime.Now.ToString();
                    order.CreateUser = int.Parse(Session["UserID"].ToString());
                    order.CreateDate = DateTime.Now.ToString();
                    // ModifyUser is 0 until the first edit sets it.
                    order.ModifyUser = 0;
                    order.ModifyDate = DateTime.Now.ToString();

                    order.InsertData();
                }
                
                // Reached only after a successful update or insert. Only "active" is passed back,
                // not the type filter.
                Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
            }
        }
    }
    #endregion
    #region 点击取消按钮事件
    /// <summary>
    /// Leaves without saving anything typed on the form.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
    #endregion
}
