// Works around two differences of Mono's System.Web from .NET's, for both sites (web.config
// httpModules): the Content-Type header gets no charset unless Response.Charset is touched, and a
// URL whose case differs from the file name is not found, because file names are case-sensitive
// here. Such a request is rewritten to the file whose name matches when case is ignored.
using System;
using System.IO;
using System.Linq;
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
        }

        public void Dispose()
        {
        }
    }
}
