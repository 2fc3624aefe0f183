/*
 * Serializable holder for one entry in an activity's MEDZRules list: an order amount paired with a
 * discount rate, plus its own Rule_ID and the owning Activity_ID.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Operation.Promotion
{
    /// <summary>
    /// 满额打折规则
    /// </summary>
    [Serializable]
    public class ActivityMEDZRuleInfo
    {
        #region slot

        private int _Rule_ID;
        private int _Activity_ID;
        /// <summary>
        /// Both decimals are stored as assigned, with no range check and no ordering check across
        /// rules; unset, they read 0.
        /// </summary>
        private decimal _Order_Amount;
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
            // Not kept in step with the containing ActivityInfo's Activity_ID automatically.
            get { return _Activity_ID; }
            set { _Activity_ID = value; }
        }

        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal Order_Amount
        {
            get { return _Order_Amount; }
            set { _Order_Amount = value; }
        }

        /// <summary>
        /// 折扣率（10分制）
        /// </summary>
        public decimal Discount_Rate
        {
            get { return _Discount_Rate; }
            set { _Discount_Rate = value; }
        }

        #endregion
    }
}
