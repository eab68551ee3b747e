/*
 * Supplies a page base class that keeps page state in session rather than in the page, and that
 * emits the shared stylesheet links.
 */
using System.Web.UI;

/// <summary>
/// WebUI 的摘要说明
/// </summary>
public class WebUI
{
	public WebUI()
	{
	}

    public class Page : System.Web.UI.Page
    {
        private PageStatePersister _pers;

        /// <summary>
        /// The SessionPageStatePersister is created lazily on first access and reused for the rest
        /// of this page instance.
        /// </summary>
        protected override PageStatePersister PageStatePersister
        {
            get
            {
                if (_pers == null)
                {
                    _pers = new SessionPageStatePersister(this);
                }
                return _pers;
            }
        }
        /// <summary>
        /// 返回CSS样式
        /// </summary>
        /// <returns></returns>
        public string GetMainClass()
        {
            return "<link rel=\"stylesheet\" type=\"text/css\" href=\"css/main.css?v=1\" /><link rel=\"stylesheet\" href=\"icon/Ali/iconfont.css?v=1\" /><link rel=\"stylesheet\" href=\"icon/Ali2/iconfont.css?v=1\" />";
        }
    }
}
