/*
 * Lets the signed-in user change their own password after checking the old one. The user record is
 * loaded again on save and written back through UpdateData.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SolneLia.Api.Text;
using SolneLia.Office;
using SolneLia.Api.UI;

public partial class Chat_Password : MyPage
{
    public string MainCss;
    protected void Page_Init(object sender, EventArgs e)
    {
        if (Session["UserID"] == null)
        {
            Response.Redirect("Login.aspx");
        }

        SolneLia.Office.User.List mo = new SolneLia.Office.User.List();
        mo.GetData(int.Parse(Session["UserID"].ToString()));
        MainCss = "<link href=\"Css/" + mo.Skin + ".css?v=1\" rel=\"stylesheet\" />";
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    /// <summary>
    /// 按钮事件 - 保存
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        SolneLia.Office.User.List mo = new SolneLia.Office.User.List();
        mo.GetData(int.Parse(Session["UserID"].ToString()));

        if (txtPassword.Text.Trim() != "" && txtPassword1.Text.Trim() != "" && txtPassword2.Text.Trim() != "")
        {
            // The old password is MD5-hashed to lowercase hex so it can be compared with the
            // stored Password, which has to be kept in that form.
            string oldpass = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword.Text.Trim(), "MD5").ToLower();

            if (oldpass != mo.Password)
            {
                lblInfo.Text = "原始密码不正确！";
                return;
            }
            // The checks run in order: old password, then a length of at least 6 after trimming,
            // then a matching repeat. For example, abc12 fails the length check.
            if (txtPassword1.Text.Trim().Length < 6)
            {
                lblInfo.Text = "请输入至少6位密码！";
                return;
            }
            if (txtPassword1.Text.Trim() != txtPassword2.Text.Trim())
            {
                lblInfo.Text = "两次输入密码不一致！";
                return;
            }

            // The new hash uses the same trimmed, lowercased MD5 form that the check above
            // expects.
            mo.Password = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(txtPassword1.Text.Trim(), "MD5").ToLower();
        }
        else
        {
            lblInfo.Text = "密码不能为空！";
            return;
        }

        mo.ModifyUser = int.Parse(Session["UserID"].ToString());
        mo.ModifyDate = DateTime.Now.ToString();

        // This is reached only when all checks pass. The notice asks the user to sign in again,
        // but the session is left as it is.
        mo.UpdateData(mo.pk_User);
        lblInfo.Text = "密码修改成功，请重新登录！";
    }
}
