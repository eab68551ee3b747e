/*
 * Renders the shop's bottom navigation bar with four entries and highlights the one for the
 * current page. CreateNavPanel gives each entry a css_<page> class, and Page_Load swaps the class
 * matching the request's file name for "active". When a member id is in the session, it also adds
 * badge counts for open cart items and unread messages.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;
using SolneLia.Office;

public partial class Default_Footer : System.Web.UI.UserControl
{
    #region ## 页面载入 ##
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Example: a request for Cart.aspx yields "cart", so "css_cart" becomes "active".
            // Pages with no matching entry, such as Login.aspx, leave every class unchanged.
            NavPanel.InnerHtml = 
                CreateNavPanel().Replace("css_" + Path.GetFileNameWithoutExtension(HttpContext.Current.Request.FilePath).ToLower(), "active");
        }
    }
    #endregion

    #region ## 自定义方法 ##
    private string CreateNavPanel()
    {

        StringBuilder sb = new StringBuilder();
        sb.Append("<div id=\"footer\" class=\"footer\">" );

        // 首页
        sb.Append("<div id=\"icon1\" class=\"row-item css_default\" onclick=\"openUrl('Default.aspx')\">" );
        sb.Append("<div><i class=\"icon iconfont\">&#xf00f1;</i></div>");
        sb.Append("<p>首页</p>" );
        sb.Append("</div>" );

        // 商品
        sb.Append("<div id=\"icon2\" class=\"row-item css_product\" onclick=\"openUrl('Product.aspx')\">" );
        sb.Append("<div><i class=\"icon iconfont\">&#xf00bf;</i></div>");
        sb.Append("<p>商品</p>" );
        sb.Append("</div>" );

        // 购物车
        sb.Append("<div id=\"icon3\" class=\"row-item css_cart\" onclick=\"openUrl('Cart.aspx')\">" );
        sb.Append("<div><i class=\"icon iconfont\">&#xf009f;</i></div>");
        // Anonymous visitors get no badges, because the counts are queried only when a member id
        // is in the session.
        if (Session["Member_UserID"] != null)
        {
            // Counts the member's Member_Cart rows with StatusID=0 and TypeID=0; the badge appears
            // only for a count above zero.
            int cartcount = Sql.GetResultCount("Member_Cart", "fk_Member=" + Session["Member_UserID"].ToString() + " and StatusID=0 and TypeID=0");
            if (cartcount > 0)
            {
                sb.Append("<div class=\"footer_unread\">" + cartcount.ToString() + "</div>");
            }
        }
        sb.Append("<p>购物车</p>" );
        sb.Append("</div>" );

        // 我的
        sb.Append("<div id=\"icon4\" class=\"row-item css_member\" onclick=\"openUrl('Member.aspx')\">" );
        sb.Append("<div><i class=\"icon iconfont\">&#xf00f3;</i></div>");
        if (Session["Member_UserID"] != null)
        {
            // Counts messages to the member with IsRead=0. Message.aspx sets IsRead=1 when its
            // message list opens, so this badge empties after that visit.
            int messagecount = Sql.GetResultCount("Member_Message", "ReceiveUserID=" + Session["Member_UserID"].ToString() + " and IsRead=0");
            if (messagecount > 0)
            {
                sb.Append("<div class=\"footer_unread\">" + messagecount.ToString() + "</div>");
            }
        }
        sb.Append("<p>我的</p>" );
        sb.Append("</div>" );

        sb.Append("</div>");
        return sb.ToString();
    }
    #endregion
}
