/*
 * Creates a new contract record or edits an existing one. On the first request, Page_Load reads
 * encrypted query values: orderId prefills the form from an order and its customer, while id loads
 * a contract, sends other users away and fills every field. The decrypted keys are kept in
 * ViewState as OrderID and pk_Contract, and btnSave_Click later uses them to choose between an
 * update and an insert. Saving checks the number and title, rejects duplicate numbers, stores any
 * uploaded file, writes the record and returns to the list with the active value passed through.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SolneLia.Office;
using SolneLia.Api.Text;
using SolneLia.Api.File;
using Contract = SolneLia.Office.Contract;
using Customer = SolneLia.Office.Customer;
using Order = SolneLia.Office.Order;

public class Contract_Edit : SolneLia.Api.UI.MyPage, System.Web.SessionState.IRequiresSessionState
{
  protected System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;
  protected System.Web.UI.WebControls.HyperLink hlBack;
  protected System.Web.UI.WebControls.Label lblOrderName;
  protected System.Web.UI.WebControls.Label Label1;
  protected System.Web.UI.WebControls.DropDownList ddlType;
  protected System.Web.UI.WebControls.Label Label30;
  protected System.Web.UI.WebControls.DropDownList ddlStatus;
  protected System.Web.UI.WebControls.Label Label8;
  protected System.Web.UI.WebControls.TextBox txtNumber;
  protected System.Web.UI.WebControls.Label Label2;
  protected System.Web.UI.WebControls.TextBox txtTitle;
  protected System.Web.UI.WebControls.Label Label6;
  protected System.Web.UI.WebControls.TextBox txtAmount;
  protected System.Web.UI.WebControls.Label Label5;
  protected System.Web.UI.WebControls.TextBox txtSignDate;
  protected System.Web.UI.WebControls.Label Label14;
  protected System.Web.UI.WebControls.TextBox txtStartDate;
  protected System.Web.UI.WebControls.Label Label4;
  protected System.Web.UI.WebControls.TextBox txtEndDate;
  protected System.Web.UI.WebControls.Label Label3;
  protected System.Web.UI.WebControls.TextBox txtNote;
  protected System.Web.UI.WebControls.Label Label7;
  protected System.Web.UI.WebControls.HyperLink hlCustomer;
  protected System.Web.UI.WebControls.TextBox txtReceiver;
  protected System.Web.UI.WebControls.TextBox txtReceiverID;
  protected System.Web.UI.WebControls.HyperLink hlSearch;
  protected Controls_KindEditor txtContent;
  protected System.Web.UI.WebControls.TextBox txtFilePath;
  protected System.Web.UI.WebControls.FileUpload fuAttachment;
  protected System.Web.UI.WebControls.Button btnSave;
  protected System.Web.UI.WebControls.Button btnCancel;

  protected void Page_Load(object sender, EventArgs e)
  {
    // The form is filled only on the first request, so a postback keeps what the user typed
    // instead of reloading stored values over it.
    if(!IsPostBack)
    {
      hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
      hlSearch.NavigateUrl = "../Customer/Search.aspx";

      // Both lists are filled here, before any ddlFindByValue call selects a value in them.
      Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Contract_List'", "ID", "asc");
      Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Contract_List'", "ID", "asc");
      // Status cannot be changed here, but its selected value is still read and saved by
      // btnSave_Click.
      ddlStatus.Enabled = false;

      if(Request.QueryString["orderId"] != null) // 增加合同时
      {
        // The save click is a postback that skips this block, so the decrypted order key is kept
        // in ViewState for the insert.
        ViewState["OrderID"] = Security.DecryptString(Request.QueryString["orderId"]);
        
        Order.List ol = new Order.List();
        ol.GetData(Int32.Parse(ViewState["OrderID"].ToString()));

        lblOrderName.Text = "订单【" + ol.OrderNumber + "】" + ol.Title;

        Customer.List cl = new Customer.List();
        cl.GetData(ol.fk_Customer);
        txtReceiver.Text = cl.FullName;
        txtReceiverID.Text = ol.fk_Customer.ToString();
        // N2 gives two decimals with group separators, so under an English culture 1234.5 shows as
        // "1,234.50".
        txtAmount.Text = ol.Amount.ToString("N2");

        Sql.ddlFindByValue(ddlType, ol.TypeID.ToString());
      }

      // When both keys are present, this block runs second and replaces the order label with the
      // contract's own order, if it has one.
      if(Request.QueryString["id"] != null) // 编辑合同时
      {
        // The presence of this ViewState key is what later makes the save an update instead of an
        // insert.
        ViewState["pk_Contract"] = Security.DecryptString(Request.QueryString["id"]);
        
        Contract.List cl = new Contract.List();
        cl.GetData(Int32.Parse(ViewState["pk_Contract"].ToString()));

        // 检查信息权限
        if(Session["UserID"].ToString() != cl.CreateUser.ToString())
        {
          // Response.Redirect with only a URL ends the response, so no contract data is put into
          // the form for a user who did not create the record.
          Response.Redirect("~/Commons/Info.aspx?type=1");
        }

        if(cl.fk_Order > 0)
        {
          Order.List ol = new Order.List();
          ol.GetData(cl.fk_Order);
          lblOrderName.Text = "订单【" + ol.OrderNumber + "】" + ol.Title;
        }

        // A status above zero disables Save, which locks the contract against further edits from
        // this page.
        if(cl.StatusID > 0)
        {
          btnSave.Enabled = false;
        }

        Sql.ddlFindByValue(ddlType, cl.TypeID.ToString());
        Sql.ddlFindByValue(ddlStatus, cl.StatusID.ToString());

        Customer.List cu = new Customer.List();
        cu.GetData(cl.fk_Customer);
        
        txtReceiver.Text = cu.FullName;
        txtReceiverID.Text = cl.fk_Customer.ToString();
        txtTitle.Text = cl.Title;
        txtNumber.Text = cl.Number;
        txtAmount.Text = cl.Amount.ToString("N2");
        // Stored dates are strings, so they are parsed and shown as yyyy-MM-dd, the form that the
        // save code extends with " 00:00:00".
        txtSignDate.Text = DateTime.Parse(cl.SignDate).ToString("yyyy-MM-dd");
        txtStartDate.Text = DateTime.Parse(cl.StartDate).ToString("yyyy-MM-dd");
        txtEndDate.Text = DateTime.Parse(cl.EndDate).ToString("yyyy-MM-dd");
        txtNote.Text = cl.Note;
        txtContent.Text = cl.Description;
        txtFilePath.Text = cl.FilePath;
        
        hlCustomer.Visible = true;
        // The customer key is encrypted again, in the same way this page decrypts its own id
        // parameter.
        hlCustomer.NavigateUrl = "../Customer/Edit.aspx?id=" + Security.EncryptString(txtReceiverID.Text.Trim()) + "&active=121,122";

        Title = "合同编辑：" + txtTitle.Text.Trim();
      }
      else
      {
        // A new number is the current time as 14 digits down to the second. The end date is one
        // month ahead, and AddMonths moves a 31st to the last day of a shorter month.
        txtNumber.Text = DateTime.Now.ToString("yyyyMMddHHmmss");
        txtSignDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
        txtStartDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
        txtEndDate.Text = DateTime.Now.AddMonths(1).ToString("yyyy-MM-dd");
        Title = "合同编辑";
      }

    }
  }

  protected void btnSave_Click(object sender, EventArgs e)
  {
    // The number and the title are required.
    if(txtNumber.Text.Trim() == "" || txtTitle.Text.Trim() == "")
    {
      AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写编号和标题");
      return;
    }

    // 是否存在编号
    string id = "0";
    // For a new contract the filter becomes pk_Contract<>0. When editing, the contract's own row
    // is excluded, so keeping its number is not counted as a duplicate.
    if(ViewState["pk_Contract"] != null)
      id = ViewState["pk_Contract"].ToString();

    if(Sql.IsExist("Contract_List", "Number", txtNumber.Text.Trim(), "pk_Contract<>" + id))
    {
      AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "合同编号已存在");
      return;
    }

    // The upload runs only after validation passes, so a rejected save stores no file. The file
    // goes under Contract/ plus the user id.
    Upload fileUpload = new Upload();
    fileUpload.FilePath = "Contract/" + Session["UserID"].ToString();
    fileUpload.FileName = Function.DateTimeString(true);
    fileUpload.DoFileUpload(fuAttachment);
    if (fileUpload.IsUpload)
    {
      // The text box takes the new path so that it stays in step with what is saved.
      txtFilePath.Text = fileUpload.OldFilePath;
    }

    Contract.List cl = new Contract.List();
    if(ViewState["pk_Contract"] != null)
    {
      // Loading first means fields not assigned below, such as CreateUser, keep their stored
      // values through UpdateData.
      cl.GetData(Int32.Parse(ViewState["pk_Contract"].ToString()));
      cl.fk_Customer = SolneLia.Office.String.ToInt(txtReceiverID.Text.Trim());
      cl.TypeID = Int32.Parse(ddlType.SelectedValue);
      cl.StatusID = Int32.Parse(ddlStatus.SelectedValue);
      cl.Number = txtNumber.Text.Trim();
      cl.Title = txtTitle.Text.Trim();
      cl.Description = txtContent.Text.Trim();
      cl.Note = txtNote.Text.Trim();
      // A new upload wins. Otherwise the stored path is kept only while the text box still equals
      // it. For example, if the user clears a box that held "a.pdf", "" does not match "a.pdf", so
      // the path is cleared.
      cl.FilePath = fileUpload.IsUpload ? fileUpload.OldFilePath : (txtFilePath.Text.Trim() == cl.FilePath ? cl.FilePath : "");
      cl.Amount = SolneLia.Office.String.ToDecimal(txtAmount.Text.Trim());
      // Dates are stored as text in the form "yyyy-MM-dd 00:00:00".
      cl.SignDate = txtSignDate.Text.Trim() + " 00:00:00";
      cl.StartDate = txtStartDate.Text.Trim() + " 00:00:00";
      cl.EndDate = txtEndDate.Text.Trim() + " 00:00:00";
      cl.ModifyUser = Int32.Parse(Session["UserID"].ToString());
      cl.ModifyDate = DateTime.Now.ToString();
      
      cl.UpdateData(cl.pk_Contract);
    }
    else
    {
      // The order key comes from ViewState set on first load. Zero means no order, which is the
      // same test Page_Load makes with fk_Order > 0.
      if(ViewState["OrderID"] != null)
      {
        cl.fk_Order = Int32.Parse(ViewState["OrderID"].ToString());
      }
      else
      {
        cl.fk_Order = 0;
      }

      cl.fk_Customer = SolneLia.Office.String.ToInt(txtReceiverID.Text.Trim());
      cl.fk_User = Int32.Parse(Session["UserID"].ToString());
      cl.fk_Department = Int32.Parse(Session["DepartmentID"].ToString());
      cl.TypeID = Int32.Parse(ddlType.SelectedValue);
      cl.StatusID = Int32.Parse(ddlStatus.SelectedValue);
      cl.Number = txtNumber.Text.Trim();
      cl.Title = txtTitle.Text.Trim();
      cl.Description = txtContent.Text.Trim();
      cl.Note = txtNote.Text.Trim();
      cl.FilePath = fileUpload.IsUpload ? fileUpload.OldFilePath : "";
      cl.Amount = SolneLia.Office.String.ToDecimal(txtAmount.Text.Trim());
      // A new contract starts unchecked, with zero final amount, check user and check department.
      cl.FinalAmount = 0;
      cl.SignDate = txtSignDate.Text.Trim() + " 00:00:00";
      cl.StartDate = txtStartDate.Text.Trim() + " 00:00:00";
      cl.EndDate = txtEndDate.Text.Trim() + " 00:00:00";
      cl.IsCheck = false;
      cl.CheckUser = 0;
      cl.CheckDate = DateTime.Now.ToString();
      cl.CheckDepartment = 0;
      // Page_Load compares the session user against this value before allowing later edits.
      cl.CreateUser = Int32.Parse(Session["UserID"].ToString());
      cl.CreateDate = DateTime.Now.ToString();
      cl.ModifyUser = 0;
      cl.ModifyDate = DateTime.Now.ToString();
      
      cl.InsertData();
    }

    // The active query value is passed back so the list reopens in the same state.
    Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
  }

  protected void btnCancel_Click(object sender, EventArgs e)
  {
    // Leaves without saving anything.
    Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
  }
}
