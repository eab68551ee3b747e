/*
 * Creates or edits a product category through a web form. On first load, an id in the query string
 * is passed through DecryptString and kept in ViewState, and the loaded Category fills the text
 * boxes and checkbox. With no id, the form starts empty with the visible box ticked. Saving
 * updates the stored record when ViewState holds a key and inserts a new one otherwise. Save and
 * cancel both return to Category.aspx and carry the active query value along.
 */
using System;
using System.Data;
using SolneLia.Api.Text;
using SolneLia.Api.File;
using SolneLia.Api.UI;
using SolneLia.Office;

public partial class Product_CategoryEdit : MyPage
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
        // Controls are filled only on first load, so a postback keeps what the user typed for
        // btnSave_Click to read.
        if (!IsPostBack)
        {
            hlBack.NavigateUrl = "Category.aspx?active=" + Request.QueryString["active"];
            if (Request.QueryString["id"] != null)
            {
                // ViewState carries the key across postbacks, which is how btnSave_Click tells an
                // edit from a new category.
                ViewState["pk_Category"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["id"]);
                SolneLia.Office.Product.Category cg = new SolneLia.Office.Product.Category();
                cg.GetData(int.Parse(ViewState["pk_Category"].ToString()));
                txtCategoryName.Text = cg.CategoryName;
                txtRemark.Text = cg.Remark;
                txtSortID.Text = cg.SortID.ToString();
                cbVisible.Checked = cg.Visible;
                Title = "产品分类编辑：" + txtCategoryName.Text.Trim();
            }
            else
            {
                cbVisible.Checked = true;
                Title = "产品分类编辑";
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // A blank or whitespace-only name shows an alert and returns before anything is loaded or
        // written.
        if (txtCategoryName.Text.Trim() == "")
        {
            this.AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写名称");
            return;
        }
        SolneLia.Office.Product.Category cg = new SolneLia.Office.Product.Category();
        if (ViewState["pk_Category"] != null)
        {
            // Loading first keeps fields the form does not show, such as ParentID and ImagePath,
            // at their stored values in cg before UpdateData.
            cg.GetData(int.Parse(ViewState["pk_Category"].ToString()));
            cg.CategoryName = txtCategoryName.Text.Trim();
            cg.Remark = txtRemark.Text.Trim();
            cg.SortID = SolneLia.Office.String.ToInt(txtSortID.Text.Trim());
            cg.Visible = cbVisible.Checked;
            cg.ModifyUser = int.Parse(Session["UserID"].ToString());
            cg.ModifyDate = DateTime.Now.ToString();
            cg.UpdateData(cg.pk_Category);
        }
        else
        {
            cg.CategoryName = txtCategoryName.Text.Trim();
            cg.Remark = txtRemark.Text.Trim();
            // With no parentId the category becomes top level with ParentID 0, the level that
            // BindClass in Product_Edit lists first.
            if (Request.QueryString["parentId"] != null)
            {
                cg.ParentID = int.Parse(SolneLia.Api.Text.Security.DecryptString(Request.QueryString["parentId"]));
            }
            else
            {
                cg.ParentID = 0;
            }
            cg.SortID = SolneLia.Office.String.ToInt(txtSortID.Text.Trim());
            cg.Visible = cbVisible.Checked;
            cg.ImagePath = string.Empty;
            cg.CreateUser = int.Parse(Session["UserID"].ToString());
            cg.CreateDate = DateTime.Now.ToString();
            cg.ModifyUser = 0;
            cg.ModifyDate = DateTime.Now.ToString();
            cg.InsertData();
        }
        Response.Redirect("Category.aspx?active=" + Request.QueryString["active"]);
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("Category.aspx?active=" + Request.QueryString["active"]);
    }

}
