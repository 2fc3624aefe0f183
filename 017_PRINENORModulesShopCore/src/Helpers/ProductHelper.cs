/*
 * Works out the link for a product: the detail page with the product id in the query string, or
 * the product's own leaflet link when one is set.
 */
#region using

using System;

using PRINENOR.Modules.Shop.Core.Enums;
#endregion


namespace PRINENOR.Modules.Shop.Core.Helpers
{
    public class ProductHelper
    {
        #region 获取商品详细页的URL

        /// <summary>
        /// 获取商品的链接地址
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="detailPage"></param>
        /// <param name="productLeaflet"></param>
        /// <returns></returns>
        public static string GetProductDetailPageLink(string productID, string detailPage, string productLeaflet)
        {
            string linkURL = detailPage + "?productID=" + productID;
            // A non-empty productLeaflet replaces the built link entirely, while null and "" both
            // keep it.
            if (!String.IsNullOrEmpty(productLeaflet))
            {
                linkURL = productLeaflet;
            }

            return linkURL;
        }
        #endregion


    }
}
