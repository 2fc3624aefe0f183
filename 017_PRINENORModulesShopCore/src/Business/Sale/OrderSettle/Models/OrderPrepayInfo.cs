using System;
using System.Collections.Generic;
using PRINENOR.Modules.Shop.Core.Models.Sale;
namespace PRINENOR.Modules.Shop.Core.Business.Sale.OrderSettle.Models
{
    /// <summary>
    /// Serializable so the prepay snapshot can be stored, for example in session state.
    /// </summary>
    [Serializable]
    public class OrderPrepayInfo
    {

        private List<ShoppingCartItemInfo> _Products;
        /// <summary>
        /// 购物车中的商品
        /// </summary>
        public List<ShoppingCartItemInfo> Products
        {
            get
            {
                // Created on first read, so Products never returns null unless null is set
                // explicitly.
                if (_Products == null)
                {
                    _Products = new List<ShoppingCartItemInfo>();
                }
                return _Products;
            }
            set
            {
                _Products = value;
            }
        }

        /// <summary>
        /// 会员ID
        /// </summary>
        public string MemberID { get; set; }

        /// <summary>
        /// 订单总额
        /// </summary>
        public decimal OrderCharges { get; set; }

        /// <summary>
        /// 商品总计
        /// </summary>
        public decimal ProductCosts { get; set; }

        /// <summary>
        /// 货运费用(元)
        /// </summary>
        public decimal ShippingCosts { get; set; }

        /// <summary>
        /// 手续费用
        /// </summary>
        public decimal PaymentCosts { get; set; }

        /// <summary>
        /// 其他费用(元)
        /// </summary>
        public decimal OtherCosts { get; set; }

        /// <summary>
        /// 优惠券折扣额
        /// </summary>
        public decimal CouponDiscounts { get; set; }

        /// <summary>
        /// 活动折扣额
        /// </summary>
        public decimal ActivityDiscounts { get; set; }

        /// <summary>
        /// 总重量(g)
        /// </summary>
        public int TotalWeight { get; set; }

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
