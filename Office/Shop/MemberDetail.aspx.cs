/*
 * Shows the signed-in member's profile and handles logout. The photo falls back to
 * images/photo.png when ImagePath is empty; otherwise it is served through Files.aspx with the
 * path encrypted. Logout overwrites the stored token with a random one, clears login state and
 * session, expires the token cookie and returns to Default.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SolneLia.Api.Text;
using SolneLia.Office;
using SolneLia.Office.Member;

public partial class Default_MemberDetail : WebUI.Page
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
        Title = lblTitle.Text = "我的资料";
        if (!IsPostBack)
        {
            List member = new List();
            member.GetData(int.Parse(Session["Member_UserID"].ToString()));
            string photo = "images/photo.png";
            if (member.ImagePath != "")
            {
                photo = "../Files.aspx?image=" + Security.EncryptString(member.ImagePath);
            }
            ImgPhoto.ImageUrl = photo;
            lblNickName.Text = member.NickName;
            lblTrueName.Text = member.FullName;
            lblPhone.Text = member.Phone1;
            // Birthday is held as text and reformatted to year-month-day; a value that
            // DateTime.Parse cannot read throws here.
            lblBirthday.Text = DateTime.Parse(member.Birthday).ToString("yyyy-MM-dd");
            lblEmail.Text = member.Email;
            lblAddress.Text = member.Address;
            // Sex 0 shows as male; any other value shows as female.
            if (member.Sex == 0)
            {
                lblSex.Text = "男";
            }
            else
            {
                lblSex.Text = "女";
            }
        }
    }
    #endregion

    #region ## 事件 ##
    protected void btnLogout_Click(object sender, EventArgs e)
    {
        List mb = new List();
        mb.GetData(int.Parse(Session["Member_UserID"].ToString()));
        string token = Guid.NewGuid().ToString().Replace("-", "");
        mb.UpdateMember_Token(mb.pk_Member, token);

        List.SetLogout();
        List.RemoveSession();
        // A past expiry makes the browser drop the cookie, so Login.aspx finds no Member_Token to
        // sign in with.
        HttpContext.Current.Response.Cookies["Member_Token"].Expires = DateTime.Now.AddDays(-1);
        Response.Redirect("Default.aspx");
        Response.End();
    }
    #endregion
}
