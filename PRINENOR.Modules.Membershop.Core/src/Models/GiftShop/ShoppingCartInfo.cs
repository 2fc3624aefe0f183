using System;

namespace PRINENOR.Modules.Membershop.Core.Models.GiftShop
{
    /// <summary>
    /// 礼物车
    /// </summary>
    [Serializable]
    public class ShoppingCartInfo
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int RID { get; set; }

        /// <summary>
        /// 会员编号
        /// </summary>
        public string MemberID { get; set; }

        /// <summary>
        /// 顾客类型
        /// </summary>
        public string Customer_Type { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime Create_Date { get; set; }
    }
}
