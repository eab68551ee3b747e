/*
 * Creates a member account from name, phone, sex and password. The submit handler checks, in
 * order, the member count, the required fields, the phone format, the uniqueness of the generated
 * user name and the phone, the password length and match, and the session captcha. It stops at the
 * first failure with a message. It then inserts a Member.List row with an MD5 password hash and
 * fixed defaults, sends a welcome message to the new id and redirects to Login.aspx.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using SolneLia.Office;
using Member = SolneLia.Office.Member;

public partial class Default_Register : WebUI.Page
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
        Title = lblTitle.Text = "注册账号";

        

        btnSubmit.Attributes["onclick"] = Page.ClientScript.GetPostBackEventReference(btnSubmit, "") + ";this.disabled=true;this.value='请稍等...';";

        txtPhone.Attributes.Add("type", "number");
    }
    #endregion
    #region 会员注册
    /// <summary>
    /// The count test is strictly greater than 5 over all Member_List rows: with 5 rows
    /// registration proceeds, with 6 or more it stops.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        //限定5个会员
        if (SolneLia.Office.Sql.GetResultCount("Member_List", "1=1") > 5)
        {
            Util.ShowMsg(this.Page, UpdatePanel1, "免费版会员限制为5个，请前往官网购买无限制版。"); return;
        }
        //生成内部随机账号
        string uid = Util.GetVIPNumber();

        // uid was generated above before any input check; the uniqueness test below covers it
        // together with the phone.
        if (txtPhone.Text.Trim() == "" || txtName.Text.Trim() == "" || txtPassword1.Text.Trim() == "")
        {

            Util.ShowMsg(this.Page, UpdatePanel1, "请填写完整"); return;

        }

        if (!Util.RegexPhone(txtPhone.Text.Trim()))
        {
            Util.ShowMsg(this.Page, UpdatePanel1, "请输入正确的手机号"); return;
        }
        if (Sql.IsExist("Member_List", "UserName", uid) || Sql.IsExist("Member_List", "Phone1", txtPhone.Text.Trim()))
        {
            Util.ShowMsg(this.Page, UpdatePanel1, "用户名或手机号已存在"); return;
        }

        // Length is counted after trimming, so "  abc12 " has 5 characters and is rejected.
        if (txtPassword1.Text.Trim().Length < 6)
        {
            Util.ShowMsg(this.Page, UpdatePanel1, "请输入至少6位密码"); return;

        }
        if (txtPassword1.Text.Trim() != txtPassword2.Text.Trim())
        {
            Util.ShowMsg(this.Page, UpdatePanel1, "两次密码不一致"); return;

        }
        // A session with no captcha value is treated as "not filled in"; otherwise both sides are
        // lowercased, so "AbC1" matches "abc1".
        if (Session["SiteCheckCode"] == null)
        {
            Util.ShowMsg(this.Page, UpdatePanel1, "请填写验证码"); return;
        }
        if (Session["SiteCheckCode"] != null && Session["SiteCheckCode"].ToString().ToLower() != txtCode.Text.Trim().ToLower())
        {

            Util.ShowMsg(this.Page, UpdatePanel1, "验证码错误"); return;


        }

        //生成用户实体
        SolneLia.Office.Member.List user_new = new SolneLia.Office.Member.List();
        user_new.UserName = uid;
        // The trimmed password is hashed to MD5 hex and lowercased before storage.
        user_new.UserPass = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword1.Text.Trim(), "MD5").ToLower();
        user_new.Token = string.Empty;
        user_new.NickName = string.Empty;
        user_new.FirstName = SolneLia.Office.String.GetChineseName(txtName.Text.Trim(), false);
        user_new.LastName = SolneLia.Office.String.GetChineseName(txtName.Text.Trim(), true);
        user_new.FullName = txtName.Text.Trim();
        user_new.Sex = int.Parse(ddlSex.SelectedValue);
        user_new.Phone1 = txtPhone.Text.Trim();
        user_new.Phone2 = string.Empty;
        user_new.Mobile = txtPhone.Text.Trim();
        user_new.Fax = string.Empty;
        user_new.Country = string.Empty;
        user_new.CountryID = 0;
        user_new.Province = string.Empty;
        user_new.ProvinceID = 0;
        user_new.City = string.Empty;
        user_new.CityID = 0;
        user_new.Zip = string.Empty;
        user_new.Address = string.Empty;
        user_new.Powers = string.Empty;
        user_new.Remark = string.Empty;
        user_new.Email = string.Empty;
        user_new.IsLock = false;
        user_new.LastLogin = DateTime.Now.ToString();
        user_new.LastLoginIP = string.Empty;
        user_new.LoginTimes = 0;
        user_new.ImagePath = string.Empty;
        user_new.CreateDate = DateTime.Now.ToString();
        user_new.TypeID = 0;
        user_new.IsCheck = true;  //如果是开启验证设置为False
        user_new.CheckDate = DateTime.Now.ToString();
        user_new.CheckCode = Guid.NewGuid().ToString();
        user_new.AboutMe = string.Empty;
        user_new.Clicks = 0;
        user_new.IsReceiveNews = false;
        user_new.IsPublic = false;
        user_new.IsLockBlog = false;
        user_new.Following = string.Empty;
        user_new.Followers = string.Empty;
        user_new.Question = string.Empty;
        user_new.Answer = string.Empty;
        // A fixed default birthday; MemberEdit later parses this string with DateTime.Parse.
        user_new.Birthday = "1980-01-01 00:00:00";
        user_new.LevelID = 1;
        user_new.ParentID = 0;
        user_new.Point = 0;
        // InsertData returns the new member id, which becomes the welcome message's recipient.
        int uid_new = user_new.InsertData();

        //发送欢迎消息
        Member.Message.Send("欢迎加入我们的会员！", "您好！欢迎使用我们的应用，祝您有个愉快的购物旅程！", 0, "admin", uid_new, user_new.UserName);


        // Disabled so a second click cannot resubmit while the redirect script runs.
        btnSubmit.Enabled = false;

        Util.RunScript(this.Page, UpdatePanel1, "window.location.href='Login.aspx'");


    }
    #endregion
}
