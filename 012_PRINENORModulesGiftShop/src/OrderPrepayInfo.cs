/*
 * Holds the prepayment totals of a gift order: the cart lines plus separate decimal amounts for
 * order, product, shipping, payment and other charges, coupon and activity discounts, and an
 * integer total weight. Nothing here derives one amount from another, so callers fill in each
 * value themselves. Products is created on first read.
 */
using System;
using System.Collections.Generic;
using System.Web;
using PRINENOR.Modules.Membershop.Core.Models.GiftShop;

namespace PRINENOR.Modules.GiftShop
{
    /// <summary>
    /// Marked Serializable so that instances can be serialized, for example when stored in session
    /// state.
    /// </summary>
    [Serializable]
    public class OrderPrepayInfo
    {
        /// <summary>
        /// 购物车商品
        /// </summary>
        private List<ShoppingCartItemInfo> _Products;
        
        /// <summary>
        /// 购物车商品
        /// </summary>
        public List<ShoppingCartItemInfo> Products
        {
            get
            {
                // Lazy creation means the getter never returns null; a caller can Add to Products
                // straight away.
                if (_Products == null)
                {
                    _Products = new List<ShoppingCartItemInfo>();
                }
                return _Products;
            }
            // Setting null is allowed; the next get then replaces it with a new empty list.
            set
            {
                _Products = value;
            }
        }

        /// <summary>
        /// 订单费用
        /// </summary>
        public decimal OrderCharges { get; set; }

        /// <summary>
        /// 商品费用
        /// </summary>
        public decimal ProductCosts { get; set; }

        /// <summary>
        /// 配送费用
        /// </summary>
        public decimal ShippingCosts { get; set; }

        /// <summary>
        /// 支付费用
        /// </summary>
        public decimal PaymentCosts { get; set; }

        /// <summary>
        /// 其它费用
        /// </summary>
        public decimal OtherCosts { get; set; }

        /// <summary>
        /// 优惠券折扣
        /// </summary>
        public decimal CouponDiscounts { get; set; }

        /// <summary>
        /// 活动折扣
        /// </summary>
        public decimal ActivityDiscounts { get; set; }
        /// <summary>
        /// 总重量
        /// </summary>
        public int TotalWeight { get; set; }
        public OrderPrepayInfo()
        { }

    }
}
