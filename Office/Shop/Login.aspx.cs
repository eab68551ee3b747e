/*
 * Signs a member in, either from a phone number and password typed into the form or automatically
 * from a Member_Token cookie. Both paths end in AutoLogin, which expects the password in its
 * stored MD5 form. The button handler hashes the typed text, while the cookie path passes the
 * value loaded with the token. A successful login sets the session, records the login IP, issues a
 * fresh one-month token cookie, inserts an online record and redirects.
 */
using System;

using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SolneLia.Office;
using SolneLia.Api.Text;
using SolneLia.Api.Web;
using SolneLia.Office.Member;

public partial class Default_Login : WebUI.Page
{
    #region ## 页面载入 ##
    protected void Page_Load(object sender, EventArgs e)
    {
        // The user name is the phone number, so the box is rendered as a number input.
        txtUserName.Attributes.Add("type", "number");
        // The postback call comes first; the button then disables itself and shows a wait caption,
        // so a second tap cannot submit again.
        btnLogin.Attributes["onclick"] = GetPostBackEventReference(btnLogin) + ";this.disabled=true;this.value='请稍等...';";

        // This check runs on every request, postbacks included. Each successful login writes a new
        // token, so an older cookie value no longer loads the member.
        if (Request.Cookies["Member_Token"] != null)
        {
            string token = HttpUtility.UrlDecode(HttpContext.Current.Request.Cookies["Member_Token"].Value, Encoding.UTF8);
            List member = new List();
            member.GetDataToken(token);
            AutoLogin(member.Phone1, member.UserPass);
        }
    }
    #endregion

    #region ## 事件 ##
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        string phone = txtUserName.Text.ToLower().Trim();
        string psd = txtPassword.Text.Trim();

        if (phone == "" || psd == "")
        {
            AlertDiv.InnerHtml = "请填写完整信息";
            return;
        }

        // The hash is taken of the trimmed password and lower-cased to match the form AutoLogin
        // compares against.
        psd = FormsAuthentication.HashPasswordForStoringInConfigFile(psd, "MD5").ToLower().Trim();
        AutoLogin(phone, psd);
    }
    private void AutoLogin(string phone,string password)
    {
        List member = new List();
        // A locked member gets the same message as a wrong password.
        if (member.IsUser(phone, password) && !member.IsLock)
        {
            // 保存Session
            member.SetLoginSession();
            // 最后登陆
            member.LastLoginIP = IP.Get();
            member.UpdateLastLogin(member.pk_Member);

            // 保存token
            string token = Guid.NewGuid().ToString().Replace("-", "");
            // The new token replaces the stored one, and the cookie holding it expires one month
            // from now.
            member.UpdateMember_Token(member.pk_Member, token);
            HttpContext.Current.Response.Cookies["Member_Token"].Value = token;
            HttpContext.Current.Response.Cookies["Member_Token"].Expires = DateTime.Now.AddMonths(1);

            List.SetLogin();
            Online online = new Online();
            online.fk_Member = member.pk_Member;
            online.SessionID = Session.SessionID;
            online.IPAddress = IP.Get();
            online.Browser = SolneLia.Office.String.GetBrowserInfo();
            online.TypeID = 0;
            online.LoginTime = DateTime.Now.ToString();
            online.InsertData();
            // The url query value is followed only when it is present, non-empty and accepted by
            // Domain.IsLocalUrl; otherwise the member lands on Member.aspx.
            if (Request.QueryString["url"] != null && Request.QueryString["url"] != "" && Domain.IsLocalUrl(Request.QueryString["url"]))
            {
                Response.Redirect(Request.QueryString["url"]);
                return;
            }
            else
            {
                Response.Redirect("Member.aspx");
            }
        }
        else
        {
            AlertDiv.InnerHtml = "用户名或密码错误";
        }
    }
    #endregion
}
