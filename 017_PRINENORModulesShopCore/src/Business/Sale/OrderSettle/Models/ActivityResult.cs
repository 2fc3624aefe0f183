using System;

namespace PRINENOR.Modules.Shop.Core.Business.Sale.OrderSettle.Models
{
    /// <summary>
    /// Fields not relevant to the matching activity type keep their defaults: false, 0 or null.
    /// </summary>
    [Serializable]
    public class ActivityResult
    {
        /// <summary>
        /// 是否包邮
        /// </summary>
        public bool Is_Shipping_Free { get; set; }

        /// <summary>
        /// 折扣率
        /// </summary>
        public decimal DiscountRate { get; set; }

        /// <summary>
        /// 赠送暗购券编号
        /// </summary>
        public string GiftID { get; set; }

        /// <summary>
        /// 赠送代金券编号
        /// </summary>
        public string CouponID { get; set; }

        /// <summary>
        /// 活动ID
        /// </summary>
        public int ActivityID { get; set; }

        /// <summary>
        /// 活动名称
        /// </summary>
        public string ActivityName { get; set; }
    }
}
