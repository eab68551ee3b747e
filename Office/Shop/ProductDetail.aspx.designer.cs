public partial class Default_ProductDetail
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.WebControls.TextBox txtQty;
    protected global::System.Web.UI.WebControls.Label lblProductName;
    protected global::System.Web.UI.WebControls.Label lblProductName1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ImgDiv;
    protected global::System.Web.UI.WebControls.Image imgSmall;
    protected global::System.Web.UI.WebControls.Label lblPrice;
    protected global::System.Web.UI.WebControls.Label lblPrice1;
    protected global::System.Web.UI.WebControls.Label lblQty;
    protected global::System.Web.UI.WebControls.Label lblProductQty;
    protected global::System.Web.UI.WebControls.Label lblDesc;
    protected global::System.Web.UI.WebControls.Label lblSubtitle;
    protected global::System.Web.UI.WebControls.LinkButton lnbFav;
    protected global::System.Web.UI.UpdatePanel UpdatePanel2;
    protected global::System.Web.UI.UpdatePanel UpdatePanel3;
}
