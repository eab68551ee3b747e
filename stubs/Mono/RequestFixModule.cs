// Works around three differences of Mono's System.Web from .NET's, for both sites (web.config
// httpModules): the Content-Type header gets no charset unless Response.Charset is touched; a
// URL whose case differs from the file name is not found, because file names are case-sensitive
// here, so such a request is rewritten to the file whose name matches when case is ignored; and
// Response.Redirect sends non-ASCII characters raw in the Location header, where .NET escapes them.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace ASP
{
    public class RequestFixModule : IHttpModule
    {
        public void Init(HttpApplication app)
        {
            app.BeginRequest += delegate
            {
                HttpContext context = app.Context;
                context.Response.Charset = "utf-8";
                string path = context.Request.PhysicalPath;
                if (File.Exists(path) || Directory.Exists(path))
                {
                    return;
                }
                string real = context.Request.PhysicalApplicationPath.TrimEnd('/');
                string virtualPath = "~";
                foreach (string segment in context.Request.AppRelativeCurrentExecutionFilePath.Substring(2).Split('/'))
                {
                    string match = Directory.Exists(real) ? Directory.GetFileSystemEntries(real).Select(Path.GetFileName)
                        .FirstOrDefault(n => string.Equals(n, segment, StringComparison.OrdinalIgnoreCase)) : null;
                    if (match == null)
                    {
                        return;
                    }
                    real = Path.Combine(real, match);
                    virtualPath += "/" + match;
                }
                context.RewritePath(virtualPath, context.Request.PathInfo, context.Request.QueryString.ToString());
            };
            app.PreSendRequestHeaders += delegate
            {
                string location = app.Response.RedirectLocation;
                if (location != null)
                {
                    app.Response.RedirectLocation = Regex.Replace(location, "[^\\x00-\\x7F]+", m => HttpUtility.UrlEncode(m.Value));
                }
            };
        }

        public void Dispose()
        {
        }
    }
}
