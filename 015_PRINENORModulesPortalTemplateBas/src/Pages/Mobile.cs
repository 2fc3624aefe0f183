/*
 * Points the imgQRCode image at QRCodeCreator, passing this site's mobile home page URL as the
 * content, so the page shows a QR code for that address.
 */
using System;
using System.Drawing;

using ThoughtWorks.QRCode.Codec;
/// <summary>
/// 手机站二维码页面
/// </summary>
namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    public class Mobile : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Removing the executing page's path from the lowercased URL, taken up to its
                // path, leaves just the scheme and host.
                string s = Request.Url.GetLeftPart(UriPartial.Path).ToLower().Replace(Request.CurrentExecutionFilePath.ToLower(), "");
                string s2 = s + "/portal/mobile/default.aspx";
                System.Web.UI.WebControls.Image imgMobile = this.FindControl("imgQRCode") as System.Web.UI.WebControls.Image;
                if (imgMobile != null)
                {
                    imgMobile.ImageUrl = "/portal/QRCodeCreator.aspx?content=" + s2;
                }
            }
        }

    }
}
