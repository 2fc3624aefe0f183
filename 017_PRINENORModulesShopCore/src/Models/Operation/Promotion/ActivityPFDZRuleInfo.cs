/*
 * Serializable holder for one entry in an activity's PFDZRules list: a purchase quantity paired
 * with a discount rate, plus its own Rule_ID and the owning Activity_ID.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Operation.Promotion
{
    /// <summary>
    /// 批发打折规则
    /// </summary>
    [Serializable]
    public class ActivityPFDZRuleInfo
    {
        #region slot

        private int _Rule_ID;
        private int _Activity_ID;
        /// <summary>
        /// An int count, unlike the decimal order amount of the MEDZ rule; nothing here stops zero
        /// or negative values.
        /// </summary>
        private int _Buy_Quantity;
        private decimal _Discount_Rate;

        #endregion

        #region property

        /// <summary>
        /// 规则ID
        /// </summary>
        public int Rule_ID
        {
            get { return _Rule_ID; }
            set { _Rule_ID = value; }
        }

        /// <summary>
        /// 活动ID
        /// </summary>
        public int Activity_ID
        {
            get { return _Activity_ID; }
            set { _Activity_ID = value; }
        }

        /// <summary>
        /// 购买数量
        /// </summary>
        public int Buy_Quantity
        {
            get { return _Buy_Quantity; }
            set { _Buy_Quantity = value; }
        }

        /// <summary>
        /// 折扣率（10分制）
        /// </summary>
        public decimal Discount_Rate
        {
            // Stored as assigned; the class never applies it.
            get { return _Discount_Rate; }
            set { _Discount_Rate = value; }
        }

        #endregion
    }
}
