/*
 * Renders the logged-in member's chat with a single fixed counterpart, user record 1, and stores
 * each new message as a Member_Chat row. The first load puts both parties' name and avatar paths
 * into ViewState and builds the message HTML with CreateChat. It can also post a product card, or
 * prefill a question about an order. Later postbacks from the timer or the send buttons reuse that
 * ViewState instead of reloading the records. CreateChat must run before SendMsg, because it
 * stores the conversation Guid in ViewState and each inserted row carries that Guid. The first
 * load and each timer tick also mark the counterpart's replies to this member as read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SolneLia.Office;
using Member = SolneLia.Office.Member;
using SolneLia.Api.Web;
using System.Text;
using SolneLia.Api.Text;

public partial class Default_Chat : WebUI.Page
{
    /// <summary>
    /// Filled in Page_Init from GetMainClass; it is public, so the page markup can bind to it.
    /// </summary>
    public string MainCss;

    #region 初始化
    protected void Page_Init(object sender, EventArgs e)
    {
        MainCss = GetMainClass();
        // Runs in Page_Init, before Page_Load and the handlers read Session["Member_UserID"],
        // which every query and insert here depends on.
        Member.List.ChkLogin();
    }
    protected void Page_Load(object sender, EventArgs e)
    {



        //标题
        Title = lblTitle.Text = "会员通";

        // The postback call is placed before the button is disabled, so the click still submits;
        // disabling then blocks repeated clicks while the request is in flight.
        btnSend.Attributes["onclick"] = Page.ClientScript.GetPostBackEventReference(btnSend, "") + ";this.disabled=true;this.value='发送';";
        
        //-------------------------------------------------页面第一次加载时-------------------------------------------
        if (!Page.IsPostBack)
        {
            // The counterpart is fixed at user id 1; SendMsg reads this value as ReceiveUser on
            // every later postback.
            this.ViewState["UserID"] = 1;
            hlHistory.NavigateUrl = "ChatHistory.aspx";

            Member.List member = new Member.List();
            member.GetData(int.Parse(Session["Member_UserID"].ToString()));

            SolneLia.Office.User.List user = new SolneLia.Office.User.List();
            user.GetData(int.Parse(this.ViewState["UserID"].ToString()));

            // Kept in ViewState so the title at the end of Page_Load is restored on postbacks
            // without reloading the user record.
            ViewState["FullName"] = user.FullName;
            if (member.ImagePath != "") {
                // Avatar paths go into ViewState because CreateChat also runs on timer ticks and
                // sends, where this block is skipped; an empty ImagePath falls back to the default
                // icon.
                ViewState["MyPhoto"] = "../../Files/" + member.ImagePath;
            } else {
                ViewState["MyPhoto"] = "Images/user.png";
            }
            if (user.ImagePath1 != "")
            {
                ViewState["YourPhoto"] = "../../Files/" + user.ImagePath1;
            }
            else
            {
                ViewState["YourPhoto"] = "Images/user.png";
            }
            //创建会话
            ChatContent.InnerHtml = CreateChat();

            //如果从买家订单聊天来，生成商品链接
            if (Request.QueryString["product"] != null)
            {
                // The product id arrives encrypted in the query string; CreateProduct parses the
                // decrypted text.
                this.ViewState["pk_Product"] = Security.DecryptString(Request.QueryString["product"].ToString());
                SendMsg(CreateProduct(), "文本");
            }
            else if (Request.QueryString["order"] != null)
            {
                string msg = "你好，我想咨询订单编号：【" + Request.QueryString["order"] + "】";
                // Only fills the input box; nothing is stored until the member clicks send.
                txtContent.Text = msg;
            }
            
            //更新最后读取状态
            Sql.SqlQuery("update Member_Chat set StatusID=1 where fk_Member=" + Session["Member_UserID"].ToString() + " and ReplyUser>0 and TypeID=0");
        }
        //------------------------------------------------页面第一次加载时 End----------------------------------------

        if (ViewState["FullName"] != null)
        {
            //标题
            Title = lblTitle.Text = ViewState["FullName"].ToString();
        }
        
    }
    //分享商品
    private string CreateProduct()
    {
        StringBuilder sb = new StringBuilder();

        int productId;
        // If the decrypted text is not a number, TryParse leaves productId at 0, the query finds
        // no row and the method returns an empty string.
        int.TryParse(ViewState["pk_Product"].ToString(), out productId);
        DataTable dt_Product = Sql.SqlQueryDS("select * from View_Product_List where pk_Product=" + productId).Tables[0];
        if (dt_Product.Rows.Count > 0)
        {
            // The detail link carries the ViewState id re-encrypted as its id parameter.
            sb.Append("<a href=\"javascript:openUrl('" + Domain.GetDomain() + "Shop/ProductDetail.aspx?id=" + Security.EncryptString(ViewState["pk_Product"].ToString()) + "');\">");
            sb.Append("<table class=\"msg_tb\">");
            sb.Append("<tr>");
            sb.Append("<td rowspan=\"2\"><img class=\"msg_img\" src=\"" + Domain.GetDomain() + "Files/" + dt_Product.Rows[0]["ImagePath"].ToString() + "\" /></td>");
            sb.Append("<td><span class=\"msg_title\">" + dt_Product.Rows[0]["ProductName"].ToString() + "</span></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            // N1 rounds to one decimal place and adds group separators, so a CustomerPrice of
            // 1234.56 shows as ￥1,234.6.
            sb.Append("<td><span class=\"msg_price\">￥" + SolneLia.Office.String.ToDecimal(dt_Product.Rows[0]["CustomerPrice"].ToString()).ToString("N1") + "</span></td>");
            sb.Append("</tr>");
            sb.Append("</table>");

            sb.Append("</a>");
        }

        return sb.ToString();
    }
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        ChatContent.InnerHtml = CreateChat();
        // The HTML is rebuilt before the scroll script is queued, so the view scrolls over the
        // refreshed list.
        Util.RunScript(this.Page, UpdatePanel1, "scrollWindow();");
        
        //更新最后读取状态
        Sql.SqlQuery("update Member_Chat set StatusID=1 where fk_Member=" + Session["Member_UserID"].ToString() + " and ReplyUser>0 and TypeID=0");

    }
    //创建会话
    private string CreateChat()
    {


        //-----------------------------------------------Chat-------------------------------
        StringBuilder sb = new StringBuilder();
        // The inner query takes the 30 highest pk_Chat values, and the outer query reverses them.
        // With 45 rows, for example, rows 16 to 45 are shown, oldest first.
        string chatSql = "select top 30 * from Member_Chat where TypeID=0 and fk_Member=" + Session["Member_UserID"].ToString() + " order by pk_Chat desc";
        chatSql = "select * from (" + chatSql + ") as t1 order by pk_Chat asc";
        DataTable dt_Chat = Sql.SqlQueryDS(chatSql).Tables[0];
        if (dt_Chat.Rows.Count > 0)
        {
            string dt1 = "";
            string dt2 = "";
            //第一条为会话GUID
            ViewState["Guid"] = dt_Chat.Rows[0]["Guid"].ToString();

            for (int i = 0; i < dt_Chat.Rows.Count; i++)
            {
                DateTime dt = DateTime.Parse(dt_Chat.Rows[i]["CreateDate"].ToString());
                dt1 = dt.ToString("yyyy-MM-dd");
                // dt2 holds the last date printed and starts empty. So the first row always gets a
                // date divider, and later rows get one only when the day changes: rows on days A,
                // A, B yield two dividers.
                if (dt1 != dt2)
                {
                    dt2 = DateTime.Parse(dt_Chat.Rows[i]["CreateDate"].ToString()).ToString("yyyy-MM-dd");
                    sb.Append("<div class=\"timeline\">");
                    sb.Append(dt2);
                    sb.Append("</div>");
                }
                // SendMsg writes ReplyUser 0, so a 0 marks the member's own message, drawn on the
                // right with MyPhoto; any other value is the counterpart's, drawn on the left.
                if (dt_Chat.Rows[i]["ReplyUser"].ToString() == "0")
                {
                    sb.Append("<div class=\"chatitem\">");
                    sb.Append("<img class=\"chattx chat-right\" src=\"" + ViewState["MyPhoto"].ToString() + "\" alt=\"\" />");
                    sb.Append("<div class=\"chatme\">");
                    // Line breaks in the stored text become <br/> so multi-line messages keep
                    // their shape.
                    sb.Append(dt_Chat.Rows[i]["Contents"].ToString().Replace("\n", "<br/>"));
                    sb.Append("</div>");
                    sb.Append("</div>");

                }
                else
                {
                    sb.Append("<div class=\"chatitem\">");
                    sb.Append("<img class=\"chattx chat-left\" src=\"" + ViewState["YourPhoto"].ToString() + "\" alt=\"\" />");
                    sb.Append("<div class=\"chatyou\" style=\"background:#fff; border:solid 1px #F1EFF5\">");
                    sb.Append(dt_Chat.Rows[i]["Contents"].ToString().Replace("\n", "<br/>"));
                    sb.Append("</div>");
                    sb.Append("</div>");

                }

            }
        }
        else
        {   //如果是新对话则创建新的GUID
            // This runs on every render while the history is empty, so SendMsg uses whichever Guid
            // the latest CreateChat call stored.
            ViewState["Guid"] = Guid.NewGuid().ToString();

        }
        //----------------------------------------Chat End---------------------------------------------

        return sb.ToString();

    }
    #endregion

    #region 发送消息
    protected void btnSend_Click(object sender, EventArgs e)
    {
        // Whitespace-only input is ignored. The trimmed text passes through CheckSql.NoHTML before
        // storage, because CreateChat puts Contents into the markup without further encoding.
        if (txtContent.Text.Trim() != "")
        {
            SendMsg(CheckSql.NoHTML(txtContent.Text.Trim()), "文本");
            txtContent.Text = "";

        }
    }
    //发送文件
    protected void lnbSend_Click(object sender, EventArgs e)
    {
        if (txtFile.Text.Trim() != "")
        {
            // Same flow as btnSend_Click, but the row is tagged with the document chat type
            // instead of text.
            SendMsg(CheckSql.NoHTML(txtFile.Text.Trim()), "文档");
            txtFile.Text = "";
        }
    }
    //发送信息
    private void SendMsg(string msg, string typeName)
    {
        Member.Chat chat = new Member.Chat();
        chat.fk_Member = int.Parse(Session["Member_UserID"].ToString());
        chat.ReceiveUser = int.Parse(this.ViewState["UserID"].ToString());
        // A ReplyUser of 0 is what CreateChat uses to draw the message on the member's side;
        // StatusID starts at 0.
        chat.ReplyUser = 0;
        chat.TypeID = 0;
        chat.StatusID = 0;
        chat.fk_ID = 0;
        chat.ChatType = typeName;
        // Taken from the last CreateChat call, which Page_Load or an earlier render has already
        // made on this request.
        chat.Guid = ViewState["Guid"].ToString();
        chat.Contents = msg;
        chat.CreateDate = DateTime.Now.ToString();
        chat.InsertData();



        // Re-rendering right after the insert makes the new message appear; the scroll script goes
        // through UpdatePanel2.
        ChatContent.InnerHtml = CreateChat();
        Util.RunScript(this.Page, UpdatePanel2, "scrollWindow();");

    }
    #endregion

}
