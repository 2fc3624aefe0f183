/*
 * Renders the content query value as a PNG QR code. A missing value becomes an empty string, the
 * text is encoded as UTF-8, and the bitmap becomes the whole response.
 */
using System;
using System.Drawing;
using ThoughtWorks.QRCode.Codec;
using System.IO;
using System.Text;
using System.Drawing.Imaging;

namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    public class QRCodeCreator : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string s = Request.QueryString["content"];
            s = s == null ? string.Empty : s;
            Bitmap bmp;
            QRCodeEncoder qrEncoder = new QRCodeEncoder();
            bmp = qrEncoder.Encode(s, Encoding.UTF8);
            MemoryStream ms = new MemoryStream();
            bmp.Save(ms, ImageFormat.Png);
            // ClearContent discards any buffered output so the body holds only the PNG bytes.
            Response.ClearContent();
            Response.ContentType = "image/png";
            Response.BinaryWrite(ms.ToArray());
            Response.End();
        }
    }
}
