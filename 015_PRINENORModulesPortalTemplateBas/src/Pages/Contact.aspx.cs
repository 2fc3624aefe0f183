/*
 * Forwards the request on the server: to shop_view.aspx for shop code 001 when SoftType is "1",
 * otherwise to the shops.aspx list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.BizComponents.CommonEntities;
using PRINENOR.FX.Core;

namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    public partial class Contact : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (SystemInfo.SoftInfo.SoftType == "1")//网站授权类型，Lite版
            {
                // preserveForm true keeps the current query string and form values available to
                // the target page.
                Server.Transfer("shop_view.aspx?shopcode=001", true);
            }
            else
            {
                Server.Transfer("shops.aspx", true);
            }
        }
    }
}
