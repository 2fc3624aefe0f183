using System;

namespace PRINENOR.BizComponents.SystemBasic.Entities.Models
{
    /// <summary>
    /// 配送方式
    /// </summary>
    [Serializable]
    public class ShippingWayInfo
    {
        /// <summary>
        /// 配送方式ID
        /// </summary>
        public int Way_ID { get; set; }

        /// <summary>
        /// 配送方式名称
        /// </summary>
        public string Way_Name { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status { get; set; }
    }
}
