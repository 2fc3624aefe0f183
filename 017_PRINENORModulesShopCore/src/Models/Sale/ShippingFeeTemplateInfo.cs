/*
 * Holds one shipping fee template as a serializable record: a first-weight band in grams with its
 * price, and a further weight step in grams with its own price. It also carries a name and a sort
 * index. Every member is a plain get/set property over a private field, and no fee is computed
 * here.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    /// <summary>
    /// 运费模板
    /// </summary>
    [Serializable]
    public class ShippingFeeTemplateInfo
    {
        #region slot

        private int _Template_ID;
        private string _Template_Name;
        private int _Weight;
        /// <summary>
        /// Price and AddPrice are stored exactly as assigned, with no rounding, sign check or range
        /// check.
        /// </summary>
        private decimal _Price;
        private int _AddWeight;
        private decimal _AddPrice;
        /// <summary>
        /// Order_Index is only a sort key for callers and is not validated or kept unique here.
        /// </summary>
        private int _Order_Index;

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
        /// 模板名称
        /// </summary>
        public string Template_Name
        {
            // A null or never-set name reads back as string.Empty, so callers can concatenate or
            // compare it without a null check.
            get { if (_Template_Name == null) { return string.Empty; } return _Template_Name; }
            set { _Template_Name = value; }
        }

        /// <summary>
        /// 首重（克）
        /// </summary>
        public int Weight
        {
            get { return _Weight; }
            set { _Weight = value; }
        }

        /// <summary>
        /// 首重价格
        /// </summary>
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        /// <summary>
        /// 续重（克）
        /// </summary>
        public int AddWeight
        {
            get { return _AddWeight; }
            set { _AddWeight = value; }
        }

        /// <summary>
        /// 续重价格
        /// </summary>
        public decimal AddPrice
        {
            get { return _AddPrice; }
            set { _AddPrice = value; }
        }

        /// <summary>
        /// 排序
        /// </summary>
        public int Order_Index
        {
            get { return _Order_Index; }
            set { _Order_Index = value; }
        }

        #endregion
    }
}
