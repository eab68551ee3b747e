using System;
using System.IO;
using System.Text;
using System.Web;

/// <summary>
/// Sends a stored file from ~/Files/: ?image= shows it, ?file= downloads it. The stored path comes
/// either from Security.EncryptString or as the Base64 that Util.GetPath makes.
/// </summary>
public class Files : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        bool image = Request.QueryString["image"] != null;
        string value = image ? Request.QueryString["image"] : Request.QueryString["file"];
        string path = value == null ? "" : SolneLia.Api.Text.Security.DecryptString(value);
        if (path == "" && value != null)
        {
            try
            {
                path = Encoding.UTF8.GetString(Convert.FromBase64String(value));
            }
            catch (FormatException)
            {
            }
        }
        string root = Server.MapPath("~/Files/");
        string full = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
        if (path == "" || !full.StartsWith(root) || !File.Exists(full))
        {
            Response.StatusCode = 404;
            Response.End();
        }
        Response.ContentType = image ? MimeMapping.GetMimeMapping(full) : "application/octet-stream";
        if (!image)
        {
            Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(Path.GetFileName(full)));
        }
        Response.WriteFile(full);
        Response.End();
    }
}
