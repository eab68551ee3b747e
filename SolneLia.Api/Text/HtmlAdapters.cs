using System.Web.UI.Adapters;

namespace SolneLia.Api.Text
{
    // Control adapters that the public site's browser mapping (Web/ASP/ApplicationBrowserCapabilitiesFactory.cs)
    // assigns to the head, title, link and meta controls. They render their control unchanged.

    public class HtmlHeadAdapter : ControlAdapter
    {
    }

    public class HtmlTitleAdapter : ControlAdapter
    {
    }

    public class HtmlLinkAdapter : ControlAdapter
    {
    }

    public class HtmlMetaAdapter : ControlAdapter
    {
    }
}
