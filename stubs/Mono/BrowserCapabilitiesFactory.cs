// Replacement for System.Web.Configuration.BrowserCapabilitiesFactory, which Mono's System.Web lacks
// (an assembly holding a subclass of it breaks Assembly.GetTypes under Mono), and for the
// App_Browsers control adapters that Mono drops. Declared in namespace ASP, so the public site's
// ASP.ApplicationBrowserCapabilitiesFactory (Web/ASP) derives from it unchanged. Register(), called from
// Application_Start, wraps the capabilities provider: each request's capabilities go through that
// factory, and its adapter entries (assembly-qualified control type name -> adapter type name, the
// .NET form) become the Type -> Type entries Mono's Control.ResolveAdapter reads.
// Mono looks for adapters only once Request.Browser exists or when the site has an App_Browsers file.
// A site whose application class has no Application_Start lists BrowserCapabilitiesModule in
// web.config httpModules: it calls Register() once and reads Request.Browser at each request's start.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Web;
using System.Web.Compilation;
using System.Web.Configuration;

namespace ASP
{
    public class BrowserCapabilitiesFactory
    {
        public static void Register()
        {
            Type type = BuildManager.GetType("ASP.ApplicationBrowserCapabilitiesFactory", false);
            if (type != null)
            {
                HttpCapabilitiesBase.BrowserCapabilitiesProvider = new FactoryCapabilitiesProvider(
                    HttpCapabilitiesBase.BrowserCapabilitiesProvider, (BrowserCapabilitiesFactory)Activator.CreateInstance(type));
            }
        }

        public virtual void ConfigureBrowserCapabilities(NameValueCollection headers, HttpBrowserCapabilities browserCaps)
        {
            DefaultProcessBrowsers(false, headers, browserCaps);
            ConfigureCustomCapabilities(headers, browserCaps);
        }

        public virtual void ConfigureCustomCapabilities(NameValueCollection headers, HttpBrowserCapabilities browserCaps)
        {
        }

        protected virtual void DefaultProcessBrowsers(bool ignoreApplicationBrowsers, NameValueCollection headers, HttpBrowserCapabilities browserCaps)
        {
        }

        protected virtual void PopulateMatchedHeaders(IDictionary dictionary)
        {
        }

        private class FactoryCapabilitiesProvider : HttpCapabilitiesProvider
        {
            private readonly HttpCapabilitiesProvider _inner;
            private readonly BrowserCapabilitiesFactory _factory;

            public FactoryCapabilitiesProvider(HttpCapabilitiesProvider inner, BrowserCapabilitiesFactory factory)
            {
                _inner = inner;
                _factory = factory;
            }

            public override HttpBrowserCapabilities GetBrowserCapabilities(HttpRequest request)
            {
                HttpBrowserCapabilities caps = _inner.GetBrowserCapabilities(request);
                _factory.ConfigureBrowserCapabilities(request.Headers, caps);
                IDictionary adapters = caps.Adapters;
                foreach (object key in new ArrayList(adapters.Keys))
                {
                    if (key is string)
                    {
                        Type control = Type.GetType((string)key, false);
                        Type adapter = BuildManager.GetType((string)adapters[key], false);
                        adapters.Remove(key);
                        if (control != null && adapter != null)
                        {
                            adapters[control] = adapter;
                        }
                    }
                }
                return caps;
            }
        }
    }

    public class BrowserCapabilitiesModule : IHttpModule
    {
        private static bool registered;

        public void Init(HttpApplication app)
        {
            lock (typeof(BrowserCapabilitiesModule))
            {
                if (!registered)
                {
                    BrowserCapabilitiesFactory.Register();
                    registered = true;
                }
            }
            app.BeginRequest += delegate { HttpBrowserCapabilities caps = app.Request.Browser; };
        }

        public void Dispose()
        {
        }
    }
}
