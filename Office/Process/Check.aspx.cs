/*
 * Lets a reviewer record a decision on one process record. On first load the page fills the type
 * and status lists, passes the id query value through Security.DecryptString, keeps the result in
 * ViewState as the record key and copies the record into the form. On save the record is reloaded
 * by that key and overwritten with the form values. The current session user, department and time
 * are stamped as check data, and the record is marked checked before UpdateData runs. Save and
 * cancel both return to CheckList.aspx and carry the active query value along.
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

public partial class Process_Check : SolneLia.Api.UI.MyPage
{

    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding and filling happen only on first load, so a postback keeps what the reviewer
        // typed or picked.
        if (!IsPostBack)
        {
            hlBack.NavigateUrl = "CheckList.aspx?active=" + Request.QueryString["active"];

            // Both lists must be bound before the ddlFindByValue calls below, which can only
            // select among items already bound.
            SolneLia.Office.Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Process_List'", "ID", "asc");
            SolneLia.Office.Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Process_List'", "ID", "asc");

            if (Request.QueryString["id"] != null)
            {
                // The key is kept in ViewState so btnSave_Click can find the record again; without
                // an id query value it stays null, and saving then only redirects.
                ViewState["pk_Process"] = Security.DecryptString(Request.QueryString["id"]);                
                SolneLia.Office.Process.List info = new SolneLia.Office.Process.List();
                info.GetData(int.Parse(ViewState["pk_Process"].ToString()));

                SolneLia.Office.Sql.ddlFindByValue(ddlType, info.TypeID.ToString());
                txtTitle.Text = info.Title;
                txtDescription.Text = info.Description; 

                SolneLia.Office.Sql.ddlFindByValue(ddlStatus, info.StatusID.ToString());
                txtNote.Text = info.Note;
                Title = "流程审核：" + txtTitle.Text.Trim();       
            }         
                         
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {

        //数据保存
        SolneLia.Office.Process.List info = new SolneLia.Office.Process.List();
        
        //修改
        if (ViewState["pk_Process"] != null)
        {
            // info.pk_Process, passed to UpdateData below, comes from this load.
            info.GetData(int.Parse(ViewState["pk_Process"].ToString()));

            info.TypeID = int.Parse(ddlType.SelectedValue);
            info.Title = txtTitle.Text.Trim();
            info.Description = txtDescription.Text.Trim();

            info.StatusID = int.Parse(ddlStatus.SelectedValue);
            info.Note = txtNote.Text.Trim();

            info.ModifyUser = int.Parse(Session["UserID"].ToString());
            info.ModifyDate = DateTime.Now.ToString();
            // Every save here marks the record checked, so Session must hold UserID and
            // DepartmentID or the parses throw.
            info.IsCheck = true;
            info.CheckUser = int.Parse(Session["UserID"].ToString());
            info.CheckDepartment = int.Parse(Session["DepartmentID"].ToString());
            info.CheckDate = DateTime.Now.ToString();
            info.UpdateData(info.pk_Process);
        }


        Response.Redirect("CheckList.aspx?active=" + Request.QueryString["active"]);
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("CheckList.aspx?active=" + Request.QueryString["active"]);
    }
}
