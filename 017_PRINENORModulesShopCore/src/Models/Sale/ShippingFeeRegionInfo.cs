/*
 * Holds one per-region surcharge row of a shipping-fee template: the template and region it
 * applies to, an extra weight step and the price added for that step. All four members are value
 * types, so an unset row reads 0 in every field.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    /// <summary>
    /// 运费模板地区加价
    /// </summary>
    [Serializable]
    public class ShippingFeeRegionInfo
    {
        #region slot

        /// <summary>
        /// Template_ID together with Region_ID names the template and the region, and the class
        /// does not enforce that each pair is unique.
        /// </summary>
        private int _Template_ID;
        private int _Region_ID;
        /// <summary>
        /// AddWight is an int holding whole units only, and AddPrice is a decimal, so the price
        /// keeps exact cents.
        /// </summary>
        private int _AddWight;
        private decimal _AddPrice;

        #endregion

        #region property

        /// <summary>
        /// 运费模板ID
        /// </summary>
        public int Template_ID
        {
            get { return _Template_ID; }
            set { _Template_ID = value; }
        }

        /// <summary>
        /// 地区ID
        /// </summary>
        public int Region_ID
        {
            get { return _Region_ID; }
            set { _Region_ID = value; }
        }

        /// <summary>
        /// 续重（克）
        /// </summary>
        public int AddWight
        {
            get { return _AddWight; }
            set { _AddWight = value; }
        }

        /// <summary>
        /// 续重价格
        /// </summary>
        public decimal AddPrice
        {
            get { return _AddPrice; }
            set { _AddPrice = value; }
        }

        #endregion
    }
}
