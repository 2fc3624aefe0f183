/*
 * Records a city switch or lists shops for choosing a city. With act=tocity, the province and city
 * codes and names from the request go into the CURRENT_REGION cookie, with the names URL-encoded,
 * and the page answers through ResponseOk. An unmatched act value is answered through
 * ResponseError. A request without act loads all enabled shops, sorted by City_InputCode, into
 * shopList.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.Modules.Portal.TemplateBase.Pages
{
    public partial class SwitchCity : BasePage
    {
        /// <summary>
        /// Filled only on requests without act; null during the cookie action.
        /// </summary>
        protected List<ShopInfo> shopList = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            string strAction = Request.QueryString["act"];
            if (!String.IsNullOrEmpty(strAction))
            {
                bool actionState = false;
                string actionResult = null;

                // No lowercasing is applied, so only the exact text "tocity" is matched.
                switch (strAction)
                {
                    case "tocity":
                        string provinceCode = Request["provinceCode"];
                        string provinceName = Request["provinceName"];
                        string cityCode = Request["cityCode"];
                        string cityName = Request["cityName"];

                        //以Cookies存储
                        HttpCookie hc = new HttpCookie("CURRENT_REGION");
                        hc["ProvinceCode"] = provinceCode;
                        // URL-encoding keeps non-ASCII names intact inside the cookie, while codes
                        // go in unchanged. Without an Expires value, the cookie ends with the
                        // browser session.
                        hc["ProvinceName"] = Server.UrlEncode(provinceName);
                        hc["CityCode"] = cityCode;
                        hc["CityName"] = Server.UrlEncode(cityName);
                        Response.Cookies.Add(hc); //添加新项
                        actionState = true;
                        break;
                    default:
                        break;
                }
                if (actionState)
                {
                    this.ResponseOk();
                }
                else
                {
                    // Nothing else assigns actionResult, so any act other than "tocity" receives
                    // this fallback text.
                    if (actionResult == null)
                        actionResult = "未知的参数值：act=" + strAction;
                    this.ResponseError(actionResult);
                }
            }
            else
            {
                // Status is matched as a quoted string against the integer digits of
                // DictDataStatus.Enabled.
                this.shopList = BizComponents.SystemBasic.DataInterface.Shop.GetList("Status='" + ((int)BizComponents.CommonEntities.Enums.DictDataStatus.Enabled).ToString("d") + "'", "City_InputCode ASC");
            }
        }
    }
}
