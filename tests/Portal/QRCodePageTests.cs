/*
 * Checks that the mobile portal page embeds a QR image and that the PNG the site serves for it
 * decodes to the mobile home page URL. Decode turns the response bytes into text with ZXing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Enterprise.Tests.Support;
using Xunit;

namespace Enterprise.Tests.Portal
{
    /// <summary>Job 9: the mobile page shows the QR image of the mobile site; QRCodeCreator answers a PNG that decodes to its content.</summary>
    public class QRCodePageTests
    {
        /// <summary>
        /// Yields null when ZXing finds no code in the image, so a failed decode shows up as an
        /// unequal value in the assertion, not as an exception.
        /// </summary>
        private static string Decode(byte[] png)
        {
            using (Bitmap bmp = new Bitmap(new MemoryStream(png)))
            {
                ZXing.Result result = new ZXing.BarcodeReader().Decode(bmp);
                return result == null ? null : result.Text;
            }
        }

        [Fact]
        public void TheMobilePageShowsTheQRCodeOfTheMobileSite()
        {
            using (WebClientSession s = new WebClientSession())
            using (HttpClient client = new HttpClient())
            {
                Match img = Regex.Match(s.Get("portal/mobile.aspx"), "<img id=\"imgQRCode\" src=\"([^\"]+)\"");
                Assert.True(img.Success, s.LastBody);
                // The URL is read out of an HTML attribute and decoded before use.
                string src = System.Net.WebUtility.HtmlDecode(img.Groups[1].Value);
                Assert.StartsWith("/portal/QRCodeCreator.aspx?content=", src);

                // The src is root-relative, so it is resolved against the site URL before the
                // image is fetched.
                HttpResponseMessage resp = client.GetAsync(new Uri(new Uri(Env.SiteUrl), src)).Result;
                Assert.Equal("image/png", resp.Content.Headers.ContentType.MediaType);
                Assert.Equal(Env.SiteUrl + "portal/mobile/default.aspx", Decode(resp.Content.ReadAsByteArrayAsync().Result));
            }
        }
    }
}
