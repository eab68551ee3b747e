/*
 * Files a password-reset request for a registered phone number. The number must be non-empty, pass
 * Util.RegexPhone and exist in Member_List.Phone1. Each failed check shows one message and stops
 * the handler. On success a Member.Forgot row is inserted with status 0, the client IP and the
 * session id, and a notice pointing to ../Member/Forgot.aspx is sent.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using SolneLia.Office;
using Member = SolneLia.Office.Member;
using SolneLia.Api.Web;

public partial class Default_Forgot : WebUI.Page
{
    public string MainCss;

    #region 初始化
    protected void Page_Init(object sender, EventArgs e)
    {
        MainCss = GetMainClass();
    }
    protected void Page_Load(object sender, EventArgs e)
    {

        //标题
        Title = lblTitle.Text = "忘记密码";

        btnSubmit.Attributes["onclick"] = Page.ClientScript.GetPostBackEventReference(btnSubmit, "") + ";this.disabled=true;this.value='请稍等...';";

        // Renders the box as an HTML number input; the server still checks the text itself.
        txtPhone.Attributes.Add("type", "number");
    }
    #endregion

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (txtPhone.Text.Trim() == "")
        {

            Util.ShowMsg(this.Page, UpdatePanel1, "请填写您注册的手机号"); return;
        }
        if (!Util.RegexPhone(txtPhone.Text.Trim()))
        {
            Util.ShowMsg(this.Page, UpdatePanel1, "请输入正确的手机号"); return;
        }
        if (!Sql.IsExist("Member_List", "Phone1", txtPhone.Text.Trim()))
        {
            Util.ShowMsg(this.Page, UpdatePanel1, "手机号码不存在"); return;
        }
        SolneLia.Office.Member.Forgot forgot = new Member.Forgot();
        forgot.Phone = txtPhone.Text.Trim();
        forgot.IPAddress = IP.Get();
        forgot.SessionID = Session.SessionID;
        forgot.Description = string.Empty;
        forgot.Remark = string.Empty;
        forgot.StatusID = 0;
        // Both timestamps are the server's local time, stored as strings in the current culture's
        // format.
        forgot.CreateDate = System.DateTime.Now.ToString();
        forgot.ModifyDate = System.DateTime.Now.ToString();
        forgot.InsertData();
        //发送忘记密码提醒消息
        SolneLia.Office.Notice.Send.NotifyUser(1, 1, 1, 0, "忘记密码", "手机号【" + forgot.Phone + "】请求重置密码。", "../Member/Forgot.aspx", false);

        Util.ShowMsg(this.Page, UpdatePanel1, "请求已发送，请耐心等候");
        txtPhone.Text = "";
    }

}
