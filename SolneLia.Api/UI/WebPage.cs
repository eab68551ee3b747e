using System.Web.UI;

namespace SolneLia.Api.UI
{
    /// <summary>
    /// Base of the public-site pages.
    /// </summary>
    public class WebPage : Page
    {
    }
}
