/*
 * Records one payment made against an order: the order, the member, the amount, a remark, the
 * source IP, the time, and the payment method's code and name plus a payment item. It is a plain
 * serializable set of properties with no checks; the strings read as empty when null.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    /// <summary>
    /// 订单支付记录
    /// </summary>
    [Serializable]
    public class OrderPayLogInfo
    {
        #region slot

        private int _RID;
        private int _Order_ID;
        /// <summary>
        /// MemberID is a string, unlike the int keys, so an unset member reads as empty rather than
        /// 0.
        /// </summary>
        private string _MemberID;
        /// <summary>
        /// Pay_Amount accepts any decimal as given, including zero or a negative value, because the
        /// setter does no range check.
        /// </summary>
        private decimal _Pay_Amount;
        private string _Remark;
        private string _Pay_IP;
        /// <summary>
        /// Pay_Date is non-nullable and reads DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime _Pay_Date;
        /// <summary>
        /// PayType_Code and PayType_Name are stored separately on each entry. Nothing here ties
        /// them to a PaymentInfo record, so an entry keeps whatever code and name were written into
        /// it.
        /// </summary>
        private string _PayType_Code;
        private string _PayType_Name;
        private string _Pay_Item;

        #endregion

        #region property

        /// <summary>
        /// 主键
        /// </summary>
        public int RID
        {
            get { return _RID; }
            set { _RID = value; }
        }

        /// <summary>
        /// 订单ID
        /// </summary>
        public int Order_ID
        {
            get { return _Order_ID; }
            set { _Order_ID = value; }
        }

        /// <summary>
        /// 会员编号
        /// </summary>
        public string MemberID
        {
            get { if (_MemberID == null) { return string.Empty; } return _MemberID; }
            set { _MemberID = value; }
        }

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal Pay_Amount
        {
            get { return _Pay_Amount; }
            set { _Pay_Amount = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { if (_Remark == null) { return string.Empty; } return _Remark; }
            set { _Remark = value; }
        }

        /// <summary>
        /// 支付IP
        /// </summary>
        public string Pay_IP
        {
            get { if (_Pay_IP == null) { return string.Empty; } return _Pay_IP; }
            set { _Pay_IP = value; }
        }

        /// <summary>
        /// 支付时间
        /// </summary>
        public DateTime Pay_Date
        {
            get { return _Pay_Date; }
            set { _Pay_Date = value; }
        }

        /// <summary>
        /// 支付方式代码
        /// </summary>
        public string PayType_Code
        {
            get { if (_PayType_Code == null) { return string.Empty; } return _PayType_Code; }
            set { _PayType_Code = value; }
        }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PayType_Name
        {
            get { if (_PayType_Name == null) { return string.Empty; } return _PayType_Name; }
            set { _PayType_Name = value; }
        }

        /// <summary>
        /// 支付项目
        /// </summary>
        public string Pay_Item
        {
            get { if (_Pay_Item == null) { return string.Empty; } return _Pay_Item; }
            set { _Pay_Item = value; }
        }

        #endregion
    }
}
