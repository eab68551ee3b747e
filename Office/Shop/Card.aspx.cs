/*
 * Renders the logged-in member's card on the first request. Page_Init sets MainCss and calls the
 * login check before Page_Load runs, and CreateContent then loads the member by the session user
 * ID. It writes absolutely positioned HTML into ContentDiv showing the full name, a QR image from
 * DrawQR.aspx built from the user name, and the user name itself.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

public partial class Default_Card : WebUI.Page
{
    public string MainCss;

    protected void Page_Init(object sender, EventArgs e)
    {
        MainCss = GetMainClass();

        SolneLia.Office.Member.List.ChkLogin();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Page.Title = lblTitle.Text = "会员卡";

        if (!IsPostBack)
        {
            ContentDiv.InnerHtml = CreateContent();
        }
    }
    private string CreateContent()
    {
        StringBuilder HTMLString = new StringBuilder();

        SolneLia.Office.Member.List pm = new SolneLia.Office.Member.List();
        // Session["Member_UserID"] must hold an integer string; a missing value fails on ToString
        // and a non-numeric one makes int.Parse throw.
        pm.GetData(int.Parse(Session["Member_UserID"].ToString()));

        HTMLString.Append("<div style=\"position:absolute; left:20px; top:20px; color:#fff; font-size:15pt;\">"+pm.FullName+"</div>");
        // UserName is placed as the data query value of the QR image URL.
        HTMLString.Append("<div style=\"position:absolute; right:17px; top:20px;\"><div style=\"width:70px; height:70px; padding:5px; background:#fff; border-radius:5px;\"><img src=\"../DrawQR.aspx?data=" + pm.UserName + "\" style=\"width:70px\" /></div></div>");
        HTMLString.Append("<div style=\"position:absolute; right:20px; bottom:25px; color:#fff; font-size:15pt;\">" + pm.UserName + "</div>");

        return HTMLString.ToString();
    }
}
