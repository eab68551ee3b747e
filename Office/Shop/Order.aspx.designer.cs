public partial class Default_Order
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AddressDiv;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.Label lblQty;
    protected global::System.Web.UI.WebControls.Label lblTotal;
    protected global::System.Web.UI.WebControls.RadioButtonList rblPay;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
}
