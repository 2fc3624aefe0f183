/*
 * Computes a shipping charge from a shipping fee template. A base price covers weight up to the
 * template's first weight, and each started block of extra weight adds a fixed price.
 */
using System;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Modules.Shop.Core.DataAccess.Sale;
using PRINENOR.Modules.Shop.Core.DataAccess;
using PRINENOR.Modules.Shop.Core.Config;
namespace PRINENOR.Modules.Shop.Core.Business.Sale
{
    /// <summary>
    /// SaleHelper业务类:封装了运费计算等实用方法
    /// </summary>
    public class SaleHelper
    {

        #region 类变量/属性

        private const string CODE_PATH = "Core.Sale.SaleHelper.";

        #endregion

        #region 实用方法

        /// <summary>
        /// 按运费模板计算运费
        /// </summary>
        /// <param name="productWeight">商品总重量（单位：g）</param>
        /// <param name="regionID">地区ID</param>
        /// <param name="shippingFeeTemplateID">运费模板ID</param>
        /// <returns></returns>
        public static bool CaculateShippingCosts(int productWeight, int regionID, int shippingFeeTemplateID, out decimal shippingCosts, out string errorMsg)
        {
            errorMsg = null;
            // The out values are set first so they are defined on every return, including the
            // missing-template case.
            shippingCosts = 0.0M;
            try
            {
                ShippingFeeTemplateInfo feeTemplate = new ShippingFeeTemplate().GetEntity(shippingFeeTemplateID);
                // A template counts as missing when none is returned or its Template_ID is 0; the
                // method then returns false with a message instead of throwing.
                if (feeTemplate == null || feeTemplate.Template_ID == 0)
                {
                    errorMsg = "ID为 " + shippingFeeTemplateID.ToString() + " 的运费模板不存在！";
                    return false;
                }

                // Example: with Weight 1000 and Price 10, any order up to 1000 g costs 10.
                if (productWeight <= feeTemplate.Weight)
                {
                    shippingCosts = feeTemplate.Price;
                    return true;
                }

                int addWeight = productWeight - feeTemplate.Weight;
                int templateAddWeight = feeTemplate.AddWeight;
                decimal addPrice = feeTemplate.AddPrice;
                // Here addWeight is always positive, so with AddWeight 500 and AddPrice 4 a 1300 g
                // order costs 10 + 4 = 14.
                if (addWeight <= templateAddWeight)
                {
                    shippingCosts = feeTemplate.Price + addPrice;
                }
                else
                {
                    // Because addWeight is positive, an AddWeight of zero or less never matches
                    // the branch above, so such a template charges only the base price at any
                    // weight.
                    if (templateAddWeight <= 0)
                    {
                        shippingCosts = feeTemplate.Price;
                    }
                    else
                    {
                        int mutiple = 0;
                        // Rounds the block count up: 2200 g gives addWeight 1200, and 1200 / 500 =
                        // 2 with remainder 200, so 3 blocks and 10 + 3 × 4 = 22.
                        mutiple = addWeight % templateAddWeight == 0 ? addWeight / templateAddWeight : addWeight / templateAddWeight + 1;
                        shippingCosts = feeTemplate.Price + mutiple * addPrice;
                    }
                }

                return true;

            }
            catch (Exception ex)
            {
                throw new Exception(CODE_PATH + "SaleHelper.CaculateShippingCosts(...):" + ex.Message);
            }
        }
        #endregion
    }
}
