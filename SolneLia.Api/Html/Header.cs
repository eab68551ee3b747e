/*
 * Adds tags to one page's head: each method appends a control to Page.Header.Controls, so the page
 * needs a server-side head or Header is null. Tags render in the order the calls are made, and
 * AddJS builds its tag as text and passes it to AddLiteral.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace SolneLia.Api.Html
{
    /// <summary>
    /// Adds meta, style sheet, script and raw tags to the page's head (head runat="server").
    /// </summary>
    public class Header
    {
        private readonly Page _page;

        public Header(Page page)
        {
            _page = page;
        }

        public void AddMeta(string name, string content)
        {
            HtmlMeta meta = new HtmlMeta();
            meta.Name = name;
            meta.Content = content;
            _page.Header.Controls.Add(meta);
        }

        public void AddCSS(string href)
        {
            HtmlLink link = new HtmlLink();
            link.Href = href;
            link.Attributes["rel"] = "stylesheet";
            link.Attributes["type"] = "text/css";
            _page.Header.Controls.Add(link);
        }

        public void AddJS(string src)
        {
            // src is attribute-encoded so that a quote in it cannot close the src attribute;
            // AddLiteral writes its html exactly as given.
            AddLiteral("<script type=\"text/javascript\" src=\"" + HttpUtility.HtmlAttributeEncode(src) + "\"></script>");
        }

        public void AddLiteral(string html)
        {
            _page.Header.Controls.Add(new LiteralControl(html));
        }
    }
}
