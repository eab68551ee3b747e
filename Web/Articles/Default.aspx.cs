/*
 * Builds one page of issued articles in the current language: a single batch returns the total
 * match count and the rows of the asked page, the rows become list items, and the count decides
 * whether the next link shows.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SolneLia.Api.UI;

/// <summary>
/// 文章列表：?q= 搜索标题和标签，?page= 页码，每页条数同首页最新文章
/// </summary>
public class Articles_Default : WebPage
{
    #region 页面定义

    protected HtmlGenericControl ArticleUL;
    protected HyperLink hlPrev;
    protected HyperLink hlNext;
    public string strLanguage;

    #endregion

    #region 页面加载

    protected void Page_Load(object sender, EventArgs e)
    {
        strLanguage = Language.GetLanguage();
        Title = SolneLia.Web.String.GetTitle("文章", SolneLia.Web.Site.Cache.GetSiteTitle(strLanguage));

        string keyword = Request.QueryString["q"] ?? "";
        int page;
        // A missing, non-numeric, zero or negative page falls back to page 1, so the offset below
        // never goes negative.
        if (!int.TryParse(Request.QueryString["page"], out page) || page < 1)
        {
            page = 1;
        }
        // The page size is the site row's PageSizeZX column, and a value there that is not a
        // number throws here.
        int pageSize = int.Parse(SolneLia.Web.String.PageSize("zx"));

        ArrayList arrList = new ArrayList();
        arrList.Add(SolneLia.Web.SqlHelper.CreateParameter("@Language", strLanguage, SqlDbType.NVarChar));
        arrList.Add(SolneLia.Web.SqlHelper.CreateParameter("@Keyword", keyword, SqlDbType.NVarChar));
        // The keyword is wrapped in % on the server, so an empty q matches every issued article of
        // the language. Both statements share this clause, so the count and the listed rows cover
        // the same matches.
        string from = " from Article_List where Issue=1 and Language=@Language and (Title like '%'+@Keyword+'%' or Tags like '%'+@Keyword+'%')";
        // Tables[0] holds the count and Tables[1] the page. For example, page 3 with pageSize 10
        // gives offset 20, so rows 21 to 30 are fetched.
        DataSet dsMain = SolneLia.Web.SqlHelper.SqlQueryDS("select count(*)" + from + "; select PageName,Title,CreateDate,Clicks" + from
            + " order by SortID desc,CreateDate desc,pk_Article desc offset " + (page - 1) * pageSize + " rows fetch next " + pageSize + " rows only", arrList);

        StringBuilder sb = new StringBuilder();
        foreach (DataRow row in dsMain.Tables[1].Rows)
        {
            sb.Append("<li><a href=\"" + SolneLia.Web.Site.Cache.GetUrlExtension(row["PageName"].ToString(), strLanguage) + "\">" + HttpUtility.HtmlEncode(row["Title"].ToString()) + "</a>");
            sb.Append("<span>" + DateTime.Parse(row["CreateDate"].ToString()).ToString("MM-dd HH:mm") + "</span><span>阅读(" + row["Clicks"] + ")</span></li>");
        }
        ArticleUL.InnerHtml = sb.Length > 0 ? sb.ToString() : "<li>暂无文章！</li>";

        //翻页
        string url = SolneLia.Web.Site.Cache.GetUrlExtension("Default", strLanguage) + "?q=" + HttpUtility.UrlEncode(keyword) + "&page=";
        hlPrev.Visible = page > 1;
        hlPrev.NavigateUrl = url + (page - 1);
        // The next link shows only while matches remain past this page. With 25 matches and
        // pageSize 10, page 2 shows it (25 > 20) and page 3 does not (25 > 30 fails).
        hlNext.Visible = Convert.ToInt32(dsMain.Tables[0].Rows[0][0]) > page * pageSize;
        hlNext.NavigateUrl = url + (page + 1);
    }

    #endregion
}
