/*
 * Shows the detail page for one product that is on sale, and lets a signed-in member favorite it,
 * buy it now or add it to the cart. The product is chosen by an encrypted id in the query string.
 * On the first request, Page_Load decrypts that id into ViewState, records a browse-history row,
 * reads the product row, fills the labels and builds a one-image slider, then stores the stock
 * quantity in ViewState. The click handlers later read pk_Product and Qty from ViewState and the
 * member id from Session, so they depend on that first load having found the id.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SolneLia.Office;
using SolneLia.Api;
using SolneLia.Api.Text;
using System.Data.SqlClient;

public partial class Default_ProductDetail : WebUI.Page
{
    #region Property

    /// <summary>
    /// Set in Page_Init, so it is ready before Page_Load runs.
    /// </summary>
    public string MainCss;
    /// <summary>
    /// Filled only on the first request that has an id; on postbacks it stays null, and
    /// CreateSlider reads it, so the slider must be built after the query.
    /// </summary>
    public DataTable dtMain;

    #endregion

    #region Page Events

    protected void Page_Init(object sender, EventArgs e)
    {
        MainCss = base.GetMainClass();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Title = lblTitle.Text = "商品详情";

        // Makes the browser render a numeric input; the click handlers still parse the text
        // themselves with ToInt.
        txtQty.Attributes.Add("type", "number");

        // Postbacks skip this block and rely on the ViewState values it sets.
        if (!IsPostBack)
        {
            if (Request.QueryString["id"] != null)
            {
                // Stored as a string, and every later use calls int.Parse on it, so a decrypted
                // value that is not numeric throws there.
                ViewState["pk_Product"] = Security.DecryptString(Request.QueryString["id"]);

                // Runs before the product lookup, so a history row is written even when no on-sale
                // product matches.
                AddHistory();

                #region 绑定商品

                ArrayList pams = new ArrayList();
                pams.Add(SqlHelper.CreateParameter("@pk_Product", ViewState["pk_Product"].ToString(), SqlDbType.NVarChar));
                dtMain = SqlHelper.SqlQueryDS("select top 1 * from Product_List where pk_Product=@pk_Product and IsSale=1", pams).Tables[0];
                // When no row is found, the labels keep their markup defaults and ViewState["Qty"]
                // is never set.
                if (dtMain.Rows.Count > 0)
                {
                    string proName = "";

                    Title = proName = lblProductName.Text = dtMain.Rows[0]["ProductName"].ToString();

                    // For example, a 25-character name becomes its first 20 characters plus "...",
                    // which is 23 characters; Title and lblProductName keep the full name.
                    if (proName.Length > 20)
                    {
                        proName = proName.Substring(0, 20) + "...";
                    }
                    lblProductName1.Text = proName;
                    
                    ImgDiv.InnerHtml = CreateSlider(dtMain.Rows[0]["ImagePath"].ToString());
                    imgSmall.ImageUrl = "~/Files/" + dtMain.Rows[0]["ImagePath"].ToString();

                    // Formats to one decimal place with culture group separators, for example
                    // 1234.56 becomes "1,234.6".
                    string strPrice = SolneLia.Office.String.ToDecimal(dtMain.Rows[0]["CustomerPrice"].ToString()).ToString("N1");
                    lblPrice.Text = "<small style=\"font-weight:normal; font-size:11pt; margin-right:2px\">￥</small>" + strPrice;
                    lblPrice1.Text = strPrice;

                    lblQty.Text = "库存" + dtMain.Rows[0]["Qty"].ToString() + "件";
                    lblProductQty.Text = dtMain.Rows[0]["Qty"].ToString();
                    // Kept as text so the buy and cart handlers can check requested quantities
                    // against the stock seen at load time.
                    ViewState["Qty"] = dtMain.Rows[0]["Qty"].ToString();

                    lblDesc.Text = dtMain.Rows[0]["Description"].ToString();

                    lblSubtitle.Text = dtMain.Rows[0]["Subtitle"].ToString();
                }

                #endregion

                // Starts with the unfilled icon and swaps in the colored one only when a signed-in
                // member already has a TypeID 0 favorite for this product.
                lnbFav.Text = "<i class=\"icon iconfont\" style=\"font-size:15pt\">&#xf0208;</i><br />收藏";
                if (Session["Member_UserID"] != null && SolneLia.Office.Sql.IsExist("Member_Favorite", "fk_ID", int.Parse(ViewState["pk_Product"].ToString()), "TypeID=0 and fk_Member=" + int.Parse(Session["Member_UserID"].ToString())))
                {
                    lnbFav.Text = "<i class=\"icon iconfont\" style=\"font-size:15pt; color:#F51506\">&#xf0052;</i><br />收藏";
                }
            }
        }
    }

    /// <summary>
    /// Inserts a new row on every view, with no duplicate check, so repeat visits add repeat rows.
    /// </summary>
    private void AddHistory()
    {
        if (Session["Member_UserID"] != null)
        {
            SolneLia.Office.Member.History item = new SolneLia.Office.Member.History();
            item.fk_Member = int.Parse(Session["Member_UserID"].ToString());
            item.TypeID = 0;//商品
            item.fk_ID = int.Parse(ViewState["pk_Product"].ToString());
            item.CreateDate = DateTime.Now.ToString();
            item.InsertData();
        }
    }

    /// <summary>
    /// 创建商品详情轮换
    /// </summary>
    private string CreateSlider(string mainImg)
    {
        // Builds a gallery with a single item, the main image linked and shown via ../Files/, with
        // the product name used as its alt text.
        StringBuilder strHtml = new StringBuilder();

        strHtml.AppendLine("<div id=\"banner_box\" class=\"box_swipe\">");
        strHtml.AppendLine("<ul class=\"gallery\">");

        string img = mainImg;
        strHtml.AppendLine("<li><a href=\"../Files/" + img + "\"><img src=\"../Files/" + img + "\" alt=\"" + dtMain.Rows[0]["ProductName"].ToString() + "\" style=\"width:100%; height:350px;\" /></a></li>");

        strHtml.AppendLine("</ul>");
        strHtml.AppendLine("</div>");

        return strHtml.ToString();
    }

    #endregion

    #region Events

    /// <summary>
    /// Toggles the favorite: it checks whether a row exists, then inserts or deletes one, and sets
    /// the icon to match the new state.
    /// </summary>
    protected void lnbFav_Click(object sender, EventArgs e)
    {
        if (Session["Member_UserID"] != null)
        {
            if (!SolneLia.Office.Sql.IsExist("Member_Favorite", "fk_ID", int.Parse(ViewState["pk_Product"].ToString()), "TypeID=0 and fk_Member=" + int.Parse(Session["Member_UserID"].ToString())))
            {
                SolneLia.Office.Member.Favorite item = new SolneLia.Office.Member.Favorite();
                item.fk_Member = int.Parse(Session["Member_UserID"].ToString());
                item.TypeID = 0;//商品
                item.fk_ID = int.Parse(ViewState["pk_Product"].ToString());
                item.Title = string.Empty;
                item.Remark = string.Empty;
                item.Url = string.Empty;
                item.CreateDate = DateTime.Now.ToString();
                item.InsertData();

                lnbFav.Text = "<i class=\"icon iconfont\" style=\"font-size:15pt; color:#F51506\">&#xf0052;</i><br />收藏";
            }
            //取消收藏
            else
            {
                SolneLia.Office.Sql.SqlQuery("delete from Member_Favorite where fk_ID=" + int.Parse(ViewState["pk_Product"].ToString()) + " and TypeID=0 and fk_Member=" + int.Parse(Session["Member_UserID"].ToString()));
                lnbFav.Text = "<i class=\"icon iconfont\" style=\"font-size:15pt\">&#xf0208;</i><br />收藏";
            }
        }
        else
        {
            Util.ShowMsg(this.Page, UpdatePanel2, @"请先登录");
        }
    }

    protected void lnbMsg_Click(object sender, EventArgs e)
    {
        // Re-encrypts the id so Chat.aspx receives it in the same form this page takes from its
        // query string.
        Util.RunScript(this.Page, UpdatePanel2, "window.location.href='Chat.aspx?product=" + Security.EncryptString(ViewState["pk_Product"].ToString()) + "'");
    }

    /// <summary>
    /// Each click inserts a new TypeID 1 cart row and goes straight to the order page.
    /// </summary>
    protected void lnbBuy_Click(object sender, EventArgs e)
    {
        if (Session["Member_UserID"] != null)
        {
            int qty = SolneLia.Office.String.ToInt(txtQty.Text.Trim());
            if (qty <= 0)
            {
                Util.ShowMsg(this.Page, UpdatePanel3, @"请输入正确的数量");
                return;
            }
            // Compares against the stock captured at page load, not current stock; for example,
            // with stock 5, a request for 6 shows the shortage message.
            if (qty > SolneLia.Office.String.ToInt(ViewState["Qty"].ToString()))
            {
                Util.ShowMsg(this.Page, UpdatePanel3, @"库存不足");
                return;
            }

            SolneLia.Office.Member.Cart item = new SolneLia.Office.Member.Cart();
            item.fk_Member = int.Parse(Session["Member_UserID"].ToString());
            item.TypeID = 1;
            item.StatusID = 0;//正常
            item.fk_ID = int.Parse(ViewState["pk_Product"].ToString());
            item.Qty = qty;
            item.CreateDate = DateTime.Now.ToString();
            item.Remark = "";

            int newID = item.InsertData();

            // Holds only this one new cart id and replaces any earlier value.
            Session["Cart_IDList"] = newID;

            Util.RunScript(this.Page, UpdatePanel3, "window.location.href='Order.aspx'");
        }
        else
        {
            Util.ShowMsg(this.Page, UpdatePanel3, @"请先登录");
        }
    }

    protected void lnbAddToCart_Click(object sender, EventArgs e)
    {
        if (Session["Member_UserID"] != null)
        {
            int qty = SolneLia.Office.String.ToInt(txtQty.Text.Trim());
            if (qty <= 0)
            {
                Util.ShowMsg(this.Page, UpdatePanel3, @"请输入正确的数量");
                return;
            }
            if (qty > SolneLia.Office.String.ToInt(ViewState["Qty"].ToString()))
            {
                Util.ShowMsg(this.Page, UpdatePanel3, @"库存不足");
                return;
            }

            // Inserts only when the member has no active TypeID 0 row for this product; if one
            // exists, its quantity is left unchanged.
            if (!SolneLia.Office.Sql.IsExist("Member_Cart", "fk_ID", int.Parse(ViewState["pk_Product"].ToString()), "fk_Member=" + int.Parse(Session["Member_UserID"].ToString()) + " and StatusID=0 and TypeID=0"))
            {
                SolneLia.Office.Member.Cart item = new SolneLia.Office.Member.Cart();
                item.fk_Member = int.Parse(Session["Member_UserID"].ToString());
                item.TypeID = 0;
                item.StatusID = 0;//正常
                item.fk_ID = int.Parse(ViewState["pk_Product"].ToString());
                item.Qty = qty;
                item.CreateDate = DateTime.Now.ToString();
                item.Remark = "";

                item.InsertData();
            }
            // Navigates to the cart whether or not a row was inserted.
            Util.RunScript(this.Page, UpdatePanel3, "window.location.href='Cart.aspx'");
        }
        else
        {
            Util.ShowMsg(this.Page, UpdatePanel3, @"请先登录");
        }
    }

    #endregion
}
