// Stand-in for the third-party Wuqi.Webdiyer.AspNetPager control (AspNetPager.dll), which no package
// registry serves. Only the members the pages and SolneLia.Api's pagers use: RecordCount, PageSize,
// CurrentPageIndex (1-based), NumericButtonCount and the PageChanged event. It renders first/previous/
// numbered/next/last links that post back and raise PageChanged after setting CurrentPageIndex.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        private static readonly object EventPageChanged = new object();

        public AspNetPager() : base(HtmlTextWriterTag.Div)
        {
        }

        public int RecordCount
        {
            get { object o = ViewState["RecordCount"]; return o == null ? 0 : (int)o; }
            set { ViewState["RecordCount"] = value; }
        }

        public int PageSize
        {
            get { object o = ViewState["PageSize"]; return o == null ? 10 : (int)o; }
            set { ViewState["PageSize"] = value; }
        }

        public int CurrentPageIndex
        {
            get { object o = ViewState["CurrentPageIndex"]; return o == null ? 1 : (int)o; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public int NumericButtonCount
        {
            get { object o = ViewState["NumericButtonCount"]; return o == null ? 10 : (int)o; }
            set { ViewState["NumericButtonCount"] = value; }
        }

        public event EventHandler PageChanged
        {
            add { Events.AddHandler(EventPageChanged, value); }
            remove { Events.RemoveHandler(EventPageChanged, value); }
        }

        private int PageCount
        {
            get { return PageSize > 0 ? Math.Max(1, (RecordCount + PageSize - 1) / PageSize) : 1; }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int index;
            if (!int.TryParse(eventArgument, out index))
            {
                return;
            }
            CurrentPageIndex = Math.Max(1, Math.Min(index, PageCount));
            EventHandler handler = (EventHandler)Events[EventPageChanged];
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int count = PageCount;
            if (count <= 1)
            {
                return;
            }
            int current = Math.Max(1, Math.Min(CurrentPageIndex, count));
            int buttons = Math.Max(1, NumericButtonCount);
            int first = Math.Max(1, Math.Min(current - buttons / 2, count - buttons + 1));
            int last = Math.Min(count, first + buttons - 1);

            RenderLink(writer, "首页", 1, current > 1);
            RenderLink(writer, "上一页", current - 1, current > 1);
            for (int i = first; i <= last; i++)
            {
                RenderLink(writer, i.ToString(), i, i != current);
            }
            RenderLink(writer, "下一页", current + 1, current < count);
            RenderLink(writer, "尾页", count, current < count);
        }

        private void RenderLink(HtmlTextWriter writer, string text, int index, bool enabled)
        {
            if (enabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, index.ToString(), true));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "disabled");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
            }
            writer.Write(text);
            writer.RenderEndTag();
            writer.Write(" ");
        }
    }
}
