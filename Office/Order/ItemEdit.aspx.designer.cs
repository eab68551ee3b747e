public partial class Order_ItemEdit
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;
    protected global::System.Web.UI.WebControls.HyperLink hlBack;
    protected global::System.Web.UI.WebControls.TextBox txtProductName;
    protected global::System.Web.UI.WebControls.TextBox txtNumber;
    protected global::System.Web.UI.WebControls.TextBox txtModel;
    protected global::System.Web.UI.WebControls.TextBox txtUnit;
    protected global::System.Web.UI.WebControls.TextBox txtQty;
    protected global::System.Web.UI.WebControls.TextBox txtPrice;
    protected global::System.Web.UI.WebControls.TextBox txtRemark;
    protected global::System.Web.UI.WebControls.Image imgPortrait;
    protected global::System.Web.UI.WebControls.FileUpload fuPortrait;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnCancel;
}
