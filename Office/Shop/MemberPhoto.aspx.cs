/*
 * Replaces the signed-in member's profile photo with an image sent as a base64 JPEG data URL in
 * txtImage. The upload handler decodes the image and saves it under Files/Member/<member id>/ with
 * a time-based name. It then stores the path relative to Files/ on the member and redirects to
 * MemberDetail.aspx. On first load, imgPhoto holds the current photo URL for the markup.
 */
using System;
using System.Data;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Drawing;
using SolneLia.Api.Text;
using SolneLia.Office;
using SolneLia.Office.Member;


public partial class Default_MemberPhoto : WebUI.Page
{
    public string MainCss;
    public string imgPhoto;

    #region ## 页面载入 ##
    protected void Page_Init(object sender, EventArgs e)
    {
        MainCss = GetMainClass();
        List.ChkLogin();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Title = lblTitle.Text = "上传头像";
        // The handler is attached on every load, postbacks included, so the click event reaches
        // it.
        btnUploadFile.ServerClick += new EventHandler(btnUploadFile_ServerClick);
        if (!IsPostBack)
        {
            List member = new List();
            member.GetData(int.Parse(Session["Member_UserID"].ToString()));
            if (member.ImagePath != "")
            {
                imgPhoto = "../Files.aspx?image=" + Security.EncryptString(member.ImagePath);
            }
        }
    }
    protected void btnUploadFile_ServerClick(object sender, EventArgs e)
    {
        try
        {
            if (txtImage.Text.Trim() != "")
            {

                #region # base64转图片并且保存 #
                // Only the "data:image/jpeg;base64," prefix is stripped. Text with any other
                // prefix fails in FromBase64String and lands in the catch.
                byte[] arr = Convert.FromBase64String(txtImage.Text.Trim().Replace("data:image/jpeg;base64,", ""));
                MemoryStream ms = new MemoryStream(arr);
                // Bytes that do not form an image make the Bitmap constructor throw, which the
                // catch also handles.
                Bitmap bmp = new Bitmap(ms);

                string tempfoldername = Server.MapPath("~/") + "Files/Member/" + Session["Member_UserID"].ToString() + "/";
                if (!Directory.Exists(tempfoldername))
                {
                    Directory.CreateDirectory(tempfoldername);
                }
                string fileName = Function.DateTimeString(true) + ".jpg";
                // The stored path is relative to Files/, the form MemberDetail passes encrypted to
                // Files.aspx.
                string imagepath = "Member/" + Session["Member_UserID"].ToString() + "/" + fileName;

                bmp.Save(tempfoldername + fileName);
                #endregion

                // 保存入库
                List member = new List();
                member.GetData(int.Parse(Session["Member_UserID"].ToString()));
                member.ImagePath = imagepath;
                member.UpdateData(member.pk_Member);
                Response.Redirect("MemberDetail.aspx");

            }
        }
        catch
        {
            // Any failure in decoding, saving or updating just clears the field, with no message
            // shown.
            txtImage.Text = "";
        }
    }
    #endregion
}
