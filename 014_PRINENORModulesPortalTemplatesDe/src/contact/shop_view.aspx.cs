/*
 * Shows one shop chosen by the shopcode query parameter. Page_Load ends the request with an error
 * message when the parameter is empty. On the first request it loads the shop into the public
 * shopInfo field for the markup, and ends the request if no shop comes back or its Shop_Code is
 * empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.Modules.Portal.Templates.Default.Mobile.WebBase;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;
using PRINENOR.BizComponents.CommonEntities.Enums;

namespace PRINENOR.Modules.Portal.Templates.Default.Mobile.contact
{
    public class shop_view : PRINENOR.Modules.Portal.Templates.Default.Mobile.WebBase.BasePage
    {
        public ShopInfo shopInfo;

        protected void Page_Load(object sender, EventArgs e)
        {
            string shopcode = context.GetStringFromQueryString("shopcode");
            if (string.IsNullOrEmpty(shopcode))
            {
                Response.Write("参数[shopcode]的值无效！");
                Response.End();
            }

            // On a postback no lookup is made, so shopInfo stays null.
            if (!Page.IsPostBack)
            {
                shopInfo = PRINENOR.BizComponents.SystemBasic.DataInterface.Shop.GetEntity(shopcode);

                if (shopInfo == null || String.IsNullOrEmpty(shopInfo.Shop_Code))
                {
                    Response.Write("该门店不存在或已经删除！");
                    Response.End();
                }
            }
        }
    }
}
