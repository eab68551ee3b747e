/*
 * Renders one published article chosen by the pageName query string and the current language, with
 * its previous and next links, related articles, comments and a comment form. Page_Init loads the
 * article row into dtMain and builds the head tags. The article's non-empty SEO fields override
 * the site-wide title, keywords and description. On first load Page_Load calls CreateContent,
 * which adds a click and fills the article controls. CreateContent also stores the row's key,
 * category, tags, title and comment flag in ViewState, and the batched queries and btnSubmit_Click
 * later read them back, so CreateContent has to run first. Posting a comment inserts a row and
 * redirects back to the page's comment anchor.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using SolneLia.Api.UI;
using SolneLia.Api.Text;

public partial class ArticleDetail : WebPage
{
    #region 实例化

    /// <summary>
    /// Language code read once in Page_Init and passed to every query and cache lookup below, so
    /// all content shown comes from one language.
    /// </summary>
    public string strLanguage;
    /// <summary>
    /// Holds at most one row because of the top 1 query, and zero rows when no published article
    /// matches the page name and language; later code checks Rows.Count before reading Rows[0].
    /// </summary>
    public DataTable dtMain;

    #endregion

    #region 初始化

    protected void Page_Init(object sender, EventArgs e)
    {
        SolneLia.Web.Member.List.WriteSession();
        SolneLia.Web.Member.List.IsLogin();
        strLanguage = Language.GetLanguage();

        #region 读取信息

        ArrayList arrList = new ArrayList();
        // The page name from the query string is bound as a parameter rather than spliced into the
        // SQL text.
        arrList.Add(SolneLia.Web.SqlHelper.CreateParameter("@PageName", Request.QueryString["pageName"], SqlDbType.NVarChar));
        arrList.Add(SolneLia.Web.SqlHelper.CreateParameter("@Language", strLanguage, SqlDbType.NVarChar));

        // Issue=1 limits the match to published rows; Tables[0] is the only result set this single
        // statement returns.
        dtMain = SolneLia.Web.SqlHelper.SqlQueryDS("select top 1 pk_Article,CategoryID1,CategoryID2,Title,Subtitle,Tags,Description,Clicks,Author,SEO_Title,SEO_Keyword,SEO_Description,CreateDate,IsComment from Article_List where PageName=@PageName and Issue=1 and Language=@Language", arrList).Tables[0];

        #endregion

        #region 常用模块

        SolneLia.Api.Html.Header webHeader = new SolneLia.Api.Html.Header(this.Page);

        //系统变量
        string siteTitle = SolneLia.Web.Site.Cache.GetSiteTitle(strLanguage);
        string siteKeyword = SolneLia.Web.Site.Cache.GetSiteKeyword(strLanguage);
        string siteDescription = SolneLia.Web.Site.Cache.GetSiteDescription(strLanguage);

        //判断是否有内容相关标题信息
        if (dtMain.Rows.Count > 0)
        {
            // Each SEO field replaces the site default only when non-empty; a database null gives
            // an empty string through ToString, so it also falls back to the site value.
            if (dtMain.Rows[0]["SEO_Title"].ToString() != "")
            {
                siteTitle = dtMain.Rows[0]["SEO_Title"].ToString();
            }
            if (dtMain.Rows[0]["SEO_Keyword"].ToString() != "")
            {
                siteKeyword = dtMain.Rows[0]["SEO_Keyword"].ToString();
            }
            if (dtMain.Rows[0]["SEO_Description"].ToString() != "")
            {
                siteDescription = dtMain.Rows[0]["SEO_Description"].ToString();
            }
            //内容标题
            Title = SolneLia.Web.String.GetTitle(dtMain.Rows[0]["Title"].ToString(), SolneLia.Web.Site.Cache.GetSiteTitle(strLanguage));
        }

        //Meta标签
        webHeader.AddMeta("title", siteTitle);
        webHeader.AddMeta("keywords", siteKeyword);
        webHeader.AddMeta("description", siteDescription);

        //样式
        webHeader.AddLiteral("<link rel=\"shortcut icon\" href=\"/Images/favicon.ico\" type=\"image/x-icon\" />");
        // The theme folder comes from the cached theme for this language, so each language can
        // load its own stylesheet set from a rooted path.
        webHeader.AddCSS("/Themes/" + SolneLia.Web.Site.Cache.GetSiteTheme(strLanguage) + "/font-awesome.min.css");
        webHeader.AddCSS("/Themes/" + SolneLia.Web.Site.Cache.GetSiteTheme(strLanguage) + "/swiper.min.css");
        webHeader.AddCSS("/Themes/" + SolneLia.Web.Site.Cache.GetSiteTheme(strLanguage) + "/style.css");

        //脚本
        webHeader.AddJS("/JS/jquery-2.2.4.min.js");

        #endregion
    }

    #endregion

    #region 页面加载

    /// <summary>
    /// The submit button's client onclick first fires the postback and then disables itself and
    /// changes its label, so a second click while the request runs is ignored.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //防止重复提交
        btnSubmit.Attributes["onclick"] = this.GetPostBackEventReference(btnSubmit) + ";this.disabled=true;this.value='提交中...';";

        // Content is built only on the first request; on a postback the controls keep their state,
        // and btnSubmit_Click uses the ViewState keys that CreateContent stored then.
        if (!IsPostBack)
        {
            //读取消息
            Msg.Get();

            //创建内容
            CreateContent();

            // Stops here when no article matched, because the parameters below read ViewState keys
            // that CreateContent sets only when a row exists, and calling ToString on a missing
            // key would throw.
            if (dtMain.Rows.Count == 0)
            {
                return;
            }

            // The four SELECTs are appended into one batch, so one call returns a DataSet whose
            // Tables[0] to Tables[3] are previous, next, related and comments; the indexes used
            // below depend on this append order.
            StringBuilder sb = new StringBuilder();

            ArrayList arrList = new ArrayList();
            // One parameter list serves every statement in the batch; each statement uses only the
            // names it needs.
            arrList.Add(SolneLia.Web.SqlHelper.CreateParameter("@CategoryID1", int.Parse(ViewState["CategoryID1"].ToString()), SqlDbType.Int));
            arrList.Add(SolneLia.Web.SqlHelper.CreateParameter("@pk_Article", int.Parse(ViewState["pk_Article"].ToString()), SqlDbType.Int));
            arrList.Add(SolneLia.Web.SqlHelper.CreateParameter("@Tags", ViewState["Tags"].ToString(), SqlDbType.NVarChar));
            arrList.Add(SolneLia.Web.SqlHelper.CreateParameter("@Language", strLanguage, SqlDbType.NVarChar));

            //上一篇
            sb.Append(" select top 1 PageName,Title from Article_List where CategoryID1=@CategoryID1 and pk_Article<@pk_Article and Language=@Language and Issue=1 order by CreateDate desc");

            //下一篇
            sb.Append(" select top 1 PageName,Title from Article_List where CategoryID1=@CategoryID1 and pk_Article>@pk_Article and Language=@Language and Issue=1 order by CreateDate asc");

            //相关推荐
            sb.Append(" select top " + SolneLia.Web.String.PageSize("xg") + " PageName,Title,ImagePath,ImageUrl from Article_List where Tags=@Tags and Issue=1 and Language=@Language order by newid()");

            //创建留言
            sb.Append(" select * from View_Comment_List where fk_ID=@pk_Article and TypeID=1 and Language=@Language order by CreateDate desc");

            //读取数据
            DataSet dsMain = SolneLia.Web.SqlHelper.SqlQueryDS(sb.ToString(), arrList);

            //创建留言
            if (Convert.ToBoolean(ViewState["IsComment"].ToString()))
            {
                // Tables[3] is the comment query; IsComment was saved as the column's text (for
                // example "True"), and Convert.ToBoolean parses it back.
                CommentDiv.InnerHtml = CreateComment(dsMain.Tables[3]);
            }
            else
            {
                // With comments closed, the list is replaced by a notice and the submit button is
                // hidden.
                CommentDiv.InnerHtml = "<div class=\"comment_info\">留言已关闭！</div>";
                btnSubmit.Visible = false;
            }

            //读取用户名
            if (Session["Member_UserName"] != null)
            {
                // The name box is prefilled from the logged-in member's session.
                txtName.Text = Session["Member_UserName"].ToString();
            }
            else
            {
                // Visitors without a session user name see the form, but the button is disabled.
                btnSubmit.Enabled = false;
            }

            // Tables[0] and Tables[1] each hold at most one row because of top 1.
            PNDiv.InnerHtml = CreatePN(dsMain.Tables[0], dsMain.Tables[1]);
            ArticleUL.InnerHtml = CreateList(dsMain.Tables[2]);
            // The QR data is the scheme, host and port, and the file path of this request;
            // Request.FilePath leaves out the query string.
            imgQR.ImageUrl = "/DrawQR.aspx?data=" + Context.Request.Url.Scheme + "://" + Context.Request.Url.Authority + Request.FilePath; //要生成二维码的数据
        }
    }

    #endregion

    #region 创建内容

    /// <summary>
    /// 创建内容
    /// </summary>
    private void CreateContent()
    {
        // Does nothing when no article matched, which leaves every content control at its markup
        // default.
        if (dtMain.Rows.Count > 0)
        {
            //累加点击率
            SolneLia.Web.Sql.AddClicks("Article_List", "pk_Article=" + dtMain.Rows[0]["pk_Article"].ToString(), Int32.Parse(dtMain.Rows[0]["Clicks"].ToString()));

            //保存参数
            ViewState["pk_Article"] = dtMain.Rows[0]["pk_Article"].ToString();
            // Values are stored as strings; Page_Load and btnSubmit_Click turn them back into
            // numbers and a boolean with int.Parse and Convert.ToBoolean.
            ViewState["IsComment"] = dtMain.Rows[0]["IsComment"].ToString();
            ViewState["Title"] = dtMain.Rows[0]["Title"].ToString();
            ViewState["CategoryID1"] = dtMain.Rows[0]["CategoryID1"].ToString();
            ViewState["Tags"] = dtMain.Rows[0]["Tags"].ToString();

            // The title is HTML-encoded before it goes into the label.
            lblTitle.Text = HttpUtility.HtmlEncode(dtMain.Rows[0]["Title"].ToString());
            // The info line joins tag markup, the creation time as month-day hour:minute, the
            // click count and the author, with <i></i> separators. The click count comes from
            // dtMain, which was read before AddClicks, so it is the value before this visit.
            InfoDiv.InnerHtml = SolneLia.Web.String.CreateTags(dtMain.Rows[0]["Tags"].ToString(), strLanguage) + "<i></i>" + DateTime.Parse(dtMain.Rows[0]["CreateDate"].ToString()).ToString("MM-dd HH:mm") + "<i></i>阅读：" + dtMain.Rows[0]["Clicks"].ToString() + "<i></i>作者：" + dtMain.Rows[0]["Author"].ToString();

            //副标题
            if (dtMain.Rows[0]["Subtitle"].ToString() != "")
            {
                // The subtitle block is emitted only when the field is non-empty, and its text is
                // HTML-encoded.
                SubtitleDiv.InnerHtml = "<div class=\"subtitle\">" + HttpUtility.HtmlEncode(dtMain.Rows[0]["Subtitle"].ToString()) + "</div>";
            }

            // Description holds the article body and is assigned as markup, so stored HTML
            // formatting renders.
            ContentDiv.InnerHtml = dtMain.Rows[0]["Description"].ToString();
        }
    }

    #endregion

    #region 提交

    /// <summary>
    /// Checks the form, builds a comment record tied to the current article and member, inserts it,
    /// and redirects to the article URL with the #comment anchor.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (txtName.Text.Trim() == "")
        {
            Msg.Set("请填写名称");
        }
        if (txtComment.Text.Trim() == "")
        {
            Msg.Set("请填写内容");
        }
        if (Session["SiteCheckCode"] == null || txtCode.Text.Trim() == "")
        {
            Msg.Set("请填写验证码");
        }
        // The code check ignores case because both sides are lower-cased, so "aB3" matches "Ab3".
        if (Session["SiteCheckCode"] != null && Session["SiteCheckCode"].ToString().ToLower() != txtCode.Text.Trim().ToLower())
        {
            Msg.Set("验证码错误");
        }

        //读取邮箱
        SolneLia.Web.Member.List memberList = new SolneLia.Web.Member.List();
        // Loads the member by the session's user ID to supply the comment's email and creator ID,
        // so Member_UserID has to be in session.
        memberList.GetData(int.Parse(Session["Member_UserID"].ToString()));

        SolneLia.Web.Comment.List commentList = new SolneLia.Web.Comment.List();

        // The article title is taken from ViewState, which was saved on first load, because dtMain
        // is not consulted here.
        commentList.Title = ViewState["Title"].ToString();
        commentList.Subtitle = string.Empty;
        commentList.Description = txtComment.Text.Trim();
        commentList.Feedback = string.Empty;
        commentList.Visual = string.Empty;

        commentList.Author = txtName.Text.Trim();
        commentList.Email = memberList.Email;
        commentList.Phone = string.Empty;
        commentList.Address = string.Empty;
        commentList.Website = string.Empty;

        commentList.IPAddress = SolneLia.Web.IP.Get();
        commentList.Browser = SolneLia.Web.String.GetBrowserInfo();
        commentList.Issue = true;
        commentList.IsComment = false;
        commentList.IsRecommend = false;
        commentList.IsRead = false;
        // Timestamps are stored as DateTime.Now text, formatted by the server's current culture.
        commentList.ReadDate = System.DateTime.Now.ToString();
        commentList.Clicks = 0;

        // fk_ID links the comment to this article, and TypeID 1 matches the fk_ID/TypeID filter
        // that Page_Load uses to list comments.
        commentList.fk_ID = int.Parse(ViewState["pk_Article"].ToString());
        commentList.SortID = 0;
        commentList.TypeID = 1;
        commentList.StatusID = 0;

        commentList.Score = 0;
        commentList.ScoreIn = 0;
        commentList.CreateDate = System.DateTime.Now.ToString();
        commentList.CreateUserID = memberList.pk_Member;
        commentList.ModifyDate = System.DateTime.Now.ToString();
        commentList.ModifyUserID = 0;
        // The language is read again from Language.GetLanguage rather than from strLanguage.
        commentList.Language = SolneLia.Api.UI.Language.GetLanguage();

        // The insert happens before the redirect; the redirect ends this request.
        commentList.InsertData();

        //跳转到评论
        Response.Redirect(SolneLia.Web.Site.Cache.GetUrlExtension(Request.QueryString["pageName"], SolneLia.Api.UI.Language.GetLanguage()) + "#comment");
    }

    #endregion

    #region 创建评论

    /// <summary>
    /// 创建评论
    /// </summary>
    /// <returns></returns>
    private string CreateComment(DataTable dt)
    {
        // Returns one <ul><li> block per comment row in the query's newest-first order, or a
        // no-comments notice when the table is empty.
        StringBuilder sb = new StringBuilder();
        if (dt.Rows.Count > 0)
        {
            string strImage = string.Empty;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                //读取头像
                if (dt.Rows[i]["ImagePath"].ToString() != "")
                {
                    // A stored avatar path goes to Files.aspx encrypted by Security.EncryptString;
                    // rows without a path use the default avatar.
                    strImage = "/Files.aspx?image=" + Security.EncryptString(dt.Rows[i]["ImagePath"].ToString());
                }
                else
                {
                    strImage = "/Images/avatar.jpg";
                }

                sb.Append("<ul>");
                sb.Append("<li>");
                sb.Append("<img src=\"" + strImage + "\" />");
                sb.Append("<div class=\"clbody\">");
                sb.Append("<div class=\"cinfo\">");
                // The author name passes through Function.GetFormatName with {2, 4} and "*" before
                // it is HTML-encoded.
                sb.Append("<h5>" + HttpUtility.HtmlEncode(Function.GetFormatName(dt.Rows[i]["Author"].ToString(), new int[] { 2, 4 }, "*")) + "</h5>");
                sb.Append("</div>");
                // The date shows year, month, day, hour and minute with Chinese unit characters.
                sb.Append("<em>" + DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("yyyy年MM月dd日 HH:mm") + "</em>");
                sb.Append("<p>" + HttpUtility.HtmlEncode(dt.Rows[i]["Description"].ToString()) + "</p>");

                //管理员回复
                if (dt.Rows[i]["Feedback"].ToString() != "")
                {
                    // The reply block is added only when a feedback text exists; it follows the
                    // comment body inside the same clbody div.
                    sb.Append("<div class=\"comment-feedback\">");
                    sb.Append("[管理员回复] " + dt.Rows[i]["Feedback"].ToString());
                    sb.Append("</div>");
                }

                sb.Append("</div>");
                sb.Append("</li>");
                sb.Append("</ul>");
            }
        }
        else
        {
            sb.Append("<div class=\"comment_info\">暂无留言！</div>");
        }

        return sb.ToString();
    }

    #endregion

    #region 创建上下篇

    /// <summary>
    /// 创建上下篇
    /// </summary>
    /// <param name="dt1"></param>
    /// <param name="dt2"></param>
    /// <returns></returns>
    private string CreatePN(DataTable dt1, DataTable dt2)
    {
        // Each input table comes from a top 1 query, so this returns at most one previous and one
        // next link, or an empty string when neither exists.
        StringBuilder sb = new StringBuilder();

        // "Previous" is the most recently created article with a smaller key in the same category
        // and language; "next" is the earliest created with a larger key.
        if (dt1.Rows.Count > 0)
        {
            // Links go through GetUrlExtension so they match the site's URL form for the language;
            // titles are HTML-encoded.
            sb.Append("<span><b>上一篇：</b><a href=\"" + SolneLia.Web.Site.Cache.GetUrlExtension(dt1.Rows[0]["PageName"].ToString(), strLanguage) + "\">" + HttpUtility.HtmlEncode(dt1.Rows[0]["Title"].ToString()) + "</a></span>");
        }

        if (dt2.Rows.Count > 0)
        {
            sb.Append("<span><b>下一篇：</b><a href=\"" + SolneLia.Web.Site.Cache.GetUrlExtension(dt2.Rows[0]["PageName"].ToString(), strLanguage) + "\">" + HttpUtility.HtmlEncode(dt2.Rows[0]["Title"].ToString()) + "</a></span>");
        }

        return sb.ToString();
    }

    #endregion

    #region 创建直达列表

    /// <summary>
    /// 创建直达列表
    /// </summary>
    /// <returns></returns>
    private string CreateList(DataTable dt)
    {
        // Rows are articles whose Tags string equals this article's Tags exactly, in random order
        // from newid(), limited by the "xg" page size.
        StringBuilder sb = new StringBuilder();

        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string strImage = "";

                //读取图片
                if (dt.Rows[i]["ImagePath"].ToString() != "")
                {
                    // A stored image path is served encrypted through Files.aspx; otherwise the
                    // row's ImageUrl is used as given.
                    strImage = "/Files.aspx?image=" + Security.EncryptString(dt.Rows[i]["ImagePath"].ToString());
                }
                else
                {
                    strImage = dt.Rows[i]["ImageUrl"].ToString();
                }

                // Each item opens in a new tab, and the title is HTML-encoded for both the alt
                // text and the caption.
                sb.Append("<li><a href=\"" + SolneLia.Web.Site.Cache.GetUrlExtension(dt.Rows[i]["PageName"].ToString(), strLanguage) + "\" target=\"_blank\"><div class=\"img\"><img src=\"" + strImage + "\" alt=\"" + HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "\"></div><p>" + HttpUtility.HtmlEncode(dt.Rows[i]["Title"].ToString()) + "</p></a></li>");
            }
        }

        // Returns an empty string when no related rows came back, which leaves the list empty.
        return sb.ToString();
    }

    #endregion
}
