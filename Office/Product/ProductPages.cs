/*
 * Four Web Forms pages manage products: editing a product, editing a product category, recording
 * stock coming in and going out, and listing categories as a tree. Each edit page decrypts an id
 * from the query string on first load and keeps it in ViewState. Its save handler then reads
 * ViewState to choose between updating that row and inserting a new one. The product edit page and
 * the stock page let a user change a product only when they own it or their role power is at least
 * 100. The product edit, category edit and category list pages carry the active query-string value
 * into their links and redirects.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Hosting;
using System.Web.Mobile;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


/// <summary>
/// Creates or edits one product. First load fills the lists and fields. Save checks the row limit,
/// the name and the permission, stores any uploaded image, then updates or inserts and redirects to
/// the list.
/// </summary>
public class Product_Edit : SolneLia.Api.UI.MyPage, System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// Receives the HTML built by ShowAlert when a save is refused, so the message appears on the
    /// same postback.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;
    
    protected System.Web.UI.WebControls.HyperLink hlBack;
    
    protected System.Web.UI.WebControls.Label Label9;
    
    protected System.Web.UI.WebControls.DropDownList ddlType;
    
    protected System.Web.UI.WebControls.Label Label30;
    
    protected System.Web.UI.WebControls.DropDownList ddlStatus;
    
    protected System.Web.UI.WebControls.Label Label1;
    
    protected System.Web.UI.WebControls.TextBox txtProductName;
    
    protected System.Web.UI.WebControls.Label Label29;
    
    protected System.Web.UI.WebControls.DropDownList ddlCategory;
    
    protected System.Web.UI.WebControls.Label Label3;
    
    protected System.Web.UI.WebControls.TextBox txtNumber;
    
    protected System.Web.UI.WebControls.Label Label5;
    
    protected System.Web.UI.WebControls.TextBox txtBarcode;
    
    protected System.Web.UI.WebControls.Label Label7;
    
    protected System.Web.UI.WebControls.TextBox txtModel;
    
    protected System.Web.UI.WebControls.Label Label2;
    
    protected System.Web.UI.WebControls.TextBox txtUnit;
    
    protected System.Web.UI.WebControls.Label Label4;
    
    protected System.Web.UI.WebControls.TextBox txtQty;
    
    protected System.Web.UI.WebControls.HyperLink hlInventory;
    
    protected System.Web.UI.WebControls.Label Label6;
    
    protected System.Web.UI.WebControls.TextBox txtTags;
    
    protected System.Web.UI.WebControls.Label Label8;
    
    protected System.Web.UI.WebControls.HyperLink hlSupplier;
    
    /// <summary>
    /// Shows the supplier's full name only; the save reads the supplier from txtReceiverID, not
    /// from this box.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtReceiver;
    
    /// <summary>
    /// Holds the supplier id that btnSave_Click stores as fk_Company.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtReceiverID;
    
    protected System.Web.UI.WebControls.HyperLink hlSearch;
    
    protected System.Web.UI.WebControls.Label Label19;
    
    protected System.Web.UI.WebControls.CheckBox cbSale;
    
    protected System.Web.UI.WebControls.Label Label31;
    
    protected System.Web.UI.WebControls.TextBox txtCustomerPrice;
    
    protected System.Web.UI.WebControls.Label Label32;
    
    protected System.Web.UI.WebControls.TextBox txtCostPrice;
    
    protected System.Web.UI.WebControls.Label Label33;
    
    protected System.Web.UI.WebControls.TextBox txtSpecialPrice;
    
    protected System.Web.UI.WebControls.Label Label10;
    
    protected System.Web.UI.WebControls.TextBox txtScore;
    
    protected global::Controls_KindEditor txtContent;
    
    protected System.Web.UI.WebControls.Label Label11;
    
    /// <summary>
    /// Shows the stored product image through Files.aspx, or the default picture when there is
    /// none.
    /// </summary>
    protected System.Web.UI.WebControls.Image imgPortrait;
    
    protected System.Web.UI.WebControls.FileUpload fuPortrait;
    
    protected System.Web.UI.WebControls.Button btnSave;
    
    protected System.Web.UI.WebControls.Button btnCancel;
    
    /// <summary>
    /// Setup runs only on the first request. On postbacks the controls keep their values from view
    /// state, and rebinding would append duplicate category items and overwrite what the user
    /// typed.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        if ((base.IsPostBack == false)) {
            // The categories must be bound before the stored category is selected below, or there
            // is no item to select.
            this.BindClass();
            this.hlBack.NavigateUrl = ("List.aspx?active=" + this.Request.QueryString["active"]);
            this.hlSearch.NavigateUrl = "../Supplier/Search.aspx";
            // Type and status lists come from the shared lookup tables, filtered to rows for
            // Product_List and ordered by ID; they are bound before the stored values are
            // selected.
            SolneLia.Office.Sql.DropDownListBind(this.ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName=\'Product_List\'", "ID", "asc");
            SolneLia.Office.Sql.DropDownListBind(this.ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName=\'Product_List\'", "ID", "asc");
            if ((this.Request.QueryString["id"] != null)) {
                // The id arrives encrypted. The decrypted text stays in ViewState so btnSave_Click
                // can tell an edit from a new product and reload the same row; int.Parse throws if
                // it is not a number.
                this.ViewState["pk_Product"] = SolneLia.Api.Text.Security.DecryptString(this.Request.QueryString["id"]);
                SolneLia.Office.Product.List product = new SolneLia.Office.Product.List();
                product.GetData(int.Parse(this.ViewState["pk_Product"].ToString()));
                this.hlInventory.ToolTip = product.ProductName;
                this.hlInventory.NavigateUrl = ("InventoryEdit.aspx?id=" + this.Request.QueryString["id"]);
                // Save is disabled for anyone who is neither the owner nor at role power 100 or
                // more. Example: user 7 opening a product of user 3 with power 50 gets a disabled
                // button; with power 100 it stays enabled.
                if (((this.Session["UserID"].ToString() != product.fk_User.ToString()) 
                            && (SolneLia.Office.Sql.GetRolePower(int.Parse(this.Session["UserID"].ToString())) < 100))) {
                    this.btnSave.Enabled = false;
                }
                SolneLia.Office.Sql.ddlFindByValue(this.ddlCategory, product.fk_Category.ToString());
                SolneLia.Office.Sql.ddlFindByValue(this.ddlType, product.TypeID.ToString());
                SolneLia.Office.Sql.ddlFindByValue(this.ddlStatus, product.StatusID.ToString());
                // The supplier row is loaded only to show its name; its id is written separately
                // into txtReceiverID.
                SolneLia.Office.Supplier.List supplier = new SolneLia.Office.Supplier.List();
                supplier.GetData(product.fk_Company);
                this.txtReceiver.Text = supplier.FullName;
                this.txtReceiverID.Text = product.fk_Company.ToString();
                this.txtProductName.Text = product.ProductName;
                this.txtNumber.Text = product.Number;
                this.txtBarcode.Text = product.Barcode;
                this.txtModel.Text = product.Model;
                this.txtUnit.Text = product.Unit;
                this.txtQty.Text = product.Qty.ToString();
                this.txtTags.Text = product.Tags;
                // Prices are shown with two decimals through the N2 format.
                this.txtCostPrice.Text = product.CostPrice.ToString("N2");
                this.txtCustomerPrice.Text = product.CustomerPrice.ToString("N2");
                this.txtSpecialPrice.Text = product.SpecialPrice.ToString("N2");
                this.cbSale.Checked = product.IsSale;
                this.txtContent.Text = product.Description;
                this.txtScore.Text = product.Score.ToString();
                this.hlSupplier.Visible = true;
                // The supplier id is encrypted again for the link, matching how the edit pages
                // expect their id parameter.
                this.hlSupplier.NavigateUrl = ("../Supplier/Edit.aspx?id=" + SolneLia.Api.Text.Security.EncryptString(this.txtReceiverID.Text.Trim()) + "&active=137,138");
                // An empty ImagePath is what the insert path stores when no file was uploaded, so
                // it selects the default picture.
                if ((product.ImagePath != "")) {
                    this.imgPortrait.ImageUrl = ("~/Files.aspx?image=" + SolneLia.Api.Text.Security.EncryptString(product.ImagePath) + "&cut=200,200");
                }
                else {
                    this.imgPortrait.ImageUrl = "~/Images/product.png";
                }
                this.Title = ("商品编辑：" + this.txtProductName.Text.Trim());
            }
            else {
                // New product: ViewState holds no pk_Product, so a later save takes the insert
                // path.
                this.imgPortrait.ImageUrl = "~/Images/product.png";
                this.Title = "商品编辑";
            }
        }
    }
    
    /// <summary>
    /// Fills ddlCategory with a placeholder whose value "0" is saved as fk_Category when nothing is
    /// chosen. Each visible top-level category follows, directly followed by all its visible
    /// descendants, depth first.
    /// </summary>
    private void BindClass() {
        this.ddlCategory.Items.Insert(0, new ListItem("选择分类", "0"));
        System.Data.DataTable dt = new System.Data.DataTable();
        // Only visible top-level rows are read; hidden categories and everything beneath them
        // never appear in the list.
        dt = SolneLia.Office.Sql.SqlQueryDS("select pk_Category,CategoryName from Product_Category where ParentID=0 and Visible=1").Tables[0];
        for (int i = 0; (i < dt.Rows.Count); i = (i + 1)) {
            ListItem li = new ListItem();
            li.Text = ("╋" + dt.Rows[i]["CategoryName"].ToString());
            li.Value = dt.Rows[i]["pk_Category"].ToString();
            this.ddlCategory.Items.Add(li);
            this.BindChild(dt.Rows[i]["pk_Category"].ToString(), "├──");
        }
    }
    
    /// <summary>
    /// Adds the children of ParentID and recurses into each one, so a whole subtree lands right
    /// under its parent item.
    /// </summary>
    private void BindChild(string ParentID, string separator) {
        System.Data.DataTable dt = new System.Data.DataTable();
        // ParentID is turned into a number by ToInt before it is joined into the SQL text.
        dt = SolneLia.Office.Sql.SqlQueryDS(("select pk_Category,CategoryName from Product_Category where ParentID=" 
                        + (SolneLia.Office.String.ToInt(ParentID) + " and Visible=1"))).Tables[0];
        for (int i = 0; (i < dt.Rows.Count); i = (i + 1)) {
            ListItem li = new ListItem();
            li.Text = (separator + dt.Rows[i]["CategoryName"].ToString());
            li.Value = dt.Rows[i]["pk_Category"].ToString();
            this.ddlCategory.Items.Add(li);
            // Each level adds "───" to the prefix. Example: root A, child B, grandchild C give
            // "╋A", "├──B", "├─────C".
            string intervalSize = (separator + "───");
            this.BindChild(dt.Rows[i]["pk_Category"].ToString(), intervalSize);
        }
    }
    
    /// <summary>
    /// Steps run in order: row limit, required name, permission on edits, file upload, then update
    /// or insert and redirect. Each refusal returns before anything is written.
    /// </summary>
    protected void btnSave_Click(object sender, System.EventArgs e) {
        // Counts every row in Product_List; once more than 10 exist, every save stops here, edits
        // included, and an alert with a link is shown.
        if ((SolneLia.Office.Sql.GetResultCount("Product_List", "1=1") > 10)) {
            this.AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "免费版商品限制为10个，请前往官网购买无限制版。<a href=\"http://vip.solnelia.com/\" target=\"_blank\">点击进入官" +
                    "网</a>");
            return;
        }
        // The name is the only required field; the other text boxes may be empty.
        if ((this.txtProductName.Text.Trim() == "")) {
            this.AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写商品名称");
            return;
        }
        SolneLia.Office.Product.List product = new SolneLia.Office.Product.List();
        // Repeats the first-load permission rule at save time. A refused user gets no message and
        // no redirect.
        if ((this.ViewState["pk_Product"] != null)) {
            product.GetData(int.Parse(this.ViewState["pk_Product"].ToString()));
            if (((this.Session["UserID"].ToString() != product.fk_User.ToString()) 
                        && (SolneLia.Office.Sql.GetRolePower(int.Parse(this.Session["UserID"].ToString())) < 100))) {
                return;
            }
        }
        // Files go under Product/ plus the user id, named by DateTimeString. The upload runs
        // before the branch so both paths can read IsUpload and OldFilePath.
        SolneLia.Api.File.Upload upload = new SolneLia.Api.File.Upload();
        upload.FilePath = ("Product/" + this.Session["UserID"].ToString());
        upload.FileName = SolneLia.Api.Text.Function.DateTimeString(true);
        upload.DoFileUpload(this.fuPortrait);
        // Update path. Only the form fields are copied over the reloaded row, so owner,
        // department, creator, Subtitle, Attribute, Freight and SortID keep their stored values.
        if ((this.ViewState["pk_Product"] != null)) {
            product.GetData(int.Parse(this.ViewState["pk_Product"].ToString()));
            product.TypeID = int.Parse(this.ddlType.SelectedValue);
            product.StatusID = int.Parse(this.ddlStatus.SelectedValue);
            product.fk_Category = int.Parse(this.ddlCategory.SelectedValue);
            product.ProductName = this.txtProductName.Text.Trim();
            product.Number = this.txtNumber.Text.Trim();
            product.Barcode = this.txtBarcode.Text.Trim();
            product.Model = this.txtModel.Text.Trim();
            product.Description = this.txtContent.Text.Trim();
            product.Tags = this.txtTags.Text.Trim();
            product.CostPrice = SolneLia.Office.String.ToDecimal(this.txtCostPrice.Text.Trim());
            product.CustomerPrice = SolneLia.Office.String.ToDecimal(this.txtCustomerPrice.Text.Trim());
            product.SpecialPrice = SolneLia.Office.String.ToDecimal(this.txtSpecialPrice.Text.Trim());
            product.Qty = SolneLia.Office.String.ToInt(this.txtQty.Text.Trim());
            product.Unit = this.txtUnit.Text.Trim();
            // Without a new upload the stored image path is kept rather than cleared.
            if (upload.IsUpload) {
                product.ImagePath = upload.OldFilePath;
            }
            product.Score = SolneLia.Office.String.ToInt(this.txtScore.Text.Trim());
            product.IsSale = this.cbSale.Checked;
            // The supplier comes from the id box as a number through ToInt.
            product.fk_Company = SolneLia.Office.String.ToInt(this.txtReceiverID.Text.Trim());
            product.ModifyUser = int.Parse(this.Session["UserID"].ToString());
            // Dates are stored as DateTime.Now text in the server's culture format.
            product.ModifyDate = System.DateTime.Now.ToString();
            product.UpdateData(product.pk_Product);
        }
        else {
            // Insert path. The owner and department come from session, and fields not on this form
            // get fixed defaults.
            product.fk_User = int.Parse(this.Session["UserID"].ToString());
            product.fk_Department = int.Parse(this.Session["DepartmentID"].ToString());
            product.TypeID = int.Parse(this.ddlType.SelectedValue);
            product.StatusID = int.Parse(this.ddlStatus.SelectedValue);
            product.fk_Category = int.Parse(this.ddlCategory.SelectedValue);
            product.ProductName = this.txtProductName.Text.Trim();
            product.Number = this.txtNumber.Text.Trim();
            product.Barcode = this.txtBarcode.Text.Trim();
            product.Model = this.txtModel.Text.Trim();
            product.Subtitle = string.Empty;
            product.Description = this.txtContent.Text.Trim();
            product.Attribute = string.Empty;
            product.Tags = this.txtTags.Text.Trim();
            product.CostPrice = SolneLia.Office.String.ToDecimal(this.txtCostPrice.Text.Trim());
            product.CustomerPrice = SolneLia.Office.String.ToDecimal(this.txtCustomerPrice.Text.Trim());
            product.SpecialPrice = SolneLia.Office.String.ToDecimal(this.txtSpecialPrice.Text.Trim());
            product.Qty = SolneLia.Office.String.ToInt(this.txtQty.Text.Trim());
            product.Unit = this.txtUnit.Text.Trim();
            product.Freight = 0;
            if (upload.IsUpload) {
                product.ImagePath = upload.OldFilePath;
            }
            else {
                // Storing an empty string makes the next load show the default picture.
                product.ImagePath = string.Empty;
            }
            product.SortID = 0;
            product.Score = SolneLia.Office.String.ToInt(this.txtScore.Text.Trim());
            product.IsSale = this.cbSale.Checked;
            product.fk_Company = SolneLia.Office.String.ToInt(this.txtReceiverID.Text.Trim());
            product.CreateUser = int.Parse(this.Session["UserID"].ToString());
            product.CreateDate = System.DateTime.Now.ToString();
            // ModifyUser 0 marks a row never modified, while ModifyDate starts equal to the
            // creation time.
            product.ModifyUser = 0;
            product.ModifyDate = System.DateTime.Now.ToString();
            product.InsertData();
        }
        // Returns to the list with the same active value the page was opened with.
        this.Response.Redirect(("List.aspx?active=" + this.Request.QueryString["active"]));
    }
    
    protected void btnCancel_Click(object sender, System.EventArgs e) {
        this.Response.Redirect(("List.aspx?active=" + this.Request.QueryString["active"]));
    }
    
    /// <summary>
    /// Hides the inherited member to hand back the profile typed as DefaultProfile; the cast throws
    /// if the context holds another profile type.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Hides the inherited member and returns the current context's application instance.
    /// </summary>
    protected new System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
}

/// <summary>
/// Creates or edits one category. A new category gets its parent from an encrypted parentId in the
/// query string, or becomes top level.
/// </summary>
public class Product_CategoryEdit : SolneLia.Api.UI.MyPage, System.Web.SessionState.IRequiresSessionState {
    
    protected System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;
    
    protected System.Web.UI.WebControls.HyperLink hlBack;
    
    protected System.Web.UI.WebControls.Label Label1;
    
    protected System.Web.UI.WebControls.TextBox txtCategoryName;
    
    protected System.Web.UI.WebControls.Label Label3;
    
    protected System.Web.UI.WebControls.TextBox txtRemark;
    
    protected System.Web.UI.WebControls.Label Label4;
    
    protected System.Web.UI.WebControls.TextBox txtSortID;
    
    protected System.Web.UI.WebControls.Label Label6;
    
    protected System.Web.UI.WebControls.CheckBox cbVisible;
    
    protected System.Web.UI.WebControls.Button btnSave;
    
    protected System.Web.UI.WebControls.Button btnCancel;
    
    protected void Page_Load(object sender, System.EventArgs e) {
        if ((base.IsPostBack == false)) {
            this.hlBack.NavigateUrl = ("Category.aspx?active=" + this.Request.QueryString["active"]);
            if ((this.Request.QueryString["id"] != null)) {
                // The decrypted id in ViewState is what makes btnSave_Click update instead of
                // insert.
                this.ViewState["pk_Category"] = SolneLia.Api.Text.Security.DecryptString(this.Request.QueryString["id"]);
                SolneLia.Office.Product.Category cate = new SolneLia.Office.Product.Category();
                cate.GetData(int.Parse(this.ViewState["pk_Category"].ToString()));
                this.txtCategoryName.Text = cate.CategoryName;
                this.txtRemark.Text = cate.Remark;
                this.txtSortID.Text = cate.SortID.ToString();
                this.cbVisible.Checked = cate.Visible;
                this.Title = ("商品分类编辑：" + this.txtCategoryName.Text.Trim());
            }
            else {
                // New categories start visible; BindClass on the product page lists only visible
                // ones.
                this.cbVisible.Checked = true;
                this.Title = "商品分类编辑";
            }
        }
    }
    
    /// <summary>
    /// Validates the name, then updates the loaded category or inserts a new one, and returns to
    /// Category.aspx.
    /// </summary>
    protected void btnSave_Click(object sender, System.EventArgs e) {
        if ((this.txtCategoryName.Text.Trim() == "")) {
            this.AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写名称");
            return;
        }
        SolneLia.Office.Product.Category cate = new SolneLia.Office.Product.Category();
        if ((this.ViewState["pk_Category"] != null)) {
            // The update leaves ParentID, ImagePath and the creator fields as stored, so this page
            // never moves a category to another parent.
            cate.GetData(int.Parse(this.ViewState["pk_Category"].ToString()));
            cate.CategoryName = this.txtCategoryName.Text.Trim();
            cate.Remark = this.txtRemark.Text.Trim();
            cate.SortID = SolneLia.Office.String.ToInt(this.txtSortID.Text.Trim());
            cate.Visible = this.cbVisible.Checked;
            cate.ModifyUser = int.Parse(this.Session["UserID"].ToString());
            cate.ModifyDate = System.DateTime.Now.ToString();
            cate.UpdateData(cate.pk_Category);
        }
        else {
            cate.CategoryName = this.txtCategoryName.Text.Trim();
            cate.Remark = this.txtRemark.Text.Trim();
            // parentId comes encrypted from the add link on the category list. Without it the
            // category is top level, with ParentID 0.
            if ((this.Request.QueryString["parentId"] != null)) {
                cate.ParentID = int.Parse(SolneLia.Api.Text.Security.DecryptString(this.Request.QueryString["parentId"]));
            }
            else {
                cate.ParentID = 0;
            }
            cate.SortID = SolneLia.Office.String.ToInt(this.txtSortID.Text.Trim());
            cate.Visible = this.cbVisible.Checked;
            cate.ImagePath = string.Empty;
            cate.CreateUser = int.Parse(this.Session["UserID"].ToString());
            cate.CreateDate = System.DateTime.Now.ToString();
            cate.ModifyUser = 0;
            cate.ModifyDate = System.DateTime.Now.ToString();
            cate.InsertData();
        }
        this.Response.Redirect(("Category.aspx?active=" + this.Request.QueryString["active"]));
    }
    
    protected void btnCancel_Click(object sender, System.EventArgs e) {
        this.Response.Redirect(("Category.aspx?active=" + this.Request.QueryString["active"]));
    }
    
    protected new System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected new System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
}

/// <summary>
/// Records stock movements for one product. Adding or removing changes the product's Qty and writes
/// an Inventory row with the signed amount and the resulting balance.
/// </summary>
public class Product_InventoryEdit : SolneLia.Api.UI.MyPage, System.Web.SessionState.IRequiresSessionState {
    
    protected System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;
    
    protected System.Web.UI.WebControls.Label lblTitle;
    
    protected System.Web.UI.WebControls.Label Label2;
    
    protected System.Web.UI.WebControls.TextBox txtQty;
    
    protected System.Web.UI.WebControls.Label Label1;
    
    protected System.Web.UI.WebControls.TextBox txtRemark;
    
    protected System.Web.UI.WebControls.Button btnGet;
    
    protected System.Web.UI.WebControls.Button btnPost;
    
    /// <summary>
    /// Only on the first load with an id; the handlers below read the product id back from
    /// ViewState.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        if (((base.IsPostBack == false) 
                    && (this.Request.QueryString["id"] != null))) {
            this.ViewState["pk_Product"] = SolneLia.Api.Text.Security.DecryptString(this.Request.QueryString["id"]);
            SolneLia.Office.Product.List product = new SolneLia.Office.Product.List();
            product.GetData(int.Parse(this.ViewState["pk_Product"].ToString()));
            this.lblTitle.Text = product.ProductName;
        }
    }
    
    /// <summary>
    /// Adds stock. Example: stock 5, input 3 gives Qty 8 and a movement of +3 with balance 8.
    /// </summary>
    protected void btnGet_Click(object sender, System.EventArgs e) {
        int qty = SolneLia.Office.String.ToInt(this.txtQty.Text.Trim());
        // Zero or negative input is rejected with a browser alert before anything is loaded.
        if ((qty <= 0)) {
            SolneLia.Api.UI.Script.RunScript(this, "alert(\'请输入有效数字\')");
            return;
        }
        SolneLia.Office.Product.List product = new SolneLia.Office.Product.List();
        product.GetData(int.Parse(this.ViewState["pk_Product"].ToString()));
        // Refused users get no message; nothing is written.
        if ((this.MayChangeStock(product) == false)) {
            return;
        }
        // The product row is updated first, then the movement record is written with the new
        // balance.
        int new_product_qty = product.Qty;
        new_product_qty = (new_product_qty + qty);
        product.Qty = new_product_qty;
        product.UpdateData(product.pk_Product);
        this.AddInventory(0, new_product_qty);
        // Passes the new balance to the page's setQty script so the shown stock changes without a
        // reload.
        SolneLia.Api.UI.Script.RunScript(this, ("setQty(\'" + (new_product_qty.ToString() + "\')")));
    }
    
    /// <summary>
    /// Removes stock. Example: stock 5, input 3 gives 2 and a movement of -3; input 8 would give -3
    /// and is refused.
    /// </summary>
    protected void btnPost_Click(object sender, System.EventArgs e) {
        int qty = SolneLia.Office.String.ToInt(this.txtQty.Text.Trim());
        if ((qty <= 0)) {
            SolneLia.Api.UI.Script.RunScript(this, "alert(\'请输入有效数字\')");
            return;
        }
        SolneLia.Office.Product.List product = new SolneLia.Office.Product.List();
        product.GetData(int.Parse(this.ViewState["pk_Product"].ToString()));
        if ((this.MayChangeStock(product) == false)) {
            return;
        }
        int new_product_qty = product.Qty;
        new_product_qty = (new_product_qty - qty);
        // Stock may not go below zero; nothing is written in that case.
        if ((new_product_qty < 0)) {
            SolneLia.Api.UI.Script.RunScript(this, "alert(\'库存不足\')");
            return;
        }
        product.Qty = new_product_qty;
        product.UpdateData(product.pk_Product);
        this.AddInventory(1, new_product_qty);
        SolneLia.Api.UI.Script.RunScript(this, ("setQty(\'" + (new_product_qty.ToString() + "\')")));
    }
    
    // the product's owner, or a user of full role power, as on the edit page
    private bool MayChangeStock(SolneLia.Office.Product.List product) {
        // Ids are compared as strings, and role power is looked up only when the user is not the
        // owner.
        return ((this.Session["UserID"].ToString() == product.fk_User.ToString()) 
                    || (SolneLia.Office.Sql.GetRolePower(int.Parse(this.Session["UserID"].ToString())) >= 100));
    }
    
    /// <summary>
    /// typeId 0 records stock in; any other value records stock out with a negative Qty. The qty
    /// parameter is the balance after the change, while the moved amount is read again from txtQty.
    /// </summary>
    private void AddInventory(int typeId, int qty) {
        SolneLia.Office.Product.Inventory inventory = new SolneLia.Office.Product.Inventory();
        inventory.fk_Product = int.Parse(this.ViewState["pk_Product"].ToString());
        inventory.fk_User = int.Parse(this.Session["UserID"].ToString());
        inventory.fk_Department = int.Parse(this.Session["DepartmentID"].ToString());
        inventory.TypeID = typeId;
        inventory.StatusID = 0;
        inventory.Title = string.Empty;
        inventory.Description = string.Empty;
        if ((typeId == 0)) {
            inventory.Qty = SolneLia.Office.String.ToInt(this.txtQty.Text.Trim());
        }
        else {
            inventory.Qty = -SolneLia.Office.String.ToInt(this.txtQty.Text.Trim());
        }
        inventory.InventoryQty = qty;
        inventory.DoDate = System.DateTime.Now.ToString();
        inventory.Remark = this.txtRemark.Text.Trim();
        inventory.CreateUser = int.Parse(this.Session["UserID"].ToString());
        inventory.CreateDate = System.DateTime.Now.ToString();
        inventory.ModifyUser = 0;
        inventory.ModifyDate = System.DateTime.Now.ToString();
        inventory.InsertData();
    }
    
    protected new System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected new System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
}

/// <summary>
/// Lists all categories as a tree grid with keyword search, edit and add-child links, and delete,
/// move-up and move-down commands per row.
/// </summary>
public class Product_Category : SolneLia.Api.UI.MyPage, System.Web.SessionState.IRequiresSessionState {
    
    protected System.Web.UI.WebControls.HyperLink hlAdd;
    
    protected System.Web.UI.WebControls.TextBox txtKeyword;
    
    protected System.Web.UI.WebControls.LinkButton lnbSearch;
    
    protected System.Web.UI.WebControls.GridView GridView1;
    
    protected void Page_Load(object sender, System.EventArgs e) {
        if ((base.IsPostBack == false)) {
            this.hlAdd.NavigateUrl = ("CategoryEdit.aspx?active=" + this.Request.QueryString["active"]);
            // null means no filter, so every category is listed.
            this.GridBind(null);
            this.Title = "商品分类";
        }
    }
    
    protected void lnbSearch_Click(object sender, System.EventArgs e) {
        // The keyword passes through CheckSql.Filter before it is placed inside the LIKE pattern.
        string keyword = SolneLia.Api.Text.CheckSql.Filter(this.txtKeyword.Text.Trim());
        this.GridBind(("CategoryName like \'%" + (keyword + "%\'")));
    }
    
    /// <summary>
    /// Binds Product_Category as a tree using pk_Category and ParentID. OrderByType carries the
    /// rest of the ordering after ParentID: SortID, then pk_Category, all ascending.
    /// </summary>
    private void GridBind(string where) {
        SolneLia.Office.Sql sql = new SolneLia.Office.Sql();
        sql.TableName = "Product_Category";
        sql.OrderByKey = "ParentID";
        sql.OrderByType = "asc,SortID asc,pk_Category asc";
        sql.Where = where;
        sql.pk_ID = "pk_Category";
        sql.ParentID = "ParentID";
        sql.TreeGridBind(this.GridView1);
    }
    
    /// <summary>
    /// Builds per-row links from the hidden id label and marks top-level rows.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e) {
        if ((e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)) {
            // The id is encrypted once and used for both the edit link and the add-child link.
            string id = SolneLia.Api.Text.Security.EncryptString(((Label)(e.Row.FindControl("lblID"))).Text);
            ((HyperLink)(e.Row.FindControl("gvEdit"))).NavigateUrl = ("CategoryEdit.aspx?id=" + (id + ("&active=" + this.Request.QueryString["active"])));
            // Top-level rows get the parent CSS class, and their ParentID of 0 is hidden.
            if ((((Label)(e.Row.FindControl("lblParentID"))).Text == "0")) {
                e.Row.CssClass = "parent";
                ((Label)(e.Row.FindControl("lblParentID"))).Visible = false;
            }
            ((HyperLink)(e.Row.FindControl("gvAdd"))).Visible = true;
            ((HyperLink)(e.Row.FindControl("gvAdd"))).NavigateUrl = ("CategoryEdit.aspx?parentId=" + (id + ("&active=" + this.Request.QueryString["active"])));
            SolneLia.Office.String.ShowDel(e);
        }
    }
    
    /// <summary>
    /// Hands the names of the three row command buttons to SetDataRow as each row is created.
    /// </summary>
    protected void GridView1_RowCreated(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e) {
        string[] buttons = new string[] {
                "gvUp",
                "gvDown",
                "gvDelete"};
        SolneLia.Api.UI.AdminGridView.SetDataRow(e, buttons);
    }
    
    /// <summary>
    /// CommandArgument is the row index, used to read that row's id label.
    /// </summary>
    protected void GridView1_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e) {
        SolneLia.Office.Product.Category cate = new SolneLia.Office.Product.Category();
        int index = System.Convert.ToInt32(e.CommandArgument);
        if ((e.CommandName == "_delete")) {
            cate.DeleteData(int.Parse(((Label)(this.GridView1.Rows[index].FindControl("lblID"))).Text));
        }
        if ((e.CommandName == "_up")) {
            // SetSortID moves the row one place with -1 for up and 1 for down.
            SolneLia.Office.Sql.SetSortID("Product_Category", "pk_Category", ((Label)(this.GridView1.Rows[index].FindControl("lblID"))).Text, -1);
        }
        if ((e.CommandName == "_down")) {
            SolneLia.Office.Sql.SetSortID("Product_Category", "pk_Category", ((Label)(this.GridView1.Rows[index].FindControl("lblID"))).Text, 1);
        }
        // Rebinds with no filter after any command, so an active search is dropped.
        this.GridBind(null);
    }
    
    protected new System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected new System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
}
