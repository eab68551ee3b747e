/*
 * Builds the home page for the current language: head tags from cached site settings, then, on
 * first load, one batched query that feeds a random image slider and a latest-articles list.
 * Tables[0] goes to CreateSlider and Tables[1] to CreateNews, following the order the SELECTs are
 * appended. Both builders link each row to Articles/PageName through GetUrlExtension. A stored
 * image is served through Files.aspx with an encrypted path, and ImageUrl is used otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Text;
using SolneLia.Api.UI;
using SolneLia.Api.Text;

public partial class _Default : WebPage
{
    #region 页面定义

    /// <summary>
    /// Language code read in Page_Init and used by every query and cache call on this page.
    /// </summary>
    public string strLanguage;

    #endregion

    #region 初始化页面

    protected void Page_Init(object sender, EventArgs e)
    {
        //创建用户会话
        SolneLia.Web.Member.List.WriteSession();

        //判断用户登录状态
        SolneLia.Web.Member.List.IsLogin();

        //读取语言
        strLanguage = Language.GetLanguage();

        #region 常用模块

        SolneLia.Api.Html.Header webHeader = new SolneLia.Api.Html.Header(this.Page);

        //Meta标签
        webHeader.AddMeta("title", SolneLia.Web.Site.Cache.GetSiteTitle(strLanguage));
        webHeader.AddMeta("keywords", SolneLia.Web.Site.Cache.GetSiteKeyword(strLanguage));
        webHeader.AddMeta("description", SolneLia.Web.Site.Cache.GetSiteDescription(strLanguage));

        //样式
        webHeader.AddLiteral("<link rel=\"shortcut icon\" href=\"Images/favicon.ico\" type=\"image/x-icon\" />");
        // Paths here have no leading slash, so they resolve relative to the page's folder, which
        // for this page is the site root.
        webHeader.AddCSS("Themes/" + SolneLia.Web.Site.Cache.GetSiteTheme(strLanguage) + "/font-awesome.min.css");
        webHeader.AddCSS("Themes/" + SolneLia.Web.Site.Cache.GetSiteTheme(strLanguage) + "/swiper.min.css");
        webHeader.AddCSS("Themes/" + SolneLia.Web.Site.Cache.GetSiteTheme(strLanguage) + "/style.css");

        //脚本
        webHeader.AddJS("JS/jquery-2.2.4.min.js");

        //页面标题
        Title = SolneLia.Web.Site.Cache.GetSiteTitle(strLanguage);

        #endregion
    }

    #endregion

    #region 页面加载

    protected void Page_Load(object sender, EventArgs e)
    {
        // The lists are built only on the first request, and postbacks keep the rendered markup.
        if (!IsPostBack)
        {
            // The two SELECTs go out as one batch; the first returns random rows limited by the
            // "gd" size, and the second returns rows ordered by SortID, then newest.
            StringBuilder sb = new StringBuilder();

            ArrayList arrList = new ArrayList();
            arrList.Add(SolneLia.Web.SqlHelper.CreateParameter("@Language", strLanguage, SqlDbType.NVarChar));

            //创建图片集
            sb.Append(" select top " + SolneLia.Web.String.PageSize("gd") + " Title,PageName,CreateDate,Tags,Subtitle,ImagePath,ImageUrl from Article_List where Issue=1 and Language=@Language order by newid()");

            //创建最新文章
            sb.Append(" select top " + SolneLia.Web.String.PageSize("zx") + " Title,PageName,CreateDate,Tags,Subtitle,ImagePath,ImageUrl,Clicks,SortID from Article_List where Issue=1 and Language=@Language order by SortID desc,CreateDate desc,pk_Article desc");

            // Tables[0] is the slider set and Tables[1] the latest list, following the append
            // order above.
            DataSet dsMain = SolneLia.Web.SqlHelper.SqlQueryDS(sb.ToString(), arrList);

            SliderDiv.InnerHtml = CreateSlider(dsMain.Tables[0]);
            NewsUL.InnerHtml = CreateNews(dsMain.Tables[1]);

            // The more link points to the article list with page=2 in the query string.
            hlMore.NavigateUrl = SolneLia.Web.Site.Cache.GetUrlExtension("Articles/Default", strLanguage) + "?page=2";
        }
    }

    #endregion

    #region 创建滚动

    /// <summary>
    /// 创建滚动
    /// </summary>
    /// <returns></returns>
    private string CreateSlider(DataTable dt)
    {
        // Emits one swiper-slide div per row, in the random order from newid(), or an empty string
        // when no rows came back.
        StringBuilder sb = new StringBuilder();
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string strImage = "";

                //读取图片
                if (dt.Rows[i]["ImagePath"].ToString() != "")
                {
                    strImage = "Files.aspx?image=" + Security.EncryptString(dt.Rows[i]["ImagePath"].ToString());
                }
                else
                {
                    strImage = dt.Rows[i]["ImageUrl"].ToString();
                }

                //读取跳转链接
                string strUrl = SolneLia.Web.Site.Cache.GetUrlExtension("Articles/" + dt.Rows[i]["PageName"].ToString(), strLanguage);

                sb.Append("<div class=\"swiper-slide\">");
                // The same encoded title serves as the image alt text and the caption.
                sb.Append("<a href=\"" + strUrl + "\" target=\"_blank\"><img src=\"" + strImage + "\" alt=\"" + HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "\" /><p>" + HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "</p></a>");
                sb.Append("</div>");
            }
        }
        return sb.ToString();
    }

    #endregion

    #region 创建新闻

    /// <summary>
    /// 创建新闻
    /// </summary>
    /// <returns></returns>
    private string CreateNews(DataTable dt)
    {
        // Emits one list item per row with image, linked title, shortened subtitle, tags, date,
        // clicks and a pinned marker.
        StringBuilder sb = new StringBuilder();
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string strImage = "";

                //读取标题长度
                int intLength = Int32.Parse(SolneLia.Web.Site.Cache.GetArticleTitleLength(strLanguage));

                //读取图片
                if (dt.Rows[i]["ImagePath"].ToString() != "")
                {
                    // The title length setting is parsed again on each loop pass; it is used to
                    // cut the subtitle below.
                    strImage = "Files.aspx?image=" + Security.EncryptString(dt.Rows[i]["ImagePath"].ToString());
                }
                else
                {
                    strImage = dt.Rows[i]["ImageUrl"].ToString();
                }

                //读取跳转链接
                string strUrl = SolneLia.Web.Site.Cache.GetUrlExtension("Articles/" + dt.Rows[i]["PageName"].ToString(), strLanguage);

                sb.Append("<li>");
                sb.Append("<div class=\"img\"><a href=\"" + strUrl + "\" target=\"_blank\"><img src=\"" + strImage + "\" alt=\"" + HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "\" /></a></div>");
                sb.Append("<div class=\"info\">");
                sb.Append("<h2><a href=\"" + strUrl + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "</a></h2>");
                // The subtitle is shortened to the cached length by SubString, then HTML-encoded.
                sb.Append("<div class=\"moreinfo\">" + HttpUtility.HtmlEncode(SolneLia.Web.String.SubString(dt.Rows[i]["Subtitle"].ToString(), intLength)) + "</div>");
                sb.Append("<div class=\"moreinfo\">");

                //输出标签
                sb.Append("<span>" + SolneLia.Web.String.CreateTags(dt.Rows[i]["Tags"].ToString(), strLanguage) + "</span>");
                // The creation date is shown as month-day hour:minute, without the year.
                sb.Append("<span>" + DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("MM-dd HH:mm") + "</span>");
                sb.Append("<span>阅读(" + dt.Rows[i]["Clicks"].ToString() + ")</span>");

                // A SortID above zero marks a pinned article; the query also puts such rows first,
                // because it sorts by SortID desc.
                if (Int32.Parse(dt.Rows[i]["SortID"].ToString()) > 0)
                {
                    sb.Append("<span class=\"top\">置顶</span>");
                }

                sb.Append("</div>");
                sb.Append("</div>");
                sb.Append("</li>");
            }
        }
        // Returns an empty string when there are no rows.
        return sb.ToString();
    }

    #endregion
}
