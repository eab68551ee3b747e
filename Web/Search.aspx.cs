/*
 * Shows a search box and, on submit, redirects to the article list for the current language with
 * the trimmed keyword in the q query parameter; the search itself is not run here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SolneLia.Api.UI;

public partial class Search : WebPage
{
    #region 页面定义

    public string strLanguage;

    #endregion

    #region 初始化页面

    /// <summary>
    /// The language is read first because every cache lookup for the head tags and title depends on
    /// it.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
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
        webHeader.AddCSS("Themes/" + SolneLia.Web.Site.Cache.GetSiteTheme(strLanguage) + "/font-awesome.min.css");
        webHeader.AddCSS("Themes/" + SolneLia.Web.Site.Cache.GetSiteTheme(strLanguage) + "/swiper.min.css");
        webHeader.AddCSS("Themes/" + SolneLia.Web.Site.Cache.GetSiteTheme(strLanguage) + "/style.css");

        //脚本
        webHeader.AddJS("JS/jquery-2.2.4.min.js");

        //页面标题
        Title = SolneLia.Web.String.GetTitle("搜索", SolneLia.Web.Site.Cache.GetSiteTitle(strLanguage));

        #endregion
    }

    #endregion

    #region 页面加载

    /// <summary>
    /// The button's onclick fires the postback first, then disables the button and changes its
    /// label, so repeated clicks during the redirect are ignored.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //防止重复提交
        btnSearch.Attributes["onclick"] = this.GetPostBackEventReference(btnSearch) + ";this.disabled=true;this.value='跳转...';";
    }

    #endregion

    #region 搜索

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Only leading and trailing spaces are trimmed, so "  news " becomes q=news.
        Response.Redirect(SolneLia.Web.Site.Cache.GetUrlExtension("Articles/Default", strLanguage) + "?q=" + txtKeyword.Text.Trim());
    }

    #endregion
}
