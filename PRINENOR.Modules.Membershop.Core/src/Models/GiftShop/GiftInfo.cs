using System;

namespace PRINENOR.Modules.Membershop.Core.Models.GiftShop
{
    /// <summary>
    /// 礼品商城中上架的礼品（礼品资料见系统基础数据的礼品）
    /// </summary>
    [Serializable]
    public class GiftInfo
    {
        /// <summary>
        /// 主键（商城礼品ID）
        /// </summary>
        public int RID { get; set; }

        /// <summary>
        /// 礼品代码
        /// </summary>
        public string Item_Code { get; set; }

        /// <summary>
        /// 兑换所需积分
        /// </summary>
        public decimal Cost_Points { get; set; }

        /// <summary>
        /// 库存数量
        /// </summary>
        public decimal Stock_Count { get; set; }

        /// <summary>
        /// 上架状态
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// 上架日期
        /// </summary>
        public DateTime Release_Date { get; set; }
    }
}
