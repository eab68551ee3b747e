/*
 * Builds an HttpContext from a SimpleWorkerRequest for Default.aspx rooted at the test's base
 * directory. It attaches an empty session and installs the result as HttpContext.Current until
 * Dispose clears it, so callers wrap the code under test in a using block.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;

namespace SolneLia.Tests
{
    /// <summary>
    /// A request with a session for code that reads HttpContext.Current outside a site.
    /// </summary>
    public class FakeRequest : IDisposable
    {
        public FakeRequest()
        {
            HttpContext context = new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "Default.aspx", "", new StringWriter()));
            // The session has id "test", a 20-minute timeout and in-process mode, and it is marked
            // new.
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
        }

        public void Dispose()
        {
            // Clears the current context so code run after the using block no longer finds this
            // request or its session.
            HttpContext.Current = null;
        }
    }
}
