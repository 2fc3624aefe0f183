using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;
using PRINENOR.BizComponents.CommonEntities.Enums;
using System.Collections.Generic;

namespace PRINENOR.Modules.Portal.Templates.Default.Mobile.contact
{
    /// <summary>
    /// Entry page that routes the visitor by how many Normal shops and cities exist.
    /// </summary>
    public class _default : PRINENOR.Modules.Portal.Templates.Default.Mobile.WebBase.BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                List<ShopInfo> shopList = PRINENOR.BizComponents.SystemBasic.DataInterface.Shop.GetList("Status='" + PRINENOR.BizComponents.CommonEntities.Enums.DictDataStatus.Normal.ToString("d") + "'", "Shop_Code ASC");

                // With zero Normal shops a no-data message is shown; the next branch then has
                // exactly one shop.
                if (shopList.Count == 0)
                {
                    Response.Write("暂无门店信息。");
                }
                else if (shopList.Count <= 1)//只有一家门店，跳转进入其门店详情页。
                {   
                    // Server.Transfer keeps the browser URL unchanged and ends the current
                    // request.
                    Server.Transfer("shop_view.aspx?shopcode=" + shopList[0].Shop_Code, false);
                }
                else
                {
                    List<string> cityList = new List<string>();
                    foreach (ShopInfo info in shopList)
                    {
                        // Collects distinct City_Code values; a shop without a city code is not counted.
                        if (!string.IsNullOrEmpty(info.City_Code) && !cityList.Contains(info.City_Code))
                        {
                            cityList.Add(info.City_Code);
                        }
                    }

                    //只有1个开通了门店的城市，则直接进入该城市的门店列表。
                    if (cityList.Count != 1)
                    {
                        // Any other count goes to the city list; exactly one skips straight to
                        // that city's stores.
                        Server.Transfer("cities.aspx", false);
                    }
                    else
                    {
                        Server.Transfer("city_shops.aspx?cityCode=" + cityList[0], false);
                    }
                }
            }
        }
    }
}
