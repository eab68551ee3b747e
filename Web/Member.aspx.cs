/*
 * Serves the member centre, which needs a signed-in member: Page_Init calls ChkLogin before
 * anything else, and each handler then reads the member key from Session["Member_UserID"]. The
 * first load shows the avatar and email. The update handler reloads the member, checks the
 * captcha, email and password fields, optionally stores an uploaded avatar, and saves. A password
 * change ends the session and sends the member to Login, while other changes stay on the page with
 * a success message.
 */
using System;
using System.Data;
using System.Net.Mail;
using System.Net.Mime;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using SolneLia.Api.File;
using SolneLia.Api.Text;
using SolneLia.Api.UI;
using System.IO;

public partial class Member : SolneLia.Api.UI.WebPage
{
    #region 页面初始化    

    public string strLanguage;

    protected void Page_Init(object sender, EventArgs e)
    {
        SolneLia.Web.Member.List.ChkLogin();
        strLanguage = SolneLia.Api.UI.Language.GetLanguage();

        SolneLia.Api.Html.Header objHeader = new SolneLia.Api.Html.Header(this.Page);
        objHeader.AddMeta("title", SolneLia.Web.Site.Cache.GetSiteTitle(strLanguage));
        objHeader.AddMeta("keywords", SolneLia.Web.Site.Cache.GetSiteKeyword(strLanguage));
        objHeader.AddMeta("description", SolneLia.Web.Site.Cache.GetSiteDescription(strLanguage));
        objHeader.AddLiteral("<link rel=\"shortcut icon\" href=\"Images/favicon.ico\" type=\"image/x-icon\" />");
        objHeader.AddCSS("Themes/" + SolneLia.Web.Site.Cache.GetSiteTheme(strLanguage) + "/font-awesome.min.css");
        objHeader.AddCSS("Themes/" + SolneLia.Web.Site.Cache.GetSiteTheme(strLanguage) + "/swiper.min.css");
        objHeader.AddCSS("Themes/" + SolneLia.Web.Site.Cache.GetSiteTheme(strLanguage) + "/style.css");
        objHeader.AddJS("JS/jquery-2.2.4.min.js");

        Title = SolneLia.Web.String.GetTitle("会员中心", SolneLia.Web.Site.Cache.GetSiteTitle(strLanguage));
    }

    #endregion

    #region 页面载入    

    protected void Page_Load(object sender, EventArgs e)
    {
        // Same double-submit guard as the login button: the postback call comes first, then the
        // button is disabled and relabelled.
        btnUpdate.Attributes["onclick"] = GetPostBackEventReference(btnUpdate) + ";this.disabled=true;this.value='稍等...';";

        if (!IsPostBack)
        {
            Msg.Get();
            SolneLia.Web.Member.List list = new SolneLia.Web.Member.List();
            // int.Parse fails if the session value is missing (ToString on null) or not numeric,
            // so this depends on ChkLogin having run in Page_Init.
            list.GetData(int.Parse(Session["Member_UserID"].ToString()));
            if (list.ImagePath != "")
            {
                // The avatar is served through Files.aspx with the stored path encrypted and
                // cut=200,200; an empty path falls back to the default avatar.
                imgPic.ImageUrl = "/Files.aspx?image=" + SolneLia.Api.Text.Security.EncryptString(list.ImagePath) + "&cut=200,200";
            }
            else
            {
                imgPic.ImageUrl = "/Images/avatar.jpg";
            }
            
            txtEmail.Text = list.Email;
        }
    }

    #endregion

    #region 退出按钮

    protected void btnLogout_Click(object sender, EventArgs e)
    {
        // Login state is cleared, then session values are removed, then the home page for
        // strLanguage is loaded.
        SolneLia.Web.Member.List.SetLogout();
        SolneLia.Web.Member.List.RemoveSession();
        Response.Redirect(SolneLia.Web.Site.Cache.GetUrlExtension("Default", strLanguage));
    }

    #endregion

    #region 更新会员信息操作

    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        if (Session["SiteCheckCode"] == null || txtCode.Text.Trim() == "")
        {
            Msg.Set("请填写验证码");
        }

        // The comparison ignores case, and the typed code is trimmed before it.
        if (Session["SiteCheckCode"] != null && Session["SiteCheckCode"].ToString().ToLower() != txtCode.Text.Trim().ToLower())
        {
            Msg.Set("验证码错误");
        }

        if (txtEmail.Text.Trim() == "")
        {
            Msg.Set("请填写邮箱");
        }

        // A blank first password means the current one is kept; a non-blank one is measured after
        // trimming, so "  abc12 " counts as 5 characters and is refused.
        if (txtPassword1.Text.Trim() != "" && txtPassword1.Text.Trim().Length < 6)
        {
            Msg.Set("请输入至少6位密码");
        }

        // Compares the trimmed values, so two blank fields match and a space at the end of only
        // one side is ignored.
        if (txtPassword1.Text.Trim() != txtPassword2.Text.Trim())
        {
            Msg.Set("两次密码不一致");
        }

        SolneLia.Web.Member.List objMember = new SolneLia.Web.Member.List();
        // The member is reloaded from the store here, so fields the form does not touch, UserPass
        // among them, keep their stored values when UpdateData runs.
        objMember.GetData(int.Parse(Session["Member_UserID"].ToString()));

        // ChkUserEmail receives the address together with the member's own key; the update goes
        // ahead only when it returns false, otherwise the duplicate-email message is shown.
        if (!objMember.ChkUserEmail(txtEmail.Text.Trim(), objMember.pk_Member))
        {
            SolneLia.Api.File.Upload objUpload = new SolneLia.Api.File.Upload();
            // Files go under Member/<key>, e.g. Member/42, with a date-time based name; ImagePath
            // changes only when IsUpload reports success, so a failed or empty upload keeps the
            // old avatar.
            objUpload.FilePath = "Member/" + objMember.pk_Member.ToString();
            objUpload.FileName = SolneLia.Api.Text.Function.DateTimeString(true);
            objUpload.DoFileUpload(this.upLoad);
            if (objUpload.IsUpload)
            {
                objMember.ImagePath = objUpload.OldFilePath;
                imgPic.ImageUrl = "/Files.aspx?image=" + SolneLia.Api.Text.Security.EncryptString(objMember.ImagePath) + "&cut=200,200";
            }

            objMember.Email = txtEmail.Text.Trim();

            // With a new password, its lowercase MD5 hash replaces UserPass and the record is
            // saved. The member is then logged out and sent to Login to sign in with it.
            if (txtPassword1.Text.Trim() != "")
            {
                objMember.UserPass = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword1.Text.Trim(), "MD5").ToLower();
                objMember.UpdateData(objMember.pk_Member);

                SolneLia.Web.Member.List.SetLogout();
                SolneLia.Web.Member.List.RemoveSession();
                Response.Redirect(SolneLia.Web.Site.Cache.GetUrlExtension("Login", strLanguage));
            }
            else
            {
                objMember.UpdateData(objMember.pk_Member);
                Msg.Set("信息修改成功");
            }
        }
        else
        {
            Msg.Set("邮箱已经存在");
        }
    }
    #endregion
}
