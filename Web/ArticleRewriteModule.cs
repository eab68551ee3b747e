using System;
using System.IO;
using System.Web;

/// <summary>
/// The article links are Articles/&lt;PageName&gt; plus the site's extension, while ArticleDetail reads
/// pageName from the query: a request for a file of Articles/ that does not exist is served by
/// Articles/ArticleDetail.aspx with pageName set to the file's name.
/// </summary>
public class ArticleRewriteModule : IHttpModule
{
    public void Init(HttpApplication app)
    {
        app.BeginRequest += delegate
        {
            HttpRequest request = app.Context.Request;
            string path = request.AppRelativeCurrentExecutionFilePath;
            string name = Path.GetFileNameWithoutExtension(path);
            if (path.StartsWith("~/Articles/", StringComparison.OrdinalIgnoreCase) && path.IndexOf('/', 11) < 0 && name != "" && !File.Exists(request.PhysicalPath))
            {
                string query = "pageName=" + HttpUtility.UrlEncode(name);
                app.Context.RewritePath("~/Articles/ArticleDetail.aspx", "", request.QueryString.Count > 0 ? query + "&" + request.QueryString : query);
            }
        };
    }

    public void Dispose()
    {
    }
}
