/*
 * Creates or edits a follow-up entry attached to a supplier. The query value "type" carries an
 * encrypted supplier key, which is decrypted into ViewState["pk_Supplier"], and "id" carries an
 * encrypted follow-up key, stored as ViewState["pk_Follow"]. In edit mode the page loads the
 * Follow record, enforces ownership and fills the form, including the supplier's name. In new mode
 * it pre-fills the supplier when one was passed and sets the default dates. Save validates the
 * title and supplier, updates or inserts, and then, like Cancel, returns to Follow.aspx with the
 * same "type" and "active" values.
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

public partial class Supplier_FollowEdit : SolneLia.Api.UI.MyPage
{
    #region 
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["type"] != null)
            {
                hlBack.NavigateUrl = "Follow.aspx?type=" + Request.QueryString["type"] + "&active=" + Request.QueryString["active"];
                // The same "type" value serves twice: it is passed on still encrypted in the back
                // link, and it is decrypted here as the supplier key.
                ViewState["pk_Supplier"] = Security.DecryptString(Request.QueryString["type"]);
            }
            else
            {
                hlBack.NavigateUrl = "Follow.aspx?active=" + Request.QueryString["active"];
            }

            hlSearch.NavigateUrl = "Search.aspx";

            // These lists use the TableName='Customer_Follow' rows, and both must be bound before
            // the selections below.
            Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Customer_Follow'", "ID", "asc");
            Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Customer_Follow'", "ID", "asc");

            if (Request.QueryString["id"] != null)
            {
                ViewState["pk_Follow"] = Security.DecryptString(Request.QueryString["id"]);

                Follow cls = new Follow();
                cls.GetData(int.Parse(ViewState["pk_Follow"].ToString()));

                // Unlike the supplier page, a user who is neither the owner nor at role power 100
                // or above is redirected away. Response.Redirect ends the request, so the form is
                // never filled.
                if (Session["UserID"].ToString() != cls.fk_User.ToString() && Sql.GetRolePower(int.Parse(Session["UserID"].ToString())) < 100)
                {
                    Response.Redirect("~/Commons/Info.aspx?type=1");
                }

                Sql.ddlFindByValue(ddlType, cls.TypeID.ToString());
                Sql.ddlFindByValue(ddlStatus, cls.StatusID.ToString());

                List fld = new List();
                // The supplier's display name is looked up through List by the follow-up's
                // fk_Supplier.
                fld.GetData(cls.fk_Supplier);

                txtReceiver.Text = fld.FullName;
                // txtReceiverID holds the plain numeric supplier key, which save parses with
                // int.Parse, so it must contain an integer.
                txtReceiverID.Text = cls.fk_Supplier.ToString();

                txtTitle.Text = cls.Title;
                txtContent.Text = cls.Description;

                txtFollowDate.Text = DateTime.Parse(cls.FollowDate).ToString("yyyy-MM-dd");
                txtNextFollow.Text = DateTime.Parse(cls.NextFollow).ToString("yyyy-MM-dd");

                hlSupplier.Visible = true;
                // Edit.aspx decrypts its "id" parameter, so the key is re-encrypted here; "active"
                // is fixed to 121,122 for that link.
                hlSupplier.NavigateUrl = "Edit.aspx?id=" + Security.EncryptString(txtReceiverID.Text.Trim()) + "&active=121,122";

                Title = "跟进编辑：" + txtTitle.Text.Trim();
            }
            else 
            {
                // Without a supplier in the query string, the receiver boxes stay empty. Save then
                // stops with the select-supplier alert until they are filled.
                if (ViewState["pk_Supplier"] != null)
                {
                    List cls = new List();
                    cls.GetData(int.Parse(ViewState["pk_Supplier"].ToString()));

                    txtReceiver.Text = cls.FullName;
                    txtReceiverID.Text = cls.pk_Supplier.ToString();

                    hlSupplier.Visible = true;
                    hlSupplier.NavigateUrl = "Edit.aspx?id=" + Security.EncryptString(txtReceiverID.Text.Trim()) + "&active=121,122";
                }

                txtFollowDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                // The next follow-up defaults to three days after today.
                txtNextFollow.Text = DateTime.Now.AddDays(3).ToString("yyyy-MM-dd");
                Title = "跟进编辑";
            }
        }

    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The checks run in order: title first, then supplier; either failure shows an alert and
        // stops.
        if (txtTitle.Text.Trim() == "") {
            AlertDiv.InnerHtml = String.ShowAlert("danger", "请填写标题");
            return;
        }

        if (txtReceiverID.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = String.ShowAlert("danger", "请选择供应商");
            return;
        }

        Follow cls = new Follow();

        if (ViewState["pk_Follow"] != null)
        {
            // The record is reloaded so that fields not on the form, such as owner, department,
            // Remark and creator, keep their stored values.
            cls.GetData(int.Parse(ViewState["pk_Follow"].ToString()));

            // The supplier can be changed on an existing follow-up, because the key is read back
            // from the text box.
            cls.fk_Supplier = int.Parse(txtReceiverID.Text.Trim());

            cls.TypeID = int.Parse(ddlType.SelectedValue);
            cls.StatusID = int.Parse(ddlStatus.SelectedValue);

            cls.Title = txtTitle.Text.Trim();
            cls.Description = txtContent.Text.Trim();

            cls.FollowDate = txtFollowDate.Text.Trim() + " 00:00:00";
            cls.NextFollow = txtNextFollow.Text.Trim() + " 00:00:00";
            cls.ModifyUser = int.Parse(Session["UserID"].ToString());
            cls.ModifyDate = DateTime.Now.ToString();

            cls.UpdateData(cls.pk_Follow);
        }
        else
        {
            cls.fk_Supplier = int.Parse(txtReceiverID.Text.Trim());
            cls.fk_User = int.Parse(Session["UserID"].ToString());
            cls.fk_Department = int.Parse(Session["DepartmentID"].ToString());

            cls.TypeID = int.Parse(ddlType.SelectedValue);
            cls.StatusID = int.Parse(ddlStatus.SelectedValue);

            cls.Title = txtTitle.Text.Trim();
            cls.Description = txtContent.Text.Trim();

            cls.FollowDate = txtFollowDate.Text.Trim() + " 00:00:00";
            cls.NextFollow = txtNextFollow.Text.Trim() + " 00:00:00";
            cls.Remark = string.Empty;
            cls.CreateUser = int.Parse(Session["UserID"].ToString());
            cls.CreateDate = DateTime.Now.ToString();
            cls.ModifyUser = 0;
            cls.ModifyDate = DateTime.Now.ToString();
            cls.InsertData();
        }

        // Keeping "type" sends the user back to the follow-up list for the same supplier.
        if (Request.QueryString["type"] != null)
        {
            Response.Redirect("Follow.aspx?type=" + Request.QueryString["type"] + "&active=" + Request.QueryString["active"]);
        }
        else
        {
            Response.Redirect("Follow.aspx?active=" + Request.QueryString["active"]);
        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        if (Request.QueryString["type"] != null)
        {
            Response.Redirect("Follow.aspx?type=" + Request.QueryString["type"] + "&active=" + Request.QueryString["active"]);
        }
        else
        {
            Response.Redirect("Follow.aspx?active=" + Request.QueryString["active"]);
        }
    }
    #endregion
}
