/*
 * Handles member sign-in. Page_Init resolves the language and fills the page head with site
 * metadata, theme styles and scripts. Submitting reads the trimmed credentials and captcha, then
 * MemberLogin hashes the password and checks it against stored members. On success it records
 * session, login IP, token and an online row, then redirects to a local return url or the member
 * centre.
 */
using System;
using System.Net;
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
using SolneLia.Api.Web;

public partial class Login : SolneLia.Api.UI.WebPage
{   
    #region 页面初始化    
    /// <summary>
    /// Language code resolved once in Page_Init and reused for the cached title, metadata, theme
    /// lookups and the register redirect.
    /// </summary>
    public string strLanguage;

    protected void Page_Init(object sender, EventArgs e)
    {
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

        Title = SolneLia.Web.String.GetTitle("登录", SolneLia.Web.Site.Cache.GetSiteTitle(strLanguage));
    }

    #endregion

    #region 页面载入    

    protected void Page_Load(object sender, EventArgs e)
    {
        // Client script runs after the generated postback call, so the postback still fires, then
        // the button is disabled and relabelled so it cannot be clicked again while the request is
        // pending.
        btnLogin.Attributes["onclick"] = GetPostBackEventReference(btnLogin) + ";this.disabled=true;this.value='稍等...';";

        if (!IsPostBack)
        {
            // Runs only on the first request, not on postbacks from the buttons.
            Msg.Get();
        }
    }

    #endregion

    #region 登录操作

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        if (txtUserName.Text.Trim() == "" || txtPassword.Text.Trim() == "")
        {
            Msg.Set("请填写用户名和密码");
        }

        if (Session["SiteCheckCode"] == null || txtCode.Text.Trim() == "")
        {
            Msg.Set("请填写验证码");
        }

        // The comparison ignores case: a session code "AbC4" matches typed " abc4 " because both
        // sides are lowered and the input is trimmed.
        if (Session["SiteCheckCode"] != null && Session["SiteCheckCode"].ToString().ToLower() != txtCode.Text.Trim().ToLower())
        {
            Msg.Set("验证码错误");
        }

        // Both values are trimmed, so leading or trailing spaces in a password are dropped before
        // hashing, matching how Register and Member hash it.
        string userName = txtUserName.Text.Trim();
        string passWord = txtPassword.Text.Trim();
        MemberLogin(userName, passWord);
    }

    private void MemberLogin(string userName, string passWord)
    {
        // An empty name or password gets the same message as a failed match.
        if (userName != "" && passWord != "")
        {
            SolneLia.Web.Member.List list = new SolneLia.Web.Member.List();

            // HashPasswordForStoringInConfigFile returns the MD5 digest as 32 uppercase hex
            // characters; lowering it matches the lowercase form that Register and Member store in
            // UserPass.
            passWord = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(passWord, "MD5").ToLower().Trim();

            // IsLock and pk_Member are read from list after IsUser, so they reflect whatever that
            // call left in it; a locked account gets the same error as a wrong password.
            if (list.IsUser(userName, passWord) && !list.IsLock)
            {
                // The session is set first, then the IP and token updates take pk_Member from the
                // same list.
                list.SetLoginSession();
                list.LastLoginIP = SolneLia.Web.IP.Get();
                list.UpdateLastLogin(list.pk_Member);

                list.UpdateMember_Token(list.pk_Member);
                SolneLia.Web.Member.List.SetLogin();

                // Adds an online record keyed by member and ASP.NET session ID, with TypeID 0 and
                // the login time as a local-time string.
                SolneLia.Web.Member.Online objOnline = new SolneLia.Web.Member.Online();
                objOnline.fk_Member = list.pk_Member;
                objOnline.SessionID = Session.SessionID;
                objOnline.IPAddress = SolneLia.Web.IP.Get();
                objOnline.Browser = SolneLia.Web.String.GetBrowserInfo();
                objOnline.TypeID = 0;
                objOnline.LoginTime = DateTime.Now.ToString();
                objOnline.InsertData();

                // The url query value is followed only when it is non-empty and Domain.IsLocalUrl
                // accepts it; otherwise the member centre for the current language is used.
                if (Request.QueryString["url"] != null && Request.QueryString["url"] != "" && Domain.IsLocalUrl(Request.QueryString["url"]))
                {
                    Response.Redirect(Request.QueryString["url"]);
                }
                else
                {
                    Response.Redirect(SolneLia.Web.Site.Cache.GetUrlExtension("Member", SolneLia.Api.UI.Language.GetLanguage()));
                }
                Response.End();
            }
            else
            {
                Msg.Set("用户名或密码错误");
            }

        }
        else
        {
            Msg.Set("用户名或密码错误");
        }
    }

    #endregion

    #region 注册按钮

    /// <summary>
    /// Plain redirect; nothing typed on this form is carried over.
    /// </summary>
    protected void btnRegister_Click(object sender, EventArgs e)
    {
        Response.Redirect(SolneLia.Web.Site.Cache.GetUrlExtension("Register", strLanguage));
    }

    #endregion
}
