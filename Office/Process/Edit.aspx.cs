/*
 * Creates a process request, or edits one that the current user created, and then notifies the
 * chosen reviewers. With an id query value, Page_Load turns it into the ViewState key and sends
 * users other than the creator to an info page. For such a record it also locks the type list, and
 * once the record is checked it disables saving and shows the reviewer note as an alert. Without
 * an id, the description is seeded from the selected type. Saving updates or inserts the record,
 * sends one notice to each id in the pipe-separated txtReceiverID and returns to List.aspx.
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

public partial class Process_Edit : SolneLia.Api.UI.MyPage
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
            // The Receiver.aspx picker writes the chosen names and ids back into txtReceiver and
            // txtReceiverID through script in this page.
            hlAdd.NavigateUrl = "Receiver.aspx";
            
            SolneLia.Office.Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Process_List'", "ID", "asc");
            
            if (Request.QueryString["id"] != null)
            {
                ViewState["pk_Process"] = Security.DecryptString(Request.QueryString["id"]);
                SolneLia.Office.Process.List info = new SolneLia.Office.Process.List();
                // CreateUser from the loaded record is compared with the session user right after
                // this, before any field is filled.
                info.GetData(int.Parse(ViewState["pk_Process"].ToString()));
                //页面权限
                if (Session["UserID"].ToString() != info.CreateUser.ToString())
                    Response.Redirect("~/Commons/Info.aspx?type=1");

                SolneLia.Office.Sql.ddlFindByValue(ddlType, info.TypeID.ToString());
                // Once a record exists, its type cannot change.
                ddlType.Enabled = false;
                txtTitle.Text = info.Title;
                txtDescription.Text = info.Description; 
                
                // A checked record cannot be saved again here; StatusID 0 shows as a danger alert
                // and any other status as a success alert, each followed by the reviewer note.
                if (info.IsCheck)
                {
                    btnSave.Enabled = false;
                    if (info.StatusID == 0)
                        AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "【未批准】" + info.Note);
                    else
                        AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("success", "【已批准】" + info.Note);
                }
                Title = "流程编辑：" + txtTitle.Text.Trim();    
            }
            else
            {
                // A new record starts with the description of the type selected after binding;
                // ddlType_SelectedIndexChanged refreshes it when the type changes.
                txtDescription.Text = SolneLia.Office.Sys.TypeID.GetDescription("Process_List", ddlType.SelectedValue, "CHS");
                Title = "流程编辑";      
            }
                         
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        //数据保存
        if (txtTitle.Text.Trim() == "")
        {
            // An empty title stops the save before anything is written or any notice is sent.
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写标题");
            return;
        }
        SolneLia.Office.Process.List info = new SolneLia.Office.Process.List();
        
        //修改
        if (ViewState["pk_Process"] != null)
        {
            // Only type, title, description and the modifier fields are set from the form; status
            // and check data keep their loaded values.
            info.GetData(int.Parse(ViewState["pk_Process"].ToString()));

            info.TypeID = int.Parse(ddlType.SelectedValue);
            info.Title = txtTitle.Text.Trim();
            info.Description = txtDescription.Text.Trim();
            
            info.ModifyUser = int.Parse(Session["UserID"].ToString());
            info.ModifyDate = DateTime.Now.ToString();
            info.UpdateData(info.pk_Process);
        }
        else //添加
        {
            // A new record starts unchecked with StatusID 0, empty text fields and zero for the
            // unset user, company and department ids; Session must hold UserID and DepartmentID.
            info.fk_User = int.Parse(Session["UserID"].ToString());
            info.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            info.TypeID = int.Parse(ddlType.SelectedValue);
            //状态
            info.StatusID = 0;
            info.Title = txtTitle.Text.Trim();
            info.Description = txtDescription.Text.Trim();
            info.Note = string.Empty;
            info.ImagePath = string.Empty;
            info.FilePath = string.Empty;
            info.fk_Company = 0;
            info.CreateUser = int.Parse(Session["UserID"].ToString());
            info.CreateDate = DateTime.Now.ToString();
            info.ModifyUser = 0;
            info.ModifyDate = DateTime.Now.ToString();
            info.IsCheck = false;
            info.CheckUser = 0;
            info.CheckDate = DateTime.Now.ToString();
            info.CheckDepartment = 0;
            info.AtUser = string.Empty;
            info.Tags = string.Empty;
            info.InsertData();
        }

        //给审核员发送信息
        if (txtReceiverID.Text.Trim() != "")
        {
            string UserIDS = txtReceiverID.Text.Trim();
            // Empty pieces are dropped, so '3|7|' and '|3|7' both give 3 and 7; each piece must
            // parse as an int or the loop throws.
            string[] uids = UserIDS.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (uids.Length > 0)
            {
                for (int i = 0; i < uids.Length; i++)
                {
                    //发送
                    SolneLia.Office.User.List u = new SolneLia.Office.User.List();
                    // Each receiver is loaded to get the department id that NotifyUser needs along
                    // with the user id.
                    u.GetData(int.Parse(uids[i]));
                    int ReceiveUserID = u.pk_User;
                    int ReceiveDepartmentID = u.fk_Department;
                    int TypeID = 1;
                    int GroupID = 0;
                    string Title = "有1个流程需要您审核";
                    string Note = "请到流程审核查看";
                    string LinkURL = "../Process/CheckList.aspx?active=29,32";
                    bool IsMobilNotice = false;
                    SolneLia.Office.Notice.Send.NotifyUser(ReceiveUserID, ReceiveDepartmentID, TypeID, GroupID, Title, Note, LinkURL, IsMobilNotice);
                }
            }
        }

        // The redirect runs only after all notices have been sent, and it keeps the active value
        // that the page was opened with.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
    protected void ddlType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Overwrites any text already typed in the description with the new type's text.
        txtDescription.Text = SolneLia.Office.Sys.TypeID.GetDescription("Process_List", ddlType.SelectedValue, "CHS");
    }
}
