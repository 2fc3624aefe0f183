/*
 * Holds a payment method's code, name and status, with getters that never return null.
 */
using System;

namespace PRINENOR.BizComponents.SystemBasic.Entities.Models
{
    /// <summary>
    /// 支付方式
    /// </summary>
    [Serializable]
    public class PaymentInfo
    {
        /// <summary>
        /// The backing fields can hold null, but every getter substitutes string.Empty. A blank
        /// entity from a failed lookup therefore reads as "" everywhere.
        /// </summary>
        private string _PayType_Code;
        private string _PayType_Name;
        private string _Status;

        /// <summary>
        /// 支付方式代码
        /// </summary>
        public string PayType_Code
        {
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
        /// 状态
        /// </summary>
        public string Status
        {
            get { return _Status ?? string.Empty; }
            set { _Status = value; }
        }
    }
}
