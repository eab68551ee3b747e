/*
 * Edit form for one Member_RoomSet record. On first load it fills the type and status lists from
 * lookup rows for that table, and if the query string has an id it decrypts it into view state and
 * loads that record into the form. Saving updates the loaded record when view state holds a key
 * and inserts a new one otherwise, then returns to the list page. Each way back passes the active
 * query value on.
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

public partial class Trade_RoomSetEdit : SolneLia.Api.UI.MyPage
{
    new protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    new protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return (System.Web.HttpApplication)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding only on the first request keeps posted-back selections and text from being reset
        // before btnSave_Click reads them.
        if (!IsPostBack)
        {
            hlBack.NavigateUrl = "RoomSet.aspx?active=" + Request.QueryString["active"];
            SolneLia.Office.Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Member_RoomSet'", "ID", "asc");
            SolneLia.Office.Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Member_RoomSet'", "ID", "asc");

            if (Request.QueryString["id"] != null)
            {
                // The decrypted key is kept in view state so the save postback knows which record
                // to update; int.Parse throws if it is not numeric.
                this.ViewState["pk_Set"] = SolneLia.Api.Text.Security.DecryptString(Request.QueryString["id"]);
                SolneLia.Office.Member.RoomSet ds = new SolneLia.Office.Member.RoomSet();
                ds.GetData(int.Parse(this.ViewState["pk_Set"].ToString()));

                // The lists were bound above, so the stored IDs can now be selected in them.
                SolneLia.Office.Sql.ddlFindByValue(ddlType, ds.TypeID.ToString());
                SolneLia.Office.Sql.ddlFindByValue(ddlStatus, ds.StatusID.ToString());

                txtTitle.Text = ds.Title;
                txtDescription.Text = ds.Description;

                this.Title = "房台编辑：" + txtTitle.Text.Trim();
            }
            else
            {
                this.Title = "房台编辑";
            }
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (txtTitle.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写标题");
            return;
        }

        SolneLia.Office.Member.RoomSet dt = new SolneLia.Office.Member.RoomSet();

        // With no key the page was opened without an id, so a new row is inserted with an empty
        // image path and LastUse and with IsUse false.
        if (this.ViewState["pk_Set"] != null)
        {
            // Loading the stored record first means fields this form does not edit start from the
            // saved row, not from defaults.
            dt.GetData(int.Parse(this.ViewState["pk_Set"].ToString()));
            dt.TypeID = int.Parse(ddlType.SelectedValue);
            dt.StatusID = int.Parse(ddlStatus.SelectedValue);
            dt.Title = txtTitle.Text.Trim();
            dt.Description = txtDescription.Text.Trim();
            dt.UpdateData(dt.pk_Set);
        }
        else
        {
            dt.TypeID = int.Parse(ddlType.SelectedValue);
            dt.StatusID = int.Parse(ddlStatus.SelectedValue);
            dt.Title = txtTitle.Text.Trim();
            dt.Description = txtDescription.Text.Trim();
            dt.ImagePath = "";
            dt.IsUse = false;
            dt.LastUse = "";
            dt.InsertData();
        }

        Response.Redirect("RoomSet.aspx?active=" + Request.QueryString["active"]);
    }

    /// <summary>
    /// Leaves without saving and keeps the list page's active value.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("RoomSet.aspx?active=" + Request.QueryString["active"]);
    }
}
