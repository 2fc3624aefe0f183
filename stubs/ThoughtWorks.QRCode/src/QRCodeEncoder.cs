// Stand-in for ThoughtWorks.QRCode (QRCodeEncoder), which is not served as a package: Encode hands the
// text on to the served QRCoder package and returns the QR code as a bitmap (System.Drawing, so under Mono
// it needs Debian's libgdiplus).
using System.Drawing;
using System.Text;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    /// <summary>QR code encoder: 4 pixels a module, error correction level M.</summary>
    public class QRCodeEncoder
    {
        /// <summary>Encodes the text (UTF-8 when that encoding is asked for) as a QR code image.</summary>
        public Bitmap Encode(string content, Encoding encoding)
        {
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, QRCodeGenerator.ECCLevel.M, encoding is UTF8Encoding))
            using (QRCoder.QRCode code = new QRCoder.QRCode(data))
            {
                return code.GetGraphic(4);
            }
        }
    }
}
