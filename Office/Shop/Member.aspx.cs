/*
 * Builds the logged-in member's home page. Page_Load loads the member record by
 * Session["Member_UserID"], shows the photo, name and level, and keeps points and balance in
 * fields. The three Create methods turn those fields and table row counts into HTML strings that
 * fill NumDiv, OrderDiv and ToolsDiv. All of this runs only on the first request, and the fields
 * are set before CreateNum reads them. GetCount wraps a positive count in a badge div.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class Default_Member : WebUI.Page
{
    public string MainCss;

    /// <summary>
    /// Both fields are set only in the first-request branch of Page_Load; on postbacks they stay 0.
    /// </summary>
    private decimal point;
    private decimal balance;

    protected void Page_Init(Object sender, EventArgs e)
    {
        MainCss = GetMainClass();

        // Runs before Page_Load, which parses Session["Member_UserID"] without checking it.
        SolneLia.Office.Member.List.ChkLogin();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Title = "个人中心";
        
        if (!IsPostBack)
        {
            SolneLia.Office.Member.List mem = new SolneLia.Office.Member.List();
            mem.GetData(Int32.Parse(Session["Member_UserID"].ToString()));

            // The default picture is kept unless ImagePath is non-empty. A stored path is
            // encrypted into the Files.aspx query, unlike the cart thumbnails, which base64-encode
            // it.
            string imgurl = "images/photo.png";
            if (mem.ImagePath != "")
            {
                imgurl = "../Files.aspx?image=" + SolneLia.Api.Text.Security.EncryptString(mem.ImagePath);
            }
            ImgPhoto.ImageUrl = imgurl;
            // Puts the last name before the first name with nothing between them.
            lblName.Text = mem.LastName + mem.FirstName;
            lblLevel.Text = "LV." + mem.LevelID.ToString();
            point = mem.Point;
            // The balance shown is the Powers field converted with ToDecimal.
            balance = SolneLia.Office.String.ToDecimal(mem.Powers);

            NumDiv.InnerHtml = CreateNum();
            OrderDiv.InnerHtml = CreateOrder();
            ToolsDiv.InnerHtml = CreateTools();
        }
    }

    #region 构建属性
    private string CreateNum()
    {
        StringBuilder builder = new StringBuilder();

        builder.Append("<ul>");
        // N0 rounds to whole numbers with group separators, so 1234.6 shows as 1,235 under a
        // culture that uses commas.
        builder.Append("<a href=\"Balance.aspx\"><li><span>" + balance.ToString("N0") + "</span><br /><span style=\"color:#CEE2F5; font-size:11pt; font-weight:normal;\">余额</span></li></a>");
        builder.Append("<a href=\"Point.aspx\"><li><span>" + point.ToString("N0") + "</span><br /><span style=\"color:#CEE2F5; font-size:11pt; font-weight:normal;\">积分</span></li></a>");
        // The history and favorite counts are shown even when they are 0, unlike GetCount badges,
        // which disappear at zero.
        builder.Append("<a href=\"History.aspx\"><li><span>" + SolneLia.Office.Sql.GetResultCount("View_Member_History_Merge", "fk_Member=" + Session["Member_UserID"].ToString()) + "</span><br /><span style=\"color:#CEE2F5; font-size:11pt; font-weight:normal;\">足迹</span></li></a>");
        builder.Append("<a href=\"Favorite.aspx\"><li class=\"last\"><span>" + SolneLia.Office.Sql.GetResultCount("Member_Favorite", "fk_Member=" + Session["Member_UserID"].ToString()) + "</span><br /><span style=\"color:#CEE2F5; font-size:11pt; font-weight:normal;\">收藏</span></li></a>");
        builder.Append("</ul>");

        return builder.ToString();
    }

    private string CreateOrder()
    {
        StringBuilder builder = new StringBuilder();

        // Statuses 0, 1 and 3 get a count badge; the links for statuses 2 and 5 have none.
        builder.Append("<a href=\"OrderList.aspx?statusId=0\" style=\"position:relative\"><i class=\"icon iconfont order\">&#xf00ae;</i><span>新订单</span>" + GetCount("Order_List", "fk_Customer=" + Session["Member_UserID"].ToString() + " and StatusID=0") + "</a>");
        builder.Append("<a href=\"OrderList.aspx?statusId=1\" style=\"position:relative\"><i class=\"icon iconfont order\">&#x344d;</i><span>进行中</span>" + GetCount("Order_List", "fk_Customer=" + Session["Member_UserID"].ToString() + " and StatusID=1") + "</a>");
        builder.Append("<a href=\"OrderList.aspx?statusId=2\" style=\"position:relative\"><i class=\"icon iconfont order\">&#x344e;</i><span>已完成</span></a>");
        builder.Append("<a href=\"OrderList.aspx?statusId=3\" style=\"position:relative\"><i class=\"icon iconfont order\">&#x3479;</i><span>退货中</span>" + GetCount("Order_List", "fk_Customer=" + Session["Member_UserID"].ToString() + " and StatusID=3") + "</a>");
        builder.Append("<a href=\"OrderList.aspx?statusId=5\" style=\"position:relative\"><i class=\"icon iconfont order\">&#x3438;</i><span>已退货</span></a>");

        return builder.ToString();
    }

    private string CreateTools()
    {
        StringBuilder builder = new StringBuilder();

        string msgCount = "";
        // Without a member ID in the session, msgCount stays empty and the message link renders
        // with no badge.
        if (Session["Member_UserID"] != null)
        {
            msgCount = GetCount("Member_Message", "ReceiveUserID=" + Session["Member_UserID"].ToString() + " and IsRead=0");
        }

        builder.Append("<a href=\"Favorite.aspx\"><i class=\"iconfont\" style=\"background: #F38A56;\">&#xf0208;</i><span>商品收藏</span></a>");
        builder.Append("<a href=\"Message.aspx\" style=\"position:relative\"><i class=\"iconfont\" style=\"background: #EBB570;\">&#xf00bc;</i><span>消息中心</span>" + msgCount + "</a>");
        builder.Append("<a href=\"Card.aspx\"><i class=\"iconfont\" style=\"background: #FF4848;\">&#xf00ee;</i><span>会员卡</span></a>");
        builder.Append("<a href=\"Chat.aspx\"><i class=\"iconfont\" style=\"background: #B070CF;\">&#xf0200;</i><span>在线客服</span></a>");
        builder.Append("<a href=\"History.aspx\"><i class=\"iconfont\" style=\"background: #729FF5;\">&#xf021d;</i><span>浏览历史</span></a>");

        return builder.ToString();
    }

    /// <summary>
    /// A count of 3 gives &lt;div class="num"&gt;3&lt;/div&gt;; a count of 0 or less gives an empty
    /// string.
    /// </summary>
    private string GetCount(string tableName, string where)
    {
        string str = "";

        int i = SolneLia.Office.Sql.GetResultCount(tableName, where);
        if (i > 0)
        {
            str = "<div class=\"num\">" + i.ToString() + "</div>";
        }

        return str;
    }
    #endregion
}
