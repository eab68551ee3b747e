public partial class Default_Cart
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.Panel panEmpty;
    protected global::System.Web.UI.WebControls.Panel panOrder;
    protected global::System.Web.UI.WebControls.CheckBox cbSelectAll;
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    protected global::System.Web.UI.WebControls.Label lblTotal;
}
