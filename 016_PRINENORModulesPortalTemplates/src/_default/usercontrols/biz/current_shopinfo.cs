/*
 * Page_Load works out the visitor's current region and shop and exposes them as read-only
 * properties. If the CURRENT_REGION cookie exists, the province and city come from it, and the
 * shop is the first active shop in that city by Shop_Code. Without the cookie, the first active
 * shop of all becomes current, its region fills the properties, and a new CURRENT_REGION cookie is
 * written for later requests. CurrShopInfo is never null after Page_Load, though its fields may be
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using PRINENOR.BizComponents.CommonEntities;
using PRINENOR.BizComponents.CommonEntities.Enums;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.Modules.Portal.Templates._default.usercontrols.biz
{
    /// <summary>
    /// 当前店铺信息
    /// </summary>
    public class current_shopinfo : UserControlBase
    {
        #region 属性

        private ShopInfo _CurrShopInfo;
        /// <summary>
        /// 当前店铺信息
        /// </summary>
        public ShopInfo CurrShopInfo
        {
            get { return _CurrShopInfo; }
        }

        private string _CurrCityCode;
        /// <summary>
        /// 当前城市代码
        /// </summary>
        public string CurrCityCode
        {
            get { return _CurrCityCode; }
        }

        private string _CurrCityName;
        /// <summary>
        /// 当前城市名称
        /// </summary>
        public string CurrCityName
        {
            get { return _CurrCityName; }
        }

        private string _CurrProvinceCode;
        /// <summary>
        /// 当前省份代码
        /// </summary>
        public string CurrProvinceCode
        {
            get { return _CurrProvinceCode; }
        }

        private string _CurrProvinceName;
        /// <summary>
        /// 当前省份名称
        /// </summary>
        public string CurrProvinceName
        {
            get { return _CurrProvinceName; }
        }

        #endregion

        #region 函数

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 当前店铺信息

            HttpCookie cookie = Request.Cookies["CURRENT_REGION"];
            if (cookie != null)
            {
                _CurrProvinceCode = cookie["ProvinceCode"];
                // Names are stored URL-encoded by the cookie write below, so they are decoded
                // here; codes are stored as they are.
                _CurrProvinceName = Server.UrlDecode(cookie["ProvinceName"]);
                _CurrCityCode = cookie["CityCode"];
                _CurrCityName = Server.UrlDecode(cookie["CityName"]);
                // The city code is spliced into the filter text. Doubling single quotes keeps a
                // code like O'X inside its literal as O''X, and a missing CityCode key becomes an
                // empty string.
                List<ShopInfo> shopInfoList = PRINENOR.BizComponents.SystemBasic.DataInterface.Shop.GetList("Status='" + ((byte)DictDataStatus.Able).ToString("d") + "' AND City_Code='" + (_CurrCityCode ?? string.Empty).Replace("'", "''") + "'", "Shop_Code ASC");
                // If no active shop matches the city, CurrShopInfo stays null until the fallback
                // below, while the region values from the cookie are kept.
                if (shopInfoList != null && shopInfoList.Count > 0)
                    _CurrShopInfo = shopInfoList[0];
            }
            else
            {
                // 当前，默认只有1家总店不区分城市
                // Without a cookie, the first active shop by Shop_Code becomes the default, since
                // one head shop serves every city.
                List<ShopInfo> shopInfoList = PRINENOR.BizComponents.SystemBasic.DataInterface.Shop.GetList("Status='" + ((byte)DictDataStatus.Able).ToString("d") + "'", "Shop_Code ASC");
                if (shopInfoList != null && shopInfoList.Count > 0)
                {
                    _CurrShopInfo = shopInfoList[0];
                    _CurrProvinceCode = _CurrShopInfo.Province_Code;
                    _CurrProvinceName = _CurrShopInfo.Province_Name;
                    _CurrCityCode = _CurrShopInfo.City_Code;
                    _CurrCityName = _CurrShopInfo.City_Name;
                    // Persists the chosen region, with names URL-encoded to match the decoding in
                    // the cookie branch.
                    cookie = new HttpCookie("CURRENT_REGION");
                    cookie["ProvinceCode"] = _CurrProvinceCode;
                    cookie["ProvinceName"] = Server.UrlEncode(_CurrProvinceName);
                    cookie["CityCode"] = _CurrCityCode;
                    cookie["CityName"] = Server.UrlEncode(_CurrCityName);
                    Response.Cookies.Add(cookie);
                }
            }

            // Callers get an empty ShopInfo instead of null when no active shop was found.
            if (_CurrShopInfo == null)
                _CurrShopInfo = new ShopInfo();

            #endregion
        }

        #endregion
    }
}
