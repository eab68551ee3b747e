/*
 * Defines the web application class, which at each request's state-acquisition step initializes
 * the language setting and, when IP.IsBound returns true for the current language value, writes a
 * lock message and ends the response. A small factory class builds new instances of it.
 */
using System;
using System.Web;
using System.Web.SessionState;
using SolneLia.Web;
using SolneLia.Api.UI;
using System.Runtime.CompilerServices;
using System.Web.Profile;

using System.Diagnostics;

namespace ASP
{
    [CompilerGlobalScope()]
    public class global_asax : HttpApplication
    {
        private static bool __initialized;
        private void Application_AcquireRequestState(object sender, EventArgs e)
        {
            // InitLanguage must run before GetLanguage reads the value passed to IP.IsBound.
            Language.InitLanguage();
            if (IP.IsBound(Language.GetLanguage()))
            {
                Response.Write("你的IP已被锁定！");
                // Response.End stops any further processing of this request once the message is
                // written.
                Response.End();
            }
        }
        [DebuggerNonUserCode()]
        public global_asax()
        {
            if ((global_asax.__initialized == false))
            {
                global_asax.__initialized = true;
            }
        }
        protected DefaultProfile Profile
        {
            get
            {
                // A null profile casts to null; a profile of any other type throws
                // InvalidCastException.
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
namespace __ASP
{
    using System.Web;
    using System.Web.SessionState;
    using System;
    using System.Web.Profile;
    using System.Diagnostics;
    using ASP;
    internal class FastObjectFactory_app_global_asax
    {
        private FastObjectFactory_app_global_asax()
        {
        }
        private static object Create_ASP_global_asax()
        {
            // Each call returns a new instance, with nothing cached.
            return new ASP.global_asax();
        }
    }
}
