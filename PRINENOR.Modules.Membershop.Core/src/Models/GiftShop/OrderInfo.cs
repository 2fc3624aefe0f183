using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Membershop.Core.Models.GiftShop
{
    /// <summary>
    /// 礼品兑换订单
    /// </summary>
    [Serializable]
    public class OrderInfo
    {
        private List<OrderItemInfo> _Items = new List<OrderItemInfo>();

        /// <summary>
        /// 订单ID
        /// </summary>
        public int Order_ID { get; set; }

        /// <summary>
        /// 会员编号
        /// </summary>
        public string MemberID { get; set; }

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string Member_Name { get; set; }

        /// <summary>
        /// 订单积分
        /// </summary>
        public decimal Order_Costs { get; set; }

        /// <summary>
        /// 运费
        /// </summary>
        public decimal Freight { get; set; }

        /// <summary>
        /// 支付方式代码
        /// </summary>
        public string PayType_Code { get; set; }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PayType_Name { get; set; }

        /// <summary>
        /// 交易类型
        /// </summary>
        public string Order_TransactionType { get; set; }

        /// <summary>
        /// 配送方式代码
        /// </summary>
        public string Delivery_Code { get; set; }

        /// <summary>
        /// 配送方式名称
        /// </summary>
        public string Delivery_Name { get; set; }

        /// <summary>
        /// 收货人
        /// </summary>
        public string Customer_Name { get; set; }

        /// <summary>
        /// 收货人手机号
        /// </summary>
        public string Customer_Mobile { get; set; }

        /// <summary>
        /// 收货人固定电话
        /// </summary>
        public string Customer_Phone { get; set; }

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
        /// 收货地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public string Order_Status { get; set; }

        /// <summary>
        /// 下单日期
        /// </summary>
        public DateTime Create_Date { get; set; }

        /// <summary>
        /// 订单明细
        /// </summary>
        public List<OrderItemInfo> Items
        {
            get { return _Items; }
            set { _Items = value; }
        }
    }
}
