using Wuqi.Webdiyer;

namespace SolneLia.Api.UI
{
    /// <summary>
    /// Pager of the member-facing pages; it pages exactly as AdminPager does.
    /// </summary>
    public class WebPager : AdminPager
    {
        public WebPager(AspNetPager pager) : base(pager)
        {
        }
    }
}
