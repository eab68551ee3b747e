/*
 * Creates member accounts. On submit it checks the name, email, password pair and captcha. If
 * neither the name nor the email is already taken, it fills every field of a new member with the
 * typed values or fixed defaults and inserts it. The new account starts unlocked and unchecked
 * with a fresh GUID check code, and the register button is disabled after success. The page head
 * is built in Page_Init as on the other member pages, and the login button only redirects.
 */
using System;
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

public partial class Register : SolneLia.Api.UI.WebPage
{   
    #region 页面初始化    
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

        Title = SolneLia.Web.String.GetTitle("注册", SolneLia.Web.Site.Cache.GetSiteTitle(strLanguage));
    }

    #endregion

    #region 页面载入    

    protected void Page_Load(object sender, EventArgs e)
    {
        // Disables and relabels the button after the generated postback call, so a second click
        // cannot submit again.
        btnRegister.Attributes["onclick"] = GetPostBackEventReference(btnRegister) + ";this.disabled=true;this.value='稍等...';";

        if (!IsPostBack)
        {
            Msg.Get();
        }
    }

    #endregion

    #region 登录按钮

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        Response.Redirect(SolneLia.Web.Site.Cache.GetUrlExtension("Login", strLanguage));
    }

    #endregion

    #region 注册操作

    protected void btnRegister_Click(object sender, EventArgs e)
    {
        if (txtUserName.Text.Trim() == "" || txtEmail.Text.Trim() == "" || txtPassword1.Text.Trim() == "")
        {
            Msg.Set("请填写用户名、邮箱、密码");
        }

        // Length is checked on the trimmed value, so "12345" (5) is refused and " 123456 " (6
        // after trimming) passes; the trimmed form is also what gets hashed.
        if (txtPassword1.Text.Trim().Length < 6)
        {
            Msg.Set("请输入至少6位密码");
        }

        if (txtPassword1.Text.Trim() != txtPassword2.Text.Trim())
        {
            Msg.Set("两次密码不一致");
        }

        if (Session["SiteCheckCode"] == null || txtCode.Text.Trim() == "")
        {
            Msg.Set("请填写验证码");
        }

        // Case is ignored on both sides and the typed code is trimmed, so "XyZ9" matches "xyz9 ".
        if (Session["SiteCheckCode"] != null && Session["SiteCheckCode"].ToString().ToLower() != txtCode.Text.Trim().ToLower())
        {
            Msg.Set("验证码错误");
        }
       
        SolneLia.Web.Member.List objMember = new SolneLia.Web.Member.List();

        // Both lookups must return false; a taken name or a taken email on its own leads to the
        // combined exists message.
        if (!objMember.ChkUserName(txtUserName.Text.Trim()) && !objMember.ChkUserEmail(txtEmail.Text.Trim()))
        {            
            objMember.UserName = txtUserName.Text.Trim();
            // Lowercase MD5 hex of the trimmed password, the same form Login computes when
            // checking credentials.
            objMember.UserPass = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword1.Text.Trim(), "MD5").ToLower();
            objMember.NickName = string.Empty;
            // FirstName and LastName both come from the user name through GetChineseName and
            // differ only in the boolean flag.
            objMember.FirstName = SolneLia.Web.String.GetChineseName(txtUserName.Text.Trim(), false);
            objMember.LastName = SolneLia.Web.String.GetChineseName(txtUserName.Text.Trim(), true);
            objMember.Sex = 0;
            objMember.Phone1 = string.Empty;
            objMember.Phone2 = string.Empty;
            objMember.Mobile = string.Empty;
            objMember.Fax = string.Empty;
            objMember.Country = string.Empty;
            objMember.CountryID = 0;
            objMember.Province = string.Empty;
            objMember.ProvinceID = 0;
            objMember.City = string.Empty;
            objMember.CityID = 0;
            objMember.Zip = string.Empty;
            objMember.Address = string.Empty;
            objMember.Powers = string.Empty;
            objMember.Remark = string.Empty;
            objMember.Email = txtEmail.Text.Trim();
            objMember.IsLock = false;
            // Timestamps are stored as DateTime.Now.ToString(), so their text format follows the
            // server's current culture.
            objMember.LastLogin = DateTime.Now.ToString();
            objMember.LastLoginIP = string.Empty;
            objMember.LoginTimes = 0;
            objMember.ImagePath = string.Empty;
            objMember.CreateDate = DateTime.Now.ToString();
            objMember.TypeID = 0;
            // The account starts unchecked, with CheckDate set to now and a new GUID as its
            // CheckCode.
            objMember.IsCheck = false;
            objMember.CheckDate = DateTime.Now.ToString();
            objMember.CheckCode = Guid.NewGuid().ToString();
            objMember.AboutMe = string.Empty;
            objMember.Clicks = 0;
            objMember.IsReceiveNews = false;
            objMember.IsPublic = false;
            objMember.IsLockBlog = false;
            objMember.Following = string.Empty;
            objMember.Followers = string.Empty;
            objMember.Question = string.Empty;
            objMember.Answer = string.Empty;
            // Birthday gets a fixed default string; the form collects no date.
            objMember.Birthday = "1980-01-01 00:00:00";
            objMember.Token = string.Empty;
            objMember.PayPass = string.Empty;
            objMember.InsertData();

            // Turns off the register button in this response once the member is inserted, so the
            // page no longer offers a second submit.
            btnRegister.Enabled = false;

            Msg.Set("注册成功，请登录您的账号");
        }
        else
        {
            // Reached when either the name or the email lookup reports a match.
            Msg.Set("用户名或邮箱已经存在");
        }
    }

    #endregion
}
