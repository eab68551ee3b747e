public partial class Trade_Balance
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.TextBox txtKeyword;
    protected global::System.Web.UI.WebControls.TextBox txtCustomerID;
    protected global::System.Web.UI.WebControls.TextBox lblFullName;
    protected global::System.Web.UI.WebControls.TextBox txtAmount1;
    protected global::System.Web.UI.WebControls.TextBox txtAmount2;
    protected global::System.Web.UI.WebControls.Label lblAmount1;
    protected global::System.Web.UI.WebControls.Label lblAmount2;
    protected global::System.Web.UI.WebControls.Label lblAmountTotal;
    protected global::System.Web.UI.WebControls.TextBox txtRemark;
    protected global::System.Web.UI.WebControls.Button btnOrder;
}
