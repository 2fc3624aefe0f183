/*
 * Describes one payment line of a member purchase: an amount, a payment method code and name, and
 * a voucher number. Its string getters turn null into "", and an unset PayAmount reads as 0.
 */
using System;

namespace PRINENOR.BizComponents.Member.Entities.Models
{
    /// <summary>
    /// 会员消费支付明细
    /// </summary>
    [Serializable]
    public class MemberConsumePaymentInfo
    {
        private string _PayType_Code;
        private string _PayType_Name;
        private string _Certificate_No;

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal PayAmount { get; set; }

        /// <summary>
        /// 支付方式代码
        /// </summary>
        public string PayType_Code
        {
            // Code and name are stored apart, with no lookup tying them together, so both come
            // from the caller.
            get { return _PayType_Code ?? string.Empty; }
            set { _PayType_Code = value; }
        }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PayType_Name
        {
            get { return _PayType_Name ?? string.Empty; }
            set { _PayType_Name = value; }
        }

        /// <summary>
        /// 凭证号
        /// </summary>
        public string Certificate_No
        {
            get { return _Certificate_No ?? string.Empty; }
            set { _Certificate_No = value; }
        }
    }
}
