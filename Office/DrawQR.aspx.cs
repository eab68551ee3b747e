using System;
using QRCoder;

/// <summary>
/// Draws the QR code of ?data= as a PNG: the shop's member card shows the card number's, an
/// article page its own address's.
/// </summary>
public class DrawQR : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        using (QRCodeGenerator generator = new QRCodeGenerator())
        using (QRCodeData data = generator.CreateQrCode(Request.QueryString["data"] ?? "", QRCodeGenerator.ECCLevel.M))
        using (PngByteQRCode png = new PngByteQRCode(data))
        {
            Response.ContentType = "image/png";
            Response.BinaryWrite(png.GetGraphic(10));
        }
        Response.End();
    }
}
