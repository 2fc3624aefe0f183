/*
 * Forwards the request, with its itemID, to the local or the shop product view page according to
 * whether Product_DataFrom is "1" or "2"; for any other value, this page renders itself.
 */
using System;

namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    public class Item_View : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string strItemID = Request.QueryString["itemID"];

            //根据数据来源对应查看页面进行跳转
            if (PortalConfig.BizConfigInfo.Product_DataFrom == "1")
            {
                Server.Transfer("item_view_fromLocal.aspx?itemID=" + strItemID, true);
            }
            else if (PortalConfig.BizConfigInfo.Product_DataFrom == "2")
            {
                Server.Transfer("item_view_fromShop.aspx?itemID=" + strItemID, true);
            }
        }
    }
}
