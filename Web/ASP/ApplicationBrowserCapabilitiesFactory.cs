/*
 * Assigns the same control adapters to every request's browser capabilities without inspecting
 * request headers. Default browser processing calls one helper, which maps the HTML head, title,
 * link and meta controls to adapter types. The custom-capabilities hook is empty, and header
 * population defers to the base factory.
 */
namespace ASP
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Web;
    using System.Web.Configuration;


    public class ApplicationBrowserCapabilitiesFactory : BrowserCapabilitiesFactory
    {
    
        /// <summary>
        /// Left empty, so no capabilities are added beyond those set during default processing.
        /// </summary>
        public override void ConfigureCustomCapabilities(NameValueCollection headers, HttpBrowserCapabilities browserCaps)
        {
        }

        protected override void DefaultProcessBrowsers(bool ignoreApplicationBrowsers, NameValueCollection headers, HttpBrowserCapabilities browserCaps)
        {

            // The helper's true result is discarded, and the flag and headers never change which
            // adapters are set.
            this.DefaultrefbrowseridAProcess(headers, browserCaps);
        }
        
        private bool DefaultrefbrowseridAProcess(NameValueCollection headers, HttpBrowserCapabilities browserCaps)
        {
            IDictionary capabilities = browserCaps.Capabilities;

            // Each key is a control's assembly-qualified type name, and the adapter name assigned
            // to it replaces any earlier entry for that key.
            browserCaps.Adapters["System.Web.UI.HtmlControls.HtmlHead, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"] = "SolneLia.Api.Text.HtmlHeadAdapter";
            browserCaps.Adapters["System.Web.UI.HtmlControls.HtmlTitle, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"] = "SolneLia.Api.Text.HtmlTitleAdapter";
            browserCaps.Adapters["System.Web.UI.HtmlControls.HtmlLink, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"] = "SolneLia.Api.Text.HtmlLinkAdapter";
            browserCaps.Adapters["System.Web.UI.HtmlControls.HtmlMeta, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"] = "SolneLia.Api.Text.HtmlMetaAdapter";


            return true;
        }
        
        /// <summary>
        /// Contributes no header names of its own, so the matched set is exactly what the base
        /// collects.
        /// </summary>
        protected override void PopulateMatchedHeaders(IDictionary dictionary)
        {
            base.PopulateMatchedHeaders(dictionary);
        }
        
    }
}
