/*
 * Renders a chat page between the signed-in user and one member, whose key arrives encrypted in
 * the id query string. Page_Load decrypts that key into view state, caches both people's names and
 * photo URLs there, and draws the thread through CreateChat. Timer1_Tick redraws the thread on
 * each tick, and the send handlers insert a row through SendMsg and then redraw. CreateChat also
 * keeps a conversation Guid in view state that SendMsg stamps on each new row, so a first render
 * has to happen before any send.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using SolneLia.Office;
using SolneLia.Office.User;
using SolneLia.Office.Member;
using Member = SolneLia.Office.Member;
using SolneLia.Api.Text;
using System.Text;
using System.Data;
using SolneLia.Api.UI;

public partial class Chat_Chat : MyPage
{
    public string MainCss;
    protected void Page_Init(object sender, EventArgs e)
    {
        // Redirect with one argument ends the response, so the user lookup below runs only when a
        // user is signed in.
        if (Session["UserID"] == null)
        {
            Response.Redirect("Login.aspx");
        }

        SolneLia.Office.User.List mo = new SolneLia.Office.User.List();
        mo.GetData(int.Parse(Session["UserID"].ToString()));
        // The user's skin name picks the stylesheet; for example, a skin of blue gives
        // Css/blue.css?v=1.
        MainCss = "<link href=\"Css/" + mo.Skin + ".css?v=1\" rel=\"stylesheet\" />";
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["id"] != null)
            {
                hlHistory.NavigateUrl = "History.aspx?id=" + Request.QueryString["id"];
                
                // The timer and send handlers read the member key from here, so they depend on
                // this first request having had an id.
                ViewState["pk_Member"] = Security.DecryptString(Request.QueryString["id"]);

                Member.List ml = new Member.List();
                ml.GetData(int.Parse(ViewState["pk_Member"].ToString()));

                SolneLia.Office.User.List mu = new SolneLia.Office.User.List();
                mu.GetData(int.Parse(Session["UserID"].ToString()));

                ViewState["FullName"] = ml.FullName;
                // An empty image path falls back to the bundled default avatar, and the member's
                // photo below follows the same rule.
                if (mu.ImagePath1 != "")
                {
                    ViewState["MyPhoto"] = "../Files.aspx?image=" + Security.EncryptString(mu.ImagePath1);
                }
                else
                {
                    ViewState["MyPhoto"] = "Images/user.png";
                }
                if (ml.ImagePath != "")
                {
                    ViewState["YourPhoto"] = "../Files.aspx?image=" + Security.EncryptString(ml.ImagePath);
                }
                else
                {
                    ViewState["YourPhoto"] = "Images/user.png";
                }
                ChatContent.InnerHtml = CreateChat();
                Sql.SqlQuery("update Member_Chat set StatusID=1 where fk_Member=" + ViewState["pk_Member"] + " and ReplyUser=0 and TypeID=0");
                lblTitle.Text = ViewState["FullName"].ToString();
            }
        }
    }
    protected void Timer1_Tick(object sender, EventArgs e)
    {
        ChatContent.InnerHtml = CreateChat();
        ScriptManager.RegisterStartupScript(UpdatePanel1, GetType(), "a", "scrollWindow();", true);
        Sql.SqlQuery("update Member_Chat set StatusID=1 where fk_Member=" + ViewState["pk_Member"] + " and ReplyUser=0 and TypeID=0");
    }
    /// <summary>
    /// Builds the same encrypted photo URL as Page_Load for any user id, but its default image sits
    /// one folder higher.
    /// </summary>
    private string GetUserPhoto(string userId)
    {
        string photo = "";
        SolneLia.Office.User.List mu = new SolneLia.Office.User.List();
        mu.GetData(int.Parse(userId));
        if (mu.ImagePath1 != "")
        {
            photo = "../Files.aspx?image=" + Security.EncryptString(mu.ImagePath1);
        }
        else
        {
            photo = "../Images/user.png";
        }
        return photo;
    }
    /// <summary>
    /// Make Chat Content
    /// </summary>
    private string CreateChat()
    {
        StringBuilder sb = new StringBuilder();
        // The inner query takes the 30 newest rows by pk_Chat, and the outer query flips them to
        // oldest first. With keys 1 to 45, rows 16 to 45 are shown in ascending order.
        string top = "select top 30 * from Member_Chat where fk_Member=" + ViewState["pk_Member"].ToString() + " order by pk_Chat desc";
        string sql = "select * from (" + top + ") as t1 order by pk_Chat asc";
        DataTable dt = Sql.SqlQueryDS(sql).Tables[0];
        if (dt.Rows.Count > 0)
        {
            string newDate = "";
            string oldDate = "";
            // The Guid of the oldest shown row becomes the one SendMsg stamps on new rows. When
            // there are no rows, a fresh Guid is made instead.
            ViewState["Guid"] = dt.Rows[0]["Guid"].ToString();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DateTime dt4 = DateTime.Parse(dt.Rows[i]["CreateDate"].ToString());
                newDate = dt4.ToString("yyyy-MM-dd");
                // A date line is written only when the day changes. Two messages on one day and
                // one on the next give two date lines.
                if (newDate != oldDate)
                {
                    oldDate = DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("yyyy-MM-dd");
                    sb.Append("<div class=\"timeline\">");
                    sb.Append(oldDate);
                    sb.Append("</div>");
                }
                // Rows whose ReplyUser is the signed-in user go on the right with MyPhoto; all
                // other rows go on the left with the member's photo.
                if (dt.Rows[i]["ReplyUser"].ToString() == Session["UserID"].ToString())
                {
                    sb.Append("<div class=\"chatitem\">");
                    sb.Append("<img class=\"chattx chat-right\" src=\"" + ViewState["MyPhoto"].ToString() + "\" alt=\"\" />");
                    sb.Append("<div class=\"chatme\">");
                    // Contents is written as markup, with newlines turned into breaks. File
                    // messages hold the link HTML that Upload.aspx built.
                    sb.Append(dt.Rows[i]["Contents"].ToString().Replace("\n", "<br/>"));
                    sb.Append("</div>");
                    sb.Append("</div>");
                }
                else
                {
                    sb.Append("<div class=\"chatitem\">");
                    sb.Append("<img class=\"chattx chat-left\" src=\"" + ViewState["YourPhoto"].ToString() + "\" alt=\"\" />");
                    sb.Append("<div class=\"chatyou\">");
                    sb.Append(dt.Rows[i]["Contents"].ToString().Replace("\n","<br/>"));
                    sb.Append("</div>");
                    sb.Append("</div>");
                }
            }
        }
        else
        {
            ViewState["Guid"] = System.Guid.NewGuid().ToString();
        }
        
        return sb.ToString();
    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
        if (txtContent.Text.Trim() != "")
        {
            // Typed text goes through CheckSql.NoHTML before it is stored, and blank or
            // whitespace-only input sends nothing.
            SendMsg(CheckSql.NoHTML(txtContent.Text.Trim()), "文本");
            txtContent.Text = "";
        }
    }
    protected void lnbSend_Click(object sender, EventArgs e)
    {
        // the file message is the link that Upload.aspx made, kept in the session
        if (txtFile.Text.Trim() != "" && Session["ChatFile"] != null)
        {
            SendMsg(Session["ChatFile"].ToString(), "文档");
            // Removing the entry means one upload sends at most one message.
            Session.Remove("ChatFile");
            txtFile.Text = "";
        }
    }
    private void SendMsg(string msg, string typeName)
    {
        Member.Chat ml = new Member.Chat();

        ml.fk_Member = int.Parse(ViewState["pk_Member"].ToString());
        ml.ReceiveUser = int.Parse(Session["UserID"].ToString());
        // ReplyUser is the column CreateChat compares with the signed-in user, so rows sent here
        // are drawn on the right.
        ml.ReplyUser = int.Parse(Session["UserID"].ToString());
        ml.TypeID = 0;
        ml.StatusID = 0;
        ml.fk_ID = 0;
        ml.ChatType = typeName;
        ml.Guid = ViewState["Guid"].ToString();
        ml.Contents = msg;
        // The date is stored as text in the server's format and is read back in CreateChat with
        // DateTime.Parse.
        ml.CreateDate = DateTime.Now.ToString();
        ml.InsertData();
        
        ChatContent.InnerHtml = CreateChat();
        ScriptManager.RegisterStartupScript(UpdatePanel2, GetType(), "a", "scrollWindow();", true);
    }
}
