/*
 * Works out the visitor's current region and shop. When the CURRENT_REGION cookie exists,
 * Page_Load takes the province and city codes and URL-decoded names from it, then picks the first
 * normal-status shop, in Shop_Code order, in that city. Without the cookie it takes the first
 * normal-status shop, copies its region into the properties and writes a new CURRENT_REGION cookie
 * with URL-encoded names. CurrShopInfo is never null after Page_Load.
 */
using System;
using System.Web;
using PRINENOR.BizComponents.CommonEntities.Enums;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;
using PRINENOR.Modules.Portal.TemplateBase.Controls;
using PRINENOR.Modules.Portal.Templates.Default.Mobile.usercontrols;
using PRINENOR.Utils;

namespace PRINENOR.Modules.Portal.Templates.Default.Mobile.usercontrols.biz
{
    public class current_shopinfo : PRINENOR.Modules.Portal.Templates.Default.Mobile.usercontrols.UserControlBase
    {
        private ShopInfo _CurrShopInfo;
        public ShopInfo CurrShopInfo
        {
            get { return _CurrShopInfo; }
        }

        private string _CurrCityCode;
        public string CurrCityCode
        {
            get { return _CurrCityCode; }
        }

        private string _CurrCityName;
        public string CurrCityName
        {
            get { return _CurrCityName; }
        }


        private string _CurrProvinceCode;
        public string CurrProvinceCode
        {
            get { return _CurrProvinceCode; }
        }

        private string _CurrProvinceName;
        public string CurrProvinceName
        {
            get { return _CurrProvinceName; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            HttpCookie cookie = Request.Cookies["CURRENT_REGION"];
            if (cookie != null)
            {
                _CurrProvinceCode = cookie["ProvinceCode"];
                _CurrProvinceName = Server.UrlDecode(cookie["ProvinceName"]);
                _CurrCityCode = cookie["CityCode"];
                _CurrCityName = Server.UrlDecode(cookie["CityName"]);

                var shopList = PRINENOR.BizComponents.SystemBasic.DataInterface.Shop.GetList("Status='" + PRINENOR.BizComponents.CommonEntities.Enums.DictDataStatus.Normal.ToString("d") + "'", "Shop_Code ASC");
                // The shop match uses this filtered value, while the CurrCityCode property keeps
                // the raw cookie value.
                string cityCode = SecurityHelper.FiltrateSqlInjectionCharacters(_CurrCityCode);
                if (shopList != null)
                {
                    foreach (ShopInfo info in shopList)
                    {
                        // The comparison ignores case, and the first match in Shop_Code order
                        // wins. A city with no normal shop leaves _CurrShopInfo null until the
                        // check at the end.
                        if (string.Equals(info.City_Code, cityCode, StringComparison.OrdinalIgnoreCase))
                        {
                            _CurrShopInfo = info;
                            break;
                        }
                    }
                }
            }
            else
            {
                var shopList = PRINENOR.BizComponents.SystemBasic.DataInterface.Shop.GetList("Status='" + PRINENOR.BizComponents.CommonEntities.Enums.DictDataStatus.Normal.ToString("d") + "'", "Shop_Code ASC");
                // With no normal shops at all, no cookie is written and every property except
                // CurrShopInfo stays null.
                if (shopList != null && shopList.Count > 0)
                {
                    _CurrShopInfo = shopList[0];

                    _CurrProvinceCode = _CurrShopInfo.Province_Code;
                    _CurrProvinceName = _CurrShopInfo.Province_Name;
                    _CurrCityCode = _CurrShopInfo.City_Code;
                    _CurrCityName = _CurrShopInfo.City_Name;

                    // Names are URL-encoded here and decoded on read, so non-ASCII names survive
                    // as cookie values. No Expires is set, so the browser keeps the cookie only
                    // for the session.
                    cookie = new HttpCookie("CURRENT_REGION");
                    cookie["ProvinceCode"] = _CurrProvinceCode;
                    cookie["ProvinceName"] = Server.UrlEncode(_CurrProvinceName);
                    cookie["CityCode"] = _CurrCityCode;
                    cookie["CityName"] = Server.UrlEncode(_CurrCityName);
                    Response.Cookies.Add(cookie);
                }
            }


            // Callers can read CurrShopInfo's members without a null check. An empty ShopInfo is
            // assigned when the cookie's city has no shop or no normal shops exist.
            if (_CurrShopInfo == null)
            {
                _CurrShopInfo = new ShopInfo();
            }
        }
    }
}
