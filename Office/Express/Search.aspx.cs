using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Newtonsoft.Json;

using SolneLia.Office.Express;

/// <summary>
/// Shipment tracking of an order (the 物流跟踪 link of Order/Edit.aspx): asks the tracking gateway
/// of Express_List for the traces of carrier ?cid= and waybill ?code=.
/// </summary>
public partial class Express_Search : SolneLia.Api.UI.MyPage
{
    protected Label lblTitle;
    protected HtmlGenericControl ContentDiv;

    #region 
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            List gateway = new List();
            gateway.GetData("asc");

            KdNiao kdniao = new KdNiao();
            kdniao.AppID = gateway.AppID;
            kdniao.KeyCode = gateway.KeyCode;
            kdniao.Gateway = gateway.Gateway;
            kdniao.ShipperCode = Request.QueryString["cid"];
            kdniao.LogisticCode = Request.QueryString["code"];

            string content = "";
            try
            {
                content = KdNiao.GetContent(kdniao.getOrderTracesByJson());
            }
            catch (JsonException)
            {
                // the gateway answered no JSON, e.g. it could not be reached
            }
            ContentDiv.InnerHtml = content == "" ? "暂无物流信息" : content;
            Title = lblTitle.Text = "物流跟踪";
        }
    }
    #endregion
}
