using System;

namespace PRINENOR.Modules.Membershop.Core.Models.GiftShop
{
    /// <summary>
    /// 礼品兑换订单明细
    /// </summary>
    [Serializable]
    public class OrderItemInfo
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int RID { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        public int Order_ID { get; set; }

        /// <summary>
        /// 商城礼品ID
        /// </summary>
        public int Item_ID { get; set; }

        /// <summary>
        /// 项目类型
        /// </summary>
        public string Item_Type { get; set; }

        /// <summary>
        /// 分类代码
        /// </summary>
        public string Item_Category { get; set; }

        /// <summary>
        /// 礼品代码
        /// </summary>
        public string Item_Code { get; set; }

        /// <summary>
        /// 礼品名称
        /// </summary>
        public string Item_Name { get; set; }

        /// <summary>
        /// 礼品图片
        /// </summary>
        public string Item_Image { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// 单价（积分）
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// 金额（积分）
        /// </summary>
        public decimal Amount { get; set; }
    }
}
