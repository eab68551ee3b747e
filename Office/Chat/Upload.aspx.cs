/*
 * Takes a file upload for the chat page. The file is stored under Document/ plus the user id,
 * recorded as a document row, and turned into an HTML link kept in view state. Images become a
 * gallery thumbnail link and other files an icon link picked by extension, and both show a preview
 * panel. btnSend_Click then puts that link in the session under ChatFile and calls the client
 * function sendMsg, so an upload postback has to come before a send.
 */
using System;
using System.Web.UI;
using SolneLia.Office.Member;
using Document = SolneLia.Office.Document;
using SolneLia.Office;
using SolneLia.Api.File;
using SolneLia.Api.Text;
using SolneLia.Api.UI;

public partial class Chat_Upload : MyPage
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
        // Event wiring is not kept between requests, so the handler is attached on every load,
        // postbacks included, before control events fire.
        btnUploadFile.ServerClick += new EventHandler(btnUploadFile_ServerClick);
    }
    protected void btnUploadFile_ServerClick(object sender, EventArgs e)
    {
        Document.List mo = new Document.List();
        Upload up = new Upload();

        up.FilePath = "Document/" + Session["UserID"].ToString();

        up.FileName = Function.DateTimeString(true);
        up.DoFileUpload(fuAttachment);

        //fk
        mo.fk_User = int.Parse(Session["UserID"].ToString());
        // The session has to hold DepartmentID as well as UserID, or this line throws.
        mo.fk_Department = int.Parse(Session["DepartmentID"].ToString());

        mo.TypeID = 0;
        mo.StatusID = 0;
        mo.Title = "";
        mo.Description = string.Empty;
        mo.Note = string.Empty;
        mo.Feedback = string.Empty;

        mo.FileName = up.OldFileName;
        mo.FilePath = up.OldFilePath;
        mo.FileType = up.FileType;
        mo.FileSize = up.FileSize;

        // Title was just set to empty, so it always takes the uploaded file's name.
        if (mo.Title == "")
        {
            mo.Title = mo.FileName;
        }

        mo.DocumentType = GetDocumentType(mo.FileType);
        mo.UserList = "";
        mo.DepartmentList = string.Empty;
        mo.RoleList = string.Empty;
        mo.Url = string.Empty;

        mo.IsFolder = false;
        mo.ParentID = 0;
        mo.Tags = string.Empty;
        mo.Downloads = 0;
        mo.fk_Company = 0;

        mo.CreateUser = int.Parse(Session["UserID"].ToString());
        mo.CreateDate = DateTime.Now.ToString();
        mo.ModifyUser = 0;
        mo.ModifyDate = DateTime.Now.ToString();

        mo.InsertData();

        // The display name joins name and type; for example, report and pdf give report.pdf.
        // GetImage and GetIcon read it from view state, so it has to be set before the switch.
        ViewState["FileName"] = mo.FileName + "." + mo.FileType;
        ViewState["FilePath"] = mo.FilePath;
        ViewState["FileType"] = mo.FileType;
        string urlLink = "";
        // Matching is on the exact lowercase strings listed. Any other extension, pptx among them,
        // gets the other icon.
        switch (ViewState["FileType"].ToString())
        {
            case "jpg":
            case "jpeg":
            case "gif":
            case "png":
            case "bmp":
                urlLink = GetImage(mo.FilePath, mo.FileName);
                break;
            case "ai":
                urlLink = GetIcon("ai");
                break;
            case "apk":
                urlLink = GetIcon("apk");
                break;
            case "doc":
            case "docx":
                urlLink = GetIcon("doc");
                break;
            case "eml":
                urlLink = GetIcon("eml");
                break;
            case "html":
            case "htm":
            case "xml":
                urlLink = GetIcon("html");
                break;
            case "ics":
                urlLink = GetIcon("ics");
                break;
            case "iso":
                urlLink = GetIcon("iso");
                break;
            case "mdb":
                urlLink = GetIcon("mdb");
                break;
            case "mp3":
            case "wav":
            case "aac":
            case "asf":
            case "wma":
            case "ogg":
            case "ape":
                urlLink = GetIcon("mp3");
                break;
            case "pdf":
                urlLink = GetIcon("pdf");
                break;
            case "ppt":
                urlLink = GetIcon("ppt");
                break;
            case "psd":
                urlLink = GetIcon("psd");
                break;
            case "torrent":
                urlLink = GetIcon("torrent");
                break;
            case "txt":
                urlLink = GetIcon("txt");
                break;
            case "wmv":
            case "mp4":
            case "avi":
            case "rmvb":
            case "rm":
            case "mpg":
            case "3gp":
            case "mkv":
            case "vob":
            case "mov":
            case "flv":
            case "swf":
                urlLink = GetIcon("wmv");
                break;
            case "xls":
            case "xlsx":
                urlLink = GetIcon("xls");
                break;
            case "zip":
            case "rar":
                urlLink = GetIcon("zip");
                break;
            default:
                urlLink = GetIcon("other");
                break;
        }
        // The link is kept here for btnSend_Click, which runs on a later postback.
        ViewState["Url"] = urlLink;
    }

    /// <summary>
    /// 获取文档类型
    /// </summary>
    private int GetDocumentType(string fileType)
    {
        // The type starts at the generic file member and keeps it for any extension not listed.
        // The groups mirror the icon switch above.
        int docType = (int)DocumentType.文件;

        switch (fileType)
        {
            case "jpg":
            case "jpeg":
            case "gif":
            case "png":
            case "bmp":
                docType = (int)DocumentType.图片;
                break;
            case "mp3":
            case "wav":
            case "aac":
            case "asf":
            case "wma":
            case "ogg":
            case "ape":
                docType = (int)DocumentType.音频;
                break;
            case "wmv":
            case "mp4":
            case "avi":
            case "rmvb":
            case "rm":
            case "mpg":
            case "3gp":
            case "mkv":
            case "vob":
            case "mov":
            case "flv":
            case "swf":
                docType = (int)DocumentType.视频;
                break;
            case "zip":
            case "rar":
                docType = (int)DocumentType.压缩包;
                break;
            default:
                break;
        }

        return docType;
    }
    /// <summary>
    /// 获取图片URL
    /// </summary>
    /// <param name="imgPath">图片路径</param>
    /// <param name="title">提示文字</param>
    private string GetImage(string imgPath, string title)
    {
        // Files.aspx is reached two levels up with the path encrypted. The preview uses a 150
        // pixel size, and the chat link uses a 100 pixel thumbnail that opens the full image in a
        // fancybox gallery.
        string url = "../../Files.aspx?image=" + Security.EncryptString(imgPath);

        // Hides the first panel and shows the second with the file name and preview; GetIcon does
        // the same.
        Panel1.Visible = false;
        Panel2.Visible = true;

        lblTitle.Text = ViewState["FileName"].ToString();
        Image1.ImageUrl = url + "&w=150&h=150";

        // The title is HTML-encoded before it goes into the attribute.
        return "<a href=\"" + url + "\" class=\"fancybox fancybox.image\" data-fancybox-group=\"gallery\" title=\"" + System.Web.HttpUtility.HtmlEncode(title) + "\"><img src=\"" + url + "&w=100&h=100\" /></a>";
    }
    /// <summary>
    /// 获取文件图标
    /// </summary>
    /// <param name="typeName">类型</param>
    private string GetIcon(string typeName)
    {
        // Unlike images, other files link through the file parameter with the stored path
        // encrypted, and they open in a new window.
        string url = "../../Files.aspx?file=" + Security.EncryptString(ViewState["FilePath"].ToString());

        Panel1.Visible = false;
        Panel2.Visible = true;

        lblTitle.Text = ViewState["FileName"].ToString();

        Image1.ImageUrl = "../../Images/FileType/" + typeName + ".png";

        // The icon file is named after the type name passed in; for example, doc serves both doc
        // and docx.
        return "<a href=\"" + url + "\" target=\"_blank\" style=\"color:#333;\"><img src=\"../../Images/FileType/" + typeName + ".png\" style=\"width:25px; margin:0 5px -7px 0;\" />" + System.Web.HttpUtility.HtmlEncode(ViewState["FileName"].ToString()) + "</a>";
    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
        // The chat page reads this entry when its file send button is clicked, and removes it
        // after sending.
        Session["ChatFile"] = ViewState["Url"].ToString();
        // The link is JavaScript-string-encoded so that quotes in the markup cannot end the script
        // literal.
        Script.RunScript(this, "sendMsg('" + System.Web.HttpUtility.JavaScriptStringEncode(ViewState["Url"].ToString()) + "')");
    }
}
