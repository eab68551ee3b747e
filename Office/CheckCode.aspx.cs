/*
 * Makes a new four-character code on each request, stores it in the session, and draws it with
 * noise lines onto an 80×30 PNG sent uncached; the response then ends.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// Captcha image: draws a new random code as a PNG and keeps it in Session["SiteCheckCode"],
/// which the register page compares, case-insensitively, with what the visitor typed.
/// </summary>
public class CheckCode : System.Web.UI.Page
{
    /// <summary>
    /// 31 characters; the digits 0 and 1 and the letters I, L and O are absent.
    /// </summary>
    private const string Chars = "23456789ABCDEFGHJKMNPQRSTUVWXYZ";
    /// <summary>
    /// One Random is shared by all requests and is not thread-safe, so every use of it below sits
    /// inside lock (Rnd).
    /// </summary>
    private static readonly Random Rnd = new Random();

    protected void Page_Load(object sender, EventArgs e)
    {
        string code = "";
        lock (Rnd)
        {
            for (int i = 0; i < 4; i++)
            {
                code += Chars[Rnd.Next(Chars.Length)];
            }
        }
        // Each image request overwrites the stored code, so reloading the image makes any earlier
        // code stop matching.
        Session["SiteCheckCode"] = code;

        using (Bitmap image = new Bitmap(80, 30))
        using (Graphics g = Graphics.FromImage(image))
        using (Font font = new Font(FontFamily.GenericSansSerif, 15, FontStyle.Bold))
        using (MemoryStream ms = new MemoryStream())
        {
            g.Clear(Color.White);
            lock (Rnd)
            {
                for (int i = 0; i < 6; i++)
                {
                    // Each line's endpoints are random points inside the 80×30 bitmap.
                    g.DrawLine(Pens.Silver, Rnd.Next(80), Rnd.Next(30), Rnd.Next(80), Rnd.Next(30));
                }
            }
            g.DrawString(code, font, Brushes.DarkBlue, 4, 3);
            image.Save(ms, ImageFormat.Png);
            Response.ContentType = "image/png";
            Response.Cache.SetNoStore();
            Response.BinaryWrite(ms.ToArray());
        }
        // Ends the response so no page markup follows the PNG bytes.
        Response.End();
    }
}
