/*
 * Shows the logged-in member's point total and a list of their point entries, with an optional
 * keyword filter. Page_Init runs the login check before Page_Load reads the member ID from
 * Session["Member_UserID"]. On the first request, the title comes from the member's Point value
 * and the list is rendered. CreateList queries Member_Point for that member's rows whose Title
 * contains the keyword, newest first, and writes the HTML into ListDiv. The search button rebuilds
 * the list with the current keyword.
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

public partial class Default_Point : WebUI.Page
{
    public string MainCss;

    protected void Page_Init(object sender, EventArgs e)
    {
        MainCss = GetMainClass();
        // Runs in Page_Init so the check comes before Page_Load parses the session member ID with
        // int.Parse, which would throw if the value were missing.
        SolneLia.Office.Member.List.ChkLogin();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The title and list are built only on the first request; postbacks rebuild the list
        // through lnbSearch_Click.
        if (!IsPostBack)
        {
            SolneLia.Office.Member.List h = new SolneLia.Office.Member.List();
            h.GetData(int.Parse(Session["Member_UserID"].ToString()));
            // Point is formatted with N0 directly, with no text conversion: rounded to whole units
            // with culture-dependent separators. For example, 1500 shows as 1,500.
            this.Title = lblTitle.Text = "我的积分：" + h.Point.ToString("N0");
            ListDiv.InnerHtml = CreateList();            
        }
    }

    private string CreateList()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        DataTable dt = new DataTable();
        System.Collections.ArrayList p = new System.Collections.ArrayList();
        // The member ID comes from the session, not from the request, so only the logged-in
        // member's entries are listed.
        p.Add(SolneLia.Office.SqlHelper.CreateParameter("@fk_Member", Session["Member_UserID"].ToString(), SqlDbType.Int));
        p.Add(SolneLia.Office.SqlHelper.CreateParameter("@Title", txtKeyword.Text.Trim(), SqlDbType.NVarChar));
        // An empty keyword gives '%%', which matches every non-null Title, so the first load lists
        // all of the member's entries.
        dt = SolneLia.Office.SqlHelper.SqlQueryDS("select * from Member_Point where fk_Member=@fk_Member and Title like '%'+@Title+'%' order by CreateDate desc", p).Tables[0];
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<div style='height:60px; position:relative; border-bottom:solid 1px #eee; padding:15px 10px 10px 10px;'>");
                sb.Append("<a href=\"javascript:;\">");
                sb.Append("<span class=\"list_img\">");
                sb.Append("</span>");
                sb.Append("<span class=\"list_info\">");
                sb.Append("<span class='title' style=\"font-size:11pt;\">" + dt.Rows[i]["Title"].ToString() + "</span>");               
                sb.Append("</span>");
                sb.Append("</a>");
                // CreateDate is turned into a string and parsed back with the current culture
                // before being reformatted, so a null date would throw here.
                sb.Append("<div style='position:absolute; left:10px; bottom:15px; color:#ccc'><i class=\"icon iconfont\">&#xf00f9;</i> " + DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("yyyy-MM-dd HH:mm:ss") + "</div>");

                // Point entries store a single Amount column, which PointLog on the order page
                // fills.
                decimal amount = SolneLia.Office.String.ToDecimal(dt.Rows[i]["Amount"].ToString());
                // TypeID "0" is shown in green with a plus sign and any other value in red with a
                // minus sign. The sign comes only from TypeID, so Amount 30 with TypeID 1 shows as
                // "- 30".
                if (dt.Rows[i]["TypeID"].ToString() == "0")
                {
                    sb.Append("<div style='position:absolute; right:10px; top:30px; color:#008000; font-weight:700; font-size:12pt'>+ " + amount.ToString("N0") + "</div>");
                }
                else
                {
                    sb.Append("<div style='position:absolute; right:10px; top:30px; color:#ff0000; font-weight:700; font-size:12pt'>- " + amount.ToString("N0") + "</div>");
                }
                sb.Append("</div>");
            }
        }
        else
        {
            // When no rows match, only an empty-state image is shown.
            sb.Append("<div style='text-align:center; padding:30px; font-size:13pt;'>");
            sb.Append("<img src=\"images/empty.png\" />");
            sb.Append("</div>");           
        }
        return sb.ToString();
    }
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        // Re-renders the list with the current keyword; the point total in the title is not
        // refreshed.
        ListDiv.InnerHtml = CreateList();
    }
}
