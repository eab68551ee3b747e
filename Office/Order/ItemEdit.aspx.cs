/*
 * Edits one order item or adds one to an order, then returns to the item list. On the first GET,
 * an id query value selects edit mode: it is decrypted into ViewState and the form is filled from
 * the stored item. Otherwise an orderId value selects add mode and stores the decrypted order key
 * instead. btnSave_Click chooses update or insert only by whether the item key is in ViewState, so
 * edit mode wins when both values are present.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using SolneLia;
using SolneLia.Office;
using SolneLia.Api.Text;
using SolneLia.Api.File;

public partial class Order_ItemEdit : SolneLia.Api.UI.MyPage
{

    #region 加载

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hlBack.NavigateUrl = "Item.aspx?orderId=" + Request.QueryString["orderId"] + "&active=" + Request.QueryString["active"];

            if (Request.QueryString["id"] != null)
            {
                this.ViewState["pk_Item"] = Security.DecryptString(Request.QueryString["id"]);

                SolneLia.Office.Order.Item item = new SolneLia.Office.Order.Item();
                item.GetData(int.Parse(this.ViewState["pk_Item"].ToString()));

                txtProductName.Text = item.ProductName;
                txtNumber.Text = item.Number;
                txtModel.Text = item.Model;
                txtUnit.Text = item.Unit;
                txtQty.Text = item.Qty.ToString();
                // Price is shown with two decimals and group separators.
                txtPrice.Text = item.Price.ToString("N2");
                txtRemark.Text = item.Remark;
                if (item.ImagePath != "")
                {
                    // The stored path is encrypted into the Files.aspx URL with a 200 by 200 cut;
                    // an item without an image shows the placeholder.
                    imgPortrait.ImageUrl = "~/Files.aspx?image=" + Security.EncryptString(item.ImagePath) + "&cut=200,200";
                }
                else { imgPortrait.ImageUrl = "~/Images/product.png"; }

                this.Title = "订单商品编辑：" + txtProductName.Text.Trim();
            }
            else if (Request.QueryString["orderId"] != null)
            {
                this.ViewState["pk_Order"] = Security.DecryptString(Request.QueryString["orderId"]);

                imgPortrait.ImageUrl = "~/Images/product.png";

                this.Title = "订单商品编辑";
            }
        }
    }

    #endregion

    #region 按钮


    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (txtProductName.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "请填写商品名称");
            return;
        }

        SolneLia.Office.Order.Item item = new SolneLia.Office.Order.Item();

        // The upload runs in both branches, before the mode is checked. The file goes into a
        // per-user Order folder and is named from the current time, and IsUpload tells the
        // branches below whether to take its path.
        Upload up = new Upload();
        up.FilePath = "Order/" + Session["UserID"].ToString();
        up.FileName = Function.DateTimeString(true);
        up.DoFileUpload(fuPortrait);


        if (this.ViewState["pk_Item"] != null)
        {

            // The existing record is reloaded first so that fields the form doesn't show, such as
            // fk_Order, CreateUser and Currency, keep their stored values. The image path is
            // replaced only when a new file was uploaded.
            item.GetData(int.Parse(this.ViewState["pk_Item"].ToString()));

            item.ProductName = txtProductName.Text.Trim();
            item.Number = txtNumber.Text.Trim();
            item.Model = txtModel.Text.Trim();

            if (up.IsUpload)
            {
                item.ImagePath = up.OldFilePath;
            }

            item.Price = SolneLia.Office.String.ToDecimal(txtPrice.Text.Trim());
            item.Qty = SolneLia.Office.String.ToInt(txtQty.Text.Trim());
            // Amount is derived rather than entered: price 12.50 and quantity 3 give 37.50.
            item.Amount = item.Price * item.Qty;
            item.Unit = txtUnit.Text.Trim();
            item.Remark = txtRemark.Text.Trim();
            item.ModifyUser = int.Parse(Session["UserID"].ToString());
            item.ModifyDate = DateTime.Now.ToString();

            item.UpdateData(item.pk_Item);
        }
        else
        {
            if (this.ViewState["pk_Order"] == null)
            {
                AlertDiv.InnerHtml = SolneLia.Office.String.ShowAlert("danger", "订单ID为空");
                return;
            }

            // A new item is free text: fk_Product is 0, CategoryName is empty and Currency is 0.
            // ModifyUser is 0, and ModifyDate is set to the creation time.
            item.fk_Order = int.Parse(this.ViewState["pk_Order"].ToString());
            item.fk_Product = 0;
            item.CategoryName = string.Empty;
            item.ProductName = txtProductName.Text.Trim();
            item.Number = txtNumber.Text.Trim();
            item.Model = txtModel.Text.Trim();

            if (up.IsUpload)
            {
                item.ImagePath = up.OldFilePath;
            }
            else { item.ImagePath = string.Empty; }

            item.Price = SolneLia.Office.String.ToDecimal(txtPrice.Text.Trim());
            item.Qty = SolneLia.Office.String.ToInt(txtQty.Text.Trim());
            item.Amount = item.Price * item.Qty;
            item.Currency = 0;
            item.Unit = txtUnit.Text.Trim();
            item.Remark = txtRemark.Text.Trim();
            item.CreateUser = int.Parse(Session["UserID"].ToString());
            item.CreateDate = DateTime.Now.ToString();
            item.ModifyUser = 0;
            item.ModifyDate = DateTime.Now.ToString();

            item.InsertData();
        }

        // Both query values are passed back as received, so the list page can decrypt orderId
        // again.
        Response.Redirect("Item.aspx?orderId="+Request.QueryString["orderId"] + "&active=" + Request.QueryString["active"]);
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("Item.aspx?orderId=" + Request.QueryString["orderId"] + "&active=" + Request.QueryString["active"]);
    }

    #endregion

}
