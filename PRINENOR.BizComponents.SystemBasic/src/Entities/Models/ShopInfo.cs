using System;

namespace PRINENOR.BizComponents.SystemBasic.Entities.Models
{
    /// <summary>
    /// 门店
    /// </summary>
    [Serializable]
    public class ShopInfo
    {
        /// <summary>
        /// 门店代码
        /// </summary>
        public string Shop_Code { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string Shop_Name { get; set; }

        /// <summary>
        /// 省份代码
        /// </summary>
        public string Province_Code { get; set; }

        /// <summary>
        /// 省份名称
        /// </summary>
        public string Province_Name { get; set; }

        /// <summary>
        /// 城市代码
        /// </summary>
        public string City_Code { get; set; }

        /// <summary>
        /// 城市名称
        /// </summary>
        public string City_Name { get; set; }

        /// <summary>
        /// 区县名称
        /// </summary>
        public string District_Name { get; set; }

        /// <summary>
        /// 门店地址
        /// </summary>
        public string Shop_Address { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status { get; set; }
    }
}
