/*
 * Shows and replaces the signed-in user's avatar. Page_Load runs on every request, postbacks
 * included, so the image is set from the stored path before btnSave_Click uploads a new file under
 * User/ plus the user id and saves its path.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using SolneLia.Api.Text;
using SolneLia.Api.File;
using SolneLia.Api.UI;
using SolneLia.Office;

public partial class Chat_Photo : MyPage
{
    public string MainCss;
    protected void Page_Init(object sender, EventArgs e)
    {
        if (Session["UserID"] == null)
        {
            Response.Redirect("Login.aspx");
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        SolneLia.Office.User.List mo = new SolneLia.Office.User.List();
        mo.GetData(int.Parse(Session["UserID"].ToString()));
        MainCss = "<link href=\"Css/" + mo.Skin + ".css?v=1\" rel=\"stylesheet\" />";

        if (mo.ImagePath1 != "")
        {
            // Files.aspx receives the path encrypted, along with a 200 by 200 cut for the preview.
            imgPic.ImageUrl = "~/Files.aspx?image=" + Security.EncryptString(mo.ImagePath1) + "&cut=200,200";
        }
        else
        {
            imgPic.ImageUrl = "~/Images/user.png";
        }
    }
    /// <summary>
    /// 按钮事件 - 保存
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        SolneLia.Office.User.List mo = new SolneLia.Office.User.List();
        mo.GetData(int.Parse(Session["UserID"].ToString()));

        Upload up = new Upload();

        up.FilePath = "User/" + Session["UserID"].ToString();

        up.FileName = Function.DateTimeString(true);
        up.DoFileUpload(upLoad);

        // When no file was uploaded, the record is still saved with only the modify fields
        // changed, and the success text still shows.
        if (up.IsUpload)
        {
            mo.ImagePath1 = up.OldFilePath;
            imgPic.ImageUrl = "~/Files.aspx?image=" + Security.EncryptString(mo.ImagePath1) + "&cut=200,200";
        }

        mo.ModifyUser = int.Parse(Session["UserID"].ToString());
        mo.ModifyDate = DateTime.Now.ToString();

        mo.UpdateData(mo.pk_User);

        lblInfo.Text = "头像上传成功！";
    }
}
