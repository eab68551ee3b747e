using System.IO;
using System.Web;
using System.Web.UI.WebControls;

namespace SolneLia.Api.File
{
    /// <summary>
    /// Saves a posted file as ~/Files/FilePath/FileName.ext; Files.aspx serves it from there.
    /// </summary>
    public class Upload
    {
        /// <summary>
        /// Sub-folder under ~/Files/, e.g. "Contract/1".
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// Base name without extension.
        /// </summary>
        public string FileName { get; set; }
        public bool IsUpload { get; private set; }
        /// <summary>
        /// Stored path of the saved file relative to ~/Files/, e.g. "Contract/1/20241212101010123.pdf".
        /// </summary>
        public string OldFilePath { get; private set; }
        /// <summary>
        /// File name as sent by the client, without its extension (FileType holds that).
        /// </summary>
        public string OldFileName { get; private set; }
        /// <summary>
        /// Extension in lower case without the dot.
        /// </summary>
        public string FileType { get; private set; }
        public int FileSize { get; private set; }

        public void DoFileUpload(FileUpload control)
        {
            if (!control.HasFile)
            {
                return;
            }
            OldFileName = Path.GetFileName(control.PostedFile.FileName);
            FileType = Path.GetExtension(OldFileName).TrimStart('.').ToLowerInvariant();
            OldFileName = Path.GetFileNameWithoutExtension(OldFileName);
            FileSize = control.PostedFile.ContentLength;
            OldFilePath = FilePath.Trim('/') + "/" + FileName + (FileType == "" ? "" : "." + FileType);

            string folder = HttpContext.Current.Server.MapPath("~/Files/" + FilePath.Trim('/'));
            Directory.CreateDirectory(folder);
            control.PostedFile.SaveAs(Path.Combine(folder, Path.GetFileName(OldFilePath)));
            IsUpload = true;
        }
    }
}
