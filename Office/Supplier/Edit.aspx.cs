/*
 * Creates or updates one supplier record. On the first request it builds the back link and binds
 * the type and status lists. If an encrypted "id" is in the query string, it decrypts the id into
 * ViewState["pk_Supplier"], loads the record through List.GetData and fills the form; otherwise it
 * defaults the end and alert dates to one year ahead. On save, the presence of
 * ViewState["pk_Supplier"] chooses the path: an update reloads the stored record, overwrites it
 * with the form fields and calls UpdateData, while an insert sets the owner, department, creator
 * and blank defaults before InsertData. Save and Cancel both redirect to List.aspx carrying the
 * "active" query value.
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
using SolneLia.Office;
using SolneLia.Office.Supplier;
using String = SolneLia.Office.String;

public partial class Supplier_Edit : SolneLia.Api.UI.MyPage
{
    #region 
    /// <summary>
    /// Setup runs only on the initial request, because postbacks restore control values from view
    /// state and refilling them here would overwrite the user's edits.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["type"] != null)
            {
                // The "type" and "active" query values are passed through unchanged, so the list
                // page gets back the same parameters it linked with.
                hlBack.NavigateUrl = "List.aspx?type=" + Request.QueryString["type"] + "&active=" + Request.QueryString["active"];
            }
            else
            {
                hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
            }

            // Both lists are filtered on TableName='Customer_List' and sorted by ID ascending.
            // They must be bound before the ddlFindByValue calls below can select the stored
            // values.
            Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Customer_List'", "ID", "asc");
            Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Customer_List'", "ID", "asc");

            if (Request.QueryString["id"] != null)
            {
                // The decrypted key survives postbacks in ViewState, and its presence later
                // switches btnSave_Click into update mode.
                ViewState["pk_Supplier"] = Security.DecryptString(Request.QueryString["id"]);

                List cls = new List();
                // int.Parse throws if the decrypted text is not an integer, so a malformed id
                // fails the page here.
                cls.GetData(int.Parse(ViewState["pk_Supplier"].ToString()));

                // Only the record's owner (fk_User) or a user whose role power is at least 100 can
                // save; anyone else still sees the filled form, but with Save disabled. Example:
                // user 8 with power 50 opening a record owned by user 7 gets a disabled button.
                if (Session["UserID"].ToString() != cls.fk_User.ToString() &&
                    Sql.GetRolePower(int.Parse(Session["UserID"].ToString())) < 100)
                {
                    btnSave.Enabled = false;
                }

                Sql.ddlFindByValue(ddlType, cls.TypeID.ToString());
                Sql.ddlFindByValue(ddlStatus, cls.StatusID.ToString());
                Sql.ddlFindByValue(ddlSupplierLevel, cls.SupplierLevel);

                txtFullName.Text = cls.FullName;
                txtShortName.Text = cls.ShortName;

                txtSupplierType.Text = cls.SupplierType;
                txtSupplierProperty.Text = cls.SupplierProperty;
                txtSupplierState.Text = cls.SupplierState;
                txtSupplierSource.Text = cls.SupplierSource;
                txtIndustry.Text = cls.Industry;
                txtNature.Text = cls.Nature;
                txtEmployeNum.Text = cls.EmployeNum;
                txtLicense.Text = cls.License;
                txtTags.Text = cls.Tags;

                txtContact.Text = cls.Contact;
                txtWebsite.Text = cls.Website;
                txtEmail.Text = cls.Email;
                txtTEL.Text = cls.TEL;
                txtMobile.Text = cls.Mobile;
                txtFax.Text = cls.Fax;
                txtWechat.Text = cls.Wechat;
                txtQQ.Text = cls.QQ;
                txtWangwang.Text = cls.Wangwang;

                txtZipCode.Text = cls.ZipCode;
                txtCountry.Text = cls.Country;
                txtProvince.Text = cls.Province;
                txtCity.Text = cls.City;
                txtCounty.Text = cls.County;
                txtAddress.Text = cls.Address;

                txtRemark.Text = cls.Remark;
                txtContent.Text = cls.Description;

                // EndDate is held as a string and shown as yyyy-MM-dd; DateTime.Parse throws if
                // the stored text is not a valid date. Save appends " 00:00:00", so the value
                // round-trips as "yyyy-MM-dd 00:00:00".
                txtEndDate.Text = DateTime.Parse(cls.EndDate).ToString("yyyy-MM-dd");

                txtAlertDate.Text = DateTime.Parse(cls.AlertDate).ToString("yyyy-MM-dd");
                txtAlertInfo.Text = cls.AlertInfo;
                cbAlert.Checked = cls.IsAlert;

                Title = "供应商编辑：" + txtFullName.Text.Trim();
            }
            else
            {
                // For a new supplier, both the end date and the alert date default to one year
                // from today.
                txtEndDate.Text = DateTime.Now.AddYears(1).ToString("yyyy-MM-dd");
                txtAlertDate.Text = DateTime.Now.AddYears(1).ToString("yyyy-MM-dd");
                Title = "供应商编辑";
            }
        }
    }

    /// <summary>
    /// Validation runs in order: first a non-empty name, then a unique name. Each failure shows an
    /// alert and returns without saving.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (txtFullName.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = String.ShowAlert("danger", "请填写供应商名称");
            return;
        }

        // For a new record pk_ID stays "0", so the check excludes only a row whose key is 0. When
        // editing key 15 the clause is "pk_Supplier<>15", which lets a record keep its own name.
        string pk_ID = "0";
        if (ViewState["pk_Supplier"] != null)
        {
            pk_ID = ViewState["pk_Supplier"].ToString();
        }

        // Uniqueness is tested against FullName in Supplier_List, using the trimmed text.
        if (Sql.IsExist("Supplier_List", "FullName", txtFullName.Text.Trim(), "pk_Supplier<>" + pk_ID))
        {
            AlertDiv.InnerHtml = String.ShowAlert("danger", "供应商名称已存在");
            return;
        }

        List cls = new List();

        if (ViewState["pk_Supplier"] != null)
        {
            // The stored record is loaded first so that fields without form controls, such as
            // owner, creator, Weibo, ImagePath and StartDate, keep their saved values when
            // UpdateData writes the object back.
            cls.GetData(int.Parse(ViewState["pk_Supplier"].ToString()));

            cls.TypeID = int.Parse(ddlType.SelectedValue);
            cls.StatusID = int.Parse(ddlStatus.SelectedValue);

            cls.FullName = txtFullName.Text.Trim();
            cls.ShortName = txtShortName.Text.Trim();

            cls.SupplierType = txtSupplierType.Text.Trim();
            cls.SupplierLevel = ddlSupplierLevel.SelectedValue;
            cls.SupplierProperty = txtSupplierProperty.Text.Trim();
            cls.SupplierState = txtSupplierState.Text.Trim();
            cls.SupplierSource = txtSupplierSource.Text.Trim();
            cls.Industry = txtIndustry.Text.Trim();
            cls.Nature = txtNature.Text.Trim();
            cls.EmployeNum = txtEmployeNum.Text.Trim();
            cls.License = txtLicense.Text.Trim();
            cls.Tags = txtTags.Text.Trim();

            cls.Contact = txtContact.Text.Trim();
            cls.Website = txtWebsite.Text.Trim();
            cls.Email = txtEmail.Text.Trim();
            cls.TEL = txtTEL.Text.Trim();
            cls.Mobile = txtMobile.Text.Trim();
            cls.Fax = txtFax.Text.Trim();
            cls.Wechat = txtWechat.Text.Trim();
            cls.QQ = txtQQ.Text.Trim();
            cls.Wangwang = txtWangwang.Text.Trim();

            cls.ZipCode = txtZipCode.Text.Trim();
            cls. Country = txtCountry.Text.Trim();
            cls.Province = txtProvince.Text.Trim();
            cls.City = txtCity.Text.Trim();
            cls.County = txtCounty.Text.Trim();
            cls.Address = txtAddress.Text.Trim();

            cls.Remark = txtRemark.Text.Trim();
            cls.Description = txtContent.Text.Trim();

            // Only the date part comes from the form and midnight is appended; an empty box yields
            // " 00:00:00".
            cls.EndDate = txtEndDate.Text.Trim() + " 00:00:00";

            cls.IsAlert = cbAlert.Checked;
            cls.AlertDate = txtAlertDate.Text.Trim() + " 00:00:00";
            cls.AlertInfo = txtAlertInfo.Text.Trim();

            // ModifyDate uses DateTime.Now.ToString(), so its text format follows the server's
            // current culture.
            cls.ModifyUser = int.Parse(Session["UserID"].ToString());
            cls.ModifyDate = DateTime.Now.ToString();

            // The update is keyed by the pk_Supplier value that GetData loaded, not by re-parsing
            // ViewState.
            cls.UpdateData(cls.pk_Supplier);
        }
        else
        {
            // New suppliers are owned by the current session user and department; this owner is
            // what the Page_Load check compares against later.
            cls.fk_User = int.Parse(Session["UserID"].ToString());
            cls.fk_Department = int.Parse(Session["DepartmentID"].ToString());

            cls.TypeID = int.Parse(ddlType.SelectedValue);
            cls.StatusID = int.Parse(ddlStatus.SelectedValue);

            cls.FullName = txtFullName.Text.Trim();
            cls.ShortName = txtShortName.Text.Trim();

            cls.SupplierType = txtSupplierType.Text.Trim();
            cls.SupplierLevel = ddlSupplierLevel.SelectedValue;
            cls.SupplierProperty = txtSupplierProperty.Text.Trim();
            cls.SupplierState = txtSupplierState.Text.Trim();
            cls.SupplierSource = txtSupplierSource.Text.Trim();
            cls.Industry = txtIndustry.Text.Trim();
            cls.Nature = txtNature.Text.Trim();
            cls.EmployeNum = txtEmployeNum.Text.Trim();
            cls.License = txtLicense.Text.Trim();
            cls.Tags = txtTags.Text.Trim();

            cls.Contact = txtContact.Text.Trim();
            cls.Website = txtWebsite.Text.Trim();
            cls.Email = txtEmail.Text.Trim();
            cls.TEL = txtTEL.Text.Trim();
            cls.Mobile = txtMobile.Text.Trim();
            cls.Fax = txtFax.Text.Trim();
            cls.Wechat = txtWechat.Text.Trim();
            cls.QQ = txtQQ.Text.Trim();
            cls.Wangwang = txtWangwang.Text.Trim();
            // Weibo, ImagePath and FilePath have no controls on this form and start empty;
            // StartDate is the creation time and IsStar starts false.
            cls.Weibo = string.Empty;

            cls.ZipCode = txtZipCode.Text.Trim();
            cls. Country = txtCountry.Text.Trim();
            cls.Province = txtProvince.Text.Trim();
            cls.City = txtCity.Text.Trim();
            cls.County = txtCounty.Text.Trim();
            cls.Address = txtAddress.Text.Trim();

            cls.Remark = txtRemark.Text.Trim();
            cls.Description = txtContent.Text.Trim();

            cls.ImagePath = string.Empty;
            cls.FilePath = string.Empty;
            cls.StartDate = DateTime.Now.ToString();
            cls.EndDate = txtEndDate.Text.Trim() + " 00:00:00";
            cls.IsStar = false;

            cls.IsAlert = cbAlert.Checked;
            cls.AlertDate = txtAlertDate.Text.Trim() + " 00:00:00";
            cls.AlertInfo = txtAlertInfo.Text.Trim();

            cls.CreateUser = int.Parse(Session["UserID"].ToString());
            cls.CreateDate = DateTime.Now.ToString();
            // ModifyUser 0 together with a ModifyDate equal to the creation time marks a record
            // that has not yet been edited.
            cls.ModifyUser = 0;
            cls.ModifyDate = DateTime.Now.ToString();
            cls.InsertData();
        }

        // The redirect ends the request and keeps only "active", not the "type" value that the
        // back link carries.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Cancel leaves without validating or saving anything.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"] );
    }
    #endregion

}
