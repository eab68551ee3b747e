/*
 * Changes the member's password after checking the old one. First load keeps the stored hash in
 * ViewState. Submit compares the MD5 of the typed old password against that hash, then checks the
 * new password's length and its confirmation. It saves the new hash and navigates to
 * MemberDetail.aspx. Each failed check shows a message through UpdatePanel1 and stops.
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
using SolneLia.Office.Member;
public partial class Default_MemberPwd : WebUI.Page
{
    public string MainCss;

    #region ## 页面载入 ##
    protected void Page_Init(object sender, EventArgs e)
    {
        MainCss = GetMainClass();
        List.ChkLogin();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Title = lblTitle.Text = "修改密码";
        if (!IsPostBack)
        {
            List member = new List();
            member.GetData(int.Parse(Session["Member_UserID"].ToString()));
            // The check on submit uses this snapshot from first load, not a fresh read of the
            // member.
            this.ViewState["OldPassword"] = member.UserPass;
        }
    }
    #endregion

    #region ## 事件 ##
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (txtOldPsd.Text.Trim() != "")
        {
            // Lower-casing matches the lower-case hex form in which UserPass is stored.
            string opsd = FormsAuthentication.HashPasswordForStoringInConfigFile(txtOldPsd.Text, "MD5").ToLower();
            if (opsd != this.ViewState["OldPassword"].ToString())
            {
                Util.ShowMsg(this.Page, UpdatePanel1, "原密码不正确");
                return;
            }
            // Length is counted after trimming; "abc12 " has six characters but trims to five and
            // is rejected.
            if (txtNewPsd.Text.Trim().Length < 6)
            {
                Util.ShowMsg(this.Page, UpdatePanel1, "密码不能少于6位");
                return;
            }
            if (txtNewPsd.Text.Trim() != txtPsd.Text.Trim())
            {
                Util.ShowMsg(this.Page, UpdatePanel1, "两次密码不一致");
                return;
            }

            List member = new List();
            member.GetData(int.Parse(Session["Member_UserID"].ToString()));
            // The confirmation box is hashed; it has already been shown equal, after trimming, to
            // the new password box.
            member.UserPass = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPsd.Text.Trim(), "MD5").ToLower();
            member.UpdateData(member.pk_Member);
            Util.RunScript(this.Page, UpdatePanel1, "window.location.href='MemberDetail.aspx'");
        }
        else
        {
            Util.ShowMsg(this.Page, UpdatePanel1, "请填写原密码");
        }
    }
    #endregion
}
