public partial class Default_MemberDetail
{
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.WebControls.Image ImgPhoto;
    protected global::System.Web.UI.WebControls.Label lblNickName;
    protected global::System.Web.UI.WebControls.Label lblTrueName;
    protected global::System.Web.UI.WebControls.Label lblPhone;
    protected global::System.Web.UI.WebControls.Label lblBirthday;
    protected global::System.Web.UI.WebControls.Label lblEmail;
    protected global::System.Web.UI.WebControls.Label lblAddress;
    protected global::System.Web.UI.WebControls.Label lblSex;
}
