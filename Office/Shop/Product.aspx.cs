/*
 * Lists products on sale, with keyword and category filters taken from the query string, four sort
 * orders that can each be toggled, and a list that grows by 20 rows. The sort clause is kept in
 * Session["ProductOrderBy"] and the highlighted sort button in Session["ProductOrderByCur"], so
 * both carry over between visits. The row limit lives in ViewState["Top"] and lasts only for this
 * page. Page_Load, the four sort handlers and lnbMore_Click each call CreateProduct. CreateProduct
 * marks the current sort, queries the product view and writes HTML into ProductDiv.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using SolneLia.Api.Text;

public partial class Default_Product : WebUI.Page
{
    public string MainCss;

    protected void Page_Init(Object sender, EventArgs e)
    {
        MainCss = GetMainClass();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Title = lblTitle.Text = "商品中心";

        if (!IsPostBack)
        {
            // The list starts at 20 rows, and each click of lnbMore_Click adds 20.
            ViewState["Top"] = "20";

            // The default is the highest product ID first. A value already in the session from an
            // earlier request is kept.
            if (Session["ProductOrderBy"] == null)
            {
                Session["ProductOrderBy"] = "pk_Product desc";
            }
            // CreateProduct may set the title from a category first. A q keyword then overwrites
            // lblTitle but not the page Title.
            ProductDiv.InnerHtml = CreateProduct();

            if (Request.QueryString["q"] != null)
            {
                lblTitle.Text = HttpUtility.HtmlEncode(Request.QueryString["q"]);
            }
        }
    }
    
    #region 构建属性
    #region 搜索
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        // The keyword goes into the URL as typed and is filtered later in CreateProduct.
        Response.Redirect("Product.aspx?q=" + txtKeyword.Text.Trim());
    }
    #endregion

    #region 加载更多
    protected void lnbMore_Click(object sender, EventArgs e)
    {
        // Grows the limit by 20, for example 20 to 40 to 60, then re-queries from the first row.
        ViewState["Top"] = (20 + int.Parse(ViewState["Top"].ToString())).ToString();
        ProductDiv.InnerHtml = CreateProduct();
    }
    #endregion

    #region 排序
    /// <summary>
    /// A second click on the same sort flips between descending and ascending, while coming from
    /// another sort starts at descending. For example, "CustomerPrice asc" followed by this button
    /// gives "pk_Product desc". The other three sort buttons follow the same pattern.
    /// </summary>
    protected void lnbSort1_Click(object sender, EventArgs e)
    {
        if (Session["ProductOrderBy"].ToString() == "pk_Product desc")
        {
            Session["ProductOrderBy"] = "pk_Product asc";
        }
        else
        {
            Session["ProductOrderBy"] = "pk_Product desc";
        }
        // SetCurrent reads this to decide which button to highlight.
        Session["ProductOrderByCur"] = "1";

        ProductDiv.InnerHtml = CreateProduct();
    }

    protected void lnbSort2_Click(object sender, EventArgs e)
    {
        if (Session["ProductOrderBy"].ToString() == "CustomerPrice desc")
        {
            Session["ProductOrderBy"] = "CustomerPrice asc";
        }
        else
        {
            Session["ProductOrderBy"] = "CustomerPrice desc";
        }
        Session["ProductOrderByCur"] = "2";

        ProductDiv.InnerHtml = CreateProduct();
    }

    protected void lnbSort3_Click(object sender, EventArgs e)
    {
        if (Session["ProductOrderBy"].ToString() == "Qty desc")
        {
            Session["ProductOrderBy"] = "Qty asc";
        }
        else
        {
            Session["ProductOrderBy"] = "Qty desc";
        }
        Session["ProductOrderByCur"] = "3";

        ProductDiv.InnerHtml = CreateProduct();
    }

    protected void lnbSort4_Click(object sender, EventArgs e)
    {
        if (Session["ProductOrderBy"].ToString() == "Score desc")
        {
            Session["ProductOrderBy"] = "Score asc";
        }
        else
        {
            Session["ProductOrderBy"] = "Score desc";
        }
        Session["ProductOrderByCur"] = "4";

        ProductDiv.InnerHtml = CreateProduct();
    }

    #region 设置当前排序
    /// <summary>
    /// Clears all four highlights and then sets one. With no stored choice the first button is
    /// marked, which matches the default ID sort.
    /// </summary>
    private void SetCurrent()
    {
        lnbSort1.CssClass = "";
        lnbSort2.CssClass = "";
        lnbSort3.CssClass = "";
        lnbSort4.CssClass = "";

        if (Session["ProductOrderByCur"] != null)
        {
            switch (Session["ProductOrderByCur"].ToString())
            {
                case "1":
                    lnbSort1.CssClass = "cur";
                    break;

                case "2":
                    lnbSort2.CssClass = "cur";
                    break;

                case "3":
                    lnbSort3.CssClass = "cur";
                    break;

                case "4":
                    lnbSort4.CssClass = "cur";
                    break;
            }
        }
        else
        {
            lnbSort1.CssClass = "cur";
        }
    }
    #endregion
    #endregion

    #region 编辑商品
    /// <summary>
    /// ViewState["Top"] and Session["ProductOrderBy"] must already be set, because both are joined
    /// into the SQL text.
    /// </summary>
    private string CreateProduct()
    {
        //设置当前排序
        SetCurrent();

        // The base filter is IsSale=1 and TypeID=2; each further condition is appended with a
        // leading and.
        string sql = " and IsSale=1 and TypeID=2 ";
        System.Collections.ArrayList arr = new System.Collections.ArrayList();

        if (Request.QueryString["q"] != null)
        {
            // The filtered keyword goes in as @Keyword, and '%'+@Keyword+'%' matches it anywhere
            // in the product name.
            string keyword = CheckSql.Filter(Request.QueryString["q"]);
            sql += " and ProductName like '%'+@Keyword+'%' ";
            arr.Add(SolneLia.Office.SqlHelper.CreateParameter("@Keyword", keyword, SqlDbType.NVarChar));
        }

        if (Request.QueryString["category1"] != null)
        {
            // When both categories are given, both conditions apply, and category2 sets the title
            // because it runs last.
            Title = lblTitle.Text = HttpUtility.HtmlEncode(Request.QueryString["category1"]);
            sql += " and CategoryName1=@CategoryName1 ";
            arr.Add(SolneLia.Office.SqlHelper.CreateParameter("@CategoryName1", CheckSql.Filter(Request.QueryString["category1"]), SqlDbType.NVarChar));
        }

        if (Request.QueryString["category2"] != null)
        {
            Title = lblTitle.Text = HttpUtility.HtmlEncode(Request.QueryString["category2"]);
            sql += " and CategoryName2=@CategoryName2 ";
            arr.Add(SolneLia.Office.SqlHelper.CreateParameter("@CategoryName2", CheckSql.Filter(Request.QueryString["category2"]), SqlDbType.NVarChar));
        }

        DataTable dt_r = new DataTable();

        // fk_Company is always 0 here.
        arr.Add(SolneLia.Office.SqlHelper.CreateParameter("@fk_Company", 0, SqlDbType.Int));
        // The top count and the order clause are joined into the SQL text; only the filter values
        // are passed as parameters.
        dt_r = SolneLia.Office.SqlHelper.SqlQueryDS("select top " + ViewState["Top"].ToString() + " * from View_Product_List where fk_Company=@fk_Company " + sql + " order by " + Session["ProductOrderBy"].ToString() + "", arr).Tables[0];

        StringBuilder builder = new StringBuilder();
        if (dt_r.Rows.Count > 0)
        {
            for (int i = 0; i < dt_r.Rows.Count; i++)
            {
                // The product ID is encrypted into the detail link, the same way the cart page
                // builds its links.
                string url = "ProductDetail.aspx?id=" + Security.EncryptString(dt_r.Rows[i]["pk_Product"].ToString());

                //商品代码
                builder.Append("<div class=\"product_image_item_wrap\">");
                builder.Append("<div class=\"product_image_item\">");
                builder.Append("<a href=\"" + url + "\">");
                builder.Append("<div class=\"product_image_item_img\">");
                builder.Append("<img data-original=\"../Files/" + dt_r.Rows[i]["ImagePath"].ToString() + "\" alt=\"\" class=\"lazy\" />");
                builder.Append("</div>");
                builder.Append("<div class=\"product_image_item_title\">" + SolneLia.Office.String.SubString(dt_r.Rows[i]["ProductName"].ToString(), 20) + "<div style=\"font-size:9pt; color:#999; font-weight:normal; padding-top:5px;\">库存 " + dt_r.Rows[i]["Qty"].ToString() + " 件</div></div>");
                builder.Append("</a>");
                builder.Append("<div class=\"product_image_item_price\"><span class=\"s1\"><small style=\"font-weight:normal; font-size:11pt; margin-right:2px\">￥</small>" + SolneLia.Office.String.ToDecimal(dt_r.Rows[i]["CustomerPrice"].ToString()).ToString("N1") + "</span><a href=\"" + url + "\"><span class=\"s2\"><i class=\"icon iconfont\" style=\"color:#ccc;\">&#xf0112;</i></span></a></div>");
                builder.Append("</div>");
                builder.Append("</div>");
            }

            // The more link appears only when the rows fill the limit. With a limit of 40, 40 rows
            // show the link and 37 do not. If exactly 40 products match, the link still appears,
            // and the next load returns the same 40.
            if (dt_r.Rows.Count == int.Parse(ViewState["Top"].ToString()))
            {
                builder.Append("<div style='text-align:center; line-height:50px;' onclick=\"getMore();\">查看更多...</div>");
            }
            else
            {
                builder.Append("<div>&nbsp;</div>");
            }
        }
        else
        {
            // Shown when no product matches the filters.
            builder.Append("<div style='text-align:center; line-height:50px;'>暂无商品</div>");
        }

        return builder.ToString();
    }
    #endregion
    #endregion
}
