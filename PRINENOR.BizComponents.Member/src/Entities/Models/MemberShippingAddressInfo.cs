using System;

namespace PRINENOR.BizComponents.Member.Entities.Models
{
    /// <summary>
    /// 会员收货地址
    /// </summary>
    [Serializable]
    public class MemberShippingAddressInfo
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
        /// 收货人
        /// </summary>
        public string Customer_Name { get; set; }

        /// <summary>
        /// 收货人固定电话
        /// </summary>
        public string Customer_Phone { get; set; }

        /// <summary>
        /// 收货人手机号
        /// </summary>
        public string Customer_Mobile { get; set; }

        /// <summary>
        /// 收货人电子邮箱
        /// </summary>
        public string Customer_Email { get; set; }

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
        /// 区县代码
        /// </summary>
        public string District_Code { get; set; }

        /// <summary>
        /// 区县名称
        /// </summary>
        public string District_Name { get; set; }

        /// <summary>
        /// 详细地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 地址名称
        /// </summary>
        public string Address_Name { get; set; }

        /// <summary>
        /// 是否默认地址（1 是，0 否）
        /// </summary>
        public string Is_Default { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime Create_Date { get; set; }
    }
}
