/*
 * Creates or edits a product through a web form. On first load it fills a category dropdown as an
 * indented tree and binds the status choices. When an id is given, it loads the product and its
 * supplier into the controls and disables saving for a user who is neither the owner nor at role
 * power 100. btnSave_Click repeats that check, runs an optional image upload, and then updates the
 * loaded product or inserts one owned by the session user and department. Saving and cancelling
 * both return to List.aspx with the active query value.
 */
using System;
using System.Data;
using SolneLia.Api.Text;
using SolneLia.Api.File;
using SolneLia.Api.UI;
using SolneLia.Office;

public partial class Product_Edit : MyPage
{
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected new System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Filling only on first load keeps the user's entries intact for btnSave_Click on
        // postback.
        if (!IsPostBack)
        {
            BindClass();
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
            hlSearch.NavigateUrl = "../Supplier/Search.aspx";
            SolneLia.Office.Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Product_List'", "ID", "asc");
            if (Request.QueryString["id"] != null)
            {
                ViewState["pk_Product"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["id"]);
                SolneLia.Office.Product.List ls = new SolneLia.Office.Product.List();
                ls.GetData(int.Parse(ViewState["pk_Product"].ToString()));
                hlInventory.ToolTip = ls.ProductName;
                hlInventory.NavigateUrl = "InventoryEdit.aspx?id=" + Request.QueryString["id"];
                // Saving is blocked unless the session user is the product's fk_User or has role
                // power of at least 100. For example, power 99 passes only for the owner, while
                // power 100 passes for anyone. The ids are compared as strings.
                if (Session["UserID"].ToString() != ls.fk_User.ToString() && SolneLia.Office.Sql.GetRolePower(int.Parse(Session["UserID"].ToString())) < 100)
                {
                    btnSave.Enabled = false;
                }
                // These selections depend on BindClass and DropDownListBind having filled both
                // lists earlier in this method.
                SolneLia.Office.Sql.ddlFindByValue(this.ddlCategory, ls.fk_Category.ToString());
                SolneLia.Office.Sql.ddlFindByValue(this.ddlStatus, ls.StatusID.ToString());
                SolneLia.Office.Supplier.List Supplier = new SolneLia.Office.Supplier.List();
                Supplier.GetData(ls.fk_Company);
                txtReceiver.Text = Supplier.FullName;
                txtReceiverID.Text = ls.fk_Company.ToString();
                txtProductName.Text = ls.ProductName;
                txtNumber.Text = ls.Number;
                txtBarcode.Text = ls.Barcode;
                txtModel.Text = ls.Model;
                txtUnit.Text = ls.Unit;
                txtQty.Text = ls.Qty.ToString();
                txtTags.Text = ls.Tags;
                // N2 shows two decimals with group separators, so 1234.5 appears as 1,234.50 in an
                // English culture; saving reads the value back through ToDecimal.
                txtCostPrice.Text = ls.CostPrice.ToString("N2");
                txtCustomerPrice.Text = ls.CustomerPrice.ToString("N2");
                txtSpecialPrice.Text = ls.SpecialPrice.ToString("N2");
                cbSale.Checked = ls.IsSale;
                txtContent.Text = ls.Description;
                hlSupplier.Visible = true;
                hlSupplier.NavigateUrl = "../Supplier/Edit.aspx?id=" + SolneLia.Api.Text.Security.EncryptString(txtReceiverID.Text.Trim()) + "&active=137,138";
                // A product with no stored image shows the default picture; otherwise Files.aspx
                // serves the path, passed through EncryptString, with cut=200,200.
                if (ls.ImagePath != "")
                {
                    imgPortrait.ImageUrl = "~/Files.aspx?image=" + SolneLia.Api.Text.Security.EncryptString(ls.ImagePath) + "&cut=200,200";
                }
                else
                {
                    imgPortrait.ImageUrl = "~/Images/product.png";
                }
                Title = "产品编辑：" + txtProductName.Text.Trim();
            }
            else
            {
                imgPortrait.ImageUrl = "~/Images/product.png";
                Title = "产品编辑";
            }
        }
    }
    /// <summary>
    /// The first item is 选择分类 with value 0. It is followed by each visible top-level category
    /// (ParentID 0), marked with ╋, and directly beneath each one come its visible descendants
    /// through BindChild. Children of a hidden category are never reached.
    /// </summary>
    private void BindClass()
    {
        ddlCategory.Items.Insert(0, new System.Web.UI.WebControls.ListItem("选择分类", "0"));
        DataTable dtTopCategory = new DataTable();
        dtTopCategory = SolneLia.Office.Sql.SqlQueryDS("select pk_Category,CategoryName from Product_Category where ParentID=0 and Visible=1").Tables[0];
        for (int i = 0; i < dtTopCategory.Rows.Count; i++)
        {
            System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem();
            item.Text = "╋" + dtTopCategory.Rows[i]["CategoryName"].ToString();
            item.Value = dtTopCategory.Rows[i]["pk_Category"].ToString();
            ddlCategory.Items.Add(item);
            BindChild(dtTopCategory.Rows[i]["pk_Category"].ToString(), "├──");
        }
    }
    /// <summary>
    /// Each visible child is added right after its parent, and the method then recurses into it, so
    /// the list is depth first. Children get ├──, grandchildren get ├─────, and each deeper level
    /// adds another ───. int.Parse turns the id back into a number before it goes into the query
    /// text.
    /// </summary>
    private void BindChild(string ParentID, string separator)
    {
        DataTable dtChildCategory = new DataTable();
        dtChildCategory = SolneLia.Office.Sql.SqlQueryDS("select pk_Category,CategoryName from Product_Category where ParentID=" + int.Parse(ParentID).ToString() + " and Visible=1").Tables[0];
        for (int i = 0; i < dtChildCategory.Rows.Count; i++)
        {
            System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem();
            item.Text = separator + dtChildCategory.Rows[i]["CategoryName"].ToString();
            item.Value = dtChildCategory.Rows[i]["pk_Category"].ToString();
            ddlCategory.Items.Add(item);
            string separatorNo = separator + "───";
            BindChild(dtChildCategory.Rows[i]["pk_Category"].ToString(), separatorNo);
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (txtProductName.Text.Trim() == "")
        {
            this.AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写产品名称");
            return;
        }
        SolneLia.Office.Product.List ls = new SolneLia.Office.Product.List();
        if (ViewState["pk_Product"] != null)
        {
            ls.GetData(int.Parse(ViewState["pk_Product"].ToString()));
            // This is the same owner-or-power-100 rule as in Page_Load. If it fails, the method
            // returns before the upload, so nothing is written.
            if (Session["UserID"].ToString() != ls.fk_User.ToString() && SolneLia.Office.Sql.GetRolePower(int.Parse(Session["UserID"].ToString())) < 100)
            {
                btnSave.Enabled = false;
                return;
            }
        }
        // The upload runs for both edit and insert, under Product/ followed by the user id, with a
        // name from DateTimeString(true). ImagePath takes OldFilePath only when IsUpload is set,
        // so an edit without a new file keeps the loaded path.
        Upload up = new Upload();
        up.FilePath = "Product/" + Session["UserID"].ToString();
        up.FileName = SolneLia.Api.Text.Function.DateTimeString(true);
        up.DoFileUpload(fuPortrait);
        if (ViewState["pk_Product"] != null)
        {
            ls.StatusID = int.Parse(this.ddlStatus.SelectedValue);
            // Leaving the list at 选择分类 saves fk_Category as 0.
            ls.fk_Category = int.Parse(this.ddlCategory.SelectedValue);
            ls.ProductName = txtProductName.Text.Trim();
            ls.Number = txtNumber.Text.Trim();
            ls.Barcode = txtBarcode.Text.Trim();
            ls.Model = txtModel.Text.Trim();
            ls.Description = txtContent.Text.Trim();
            ls.Tags = txtTags.Text.Trim();
            ls.CostPrice = SolneLia.Office.String.ToDecimal(txtCostPrice.Text.Trim());
            ls.CustomerPrice = SolneLia.Office.String.ToDecimal(txtCustomerPrice.Text.Trim());
            ls.SpecialPrice = SolneLia.Office.String.ToDecimal(txtSpecialPrice.Text.Trim());
            ls.Qty = SolneLia.Office.String.ToInt(txtQty.Text.Trim());
            ls.Unit = txtUnit.Text.Trim();
            if (up.IsUpload)
            {
                ls.ImagePath = up.OldFilePath;
            }
            ls.IsSale = cbSale.Checked;
            ls.fk_Company = SolneLia.Office.String.ToInt(txtReceiverID.Text.Trim());
            ls.ModifyUser = int.Parse(Session["UserID"].ToString());
            ls.ModifyDate = DateTime.Now.ToString();
            ls.UpdateData(ls.pk_Product);
        }
        else
        {
            // New products belong to the session user, and fk_User is the value the owner checks
            // compare against.
            ls.fk_User = int.Parse(Session["UserID"].ToString());
            ls.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            ls.TypeID = 0;
            ls.StatusID = int.Parse(this.ddlStatus.SelectedValue);
            ls.fk_Category = int.Parse(this.ddlCategory.SelectedValue);
            ls.ProductName = txtProductName.Text.Trim();
            ls.Number = txtNumber.Text.Trim();
            ls.Barcode = txtBarcode.Text.Trim();
            ls.Model = txtModel.Text.Trim();
            ls.Subtitle = string.Empty;
            ls.Description = txtContent.Text.Trim();
            ls.Attribute = string.Empty;
            ls.Tags = txtTags.Text.Trim();
            ls.CostPrice = SolneLia.Office.String.ToDecimal(txtCostPrice.Text.Trim());
            ls.CustomerPrice = SolneLia.Office.String.ToDecimal(txtCustomerPrice.Text.Trim());
            ls.SpecialPrice = SolneLia.Office.String.ToDecimal(txtSpecialPrice.Text.Trim());
            ls.Qty = SolneLia.Office.String.ToInt(txtQty.Text.Trim());
            ls.Unit = txtUnit.Text.Trim();
            ls.Freight = 0;
            // Without an upload, a new product gets an empty ImagePath, which Page_Load later
            // shows as product.png.
            if (up.IsUpload)
            {
                ls.ImagePath = up.OldFilePath;
            }
            else
            {
                ls.ImagePath = string.Empty;
            }
            ls.SortID = 0;
            ls.Score = 0;
            ls.IsSale = cbSale.Checked;
            ls.fk_Company = SolneLia.Office.String.ToInt(txtReceiverID.Text.Trim());
            ls.CreateUser = int.Parse(Session["UserID"].ToString());
            ls.CreateDate = DateTime.Now.ToString();
            ls.ModifyUser = 0;
            ls.ModifyDate = DateTime.Now.ToString();
            ls.InsertData();
        }
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }

}
