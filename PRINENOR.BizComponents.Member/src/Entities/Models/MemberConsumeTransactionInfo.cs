/*
 * Groups one member's purchase with its list of payment lines, keyed by member ID.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.BizComponents.Member.Entities.Models
{
    /// <summary>
    /// 会员消费交易信息
    /// </summary>
    [Serializable]
    public class MemberConsumeTransactionInfo
    {
        private string _MemberID;
        /// <summary>
        /// Created with the object and exposed without a setter, so Payments is never null; callers
        /// add lines to it rather than replacing the list.
        /// </summary>
        private List<MemberConsumePaymentInfo> _Payments = new List<MemberConsumePaymentInfo>();

        /// <summary>
        /// 会员编号
        /// </summary>
        public string MemberID
        {
            get { return _MemberID ?? string.Empty; }
            set { _MemberID = value; }
        }

        /// <summary>
        /// 支付明细
        /// </summary>
        public List<MemberConsumePaymentInfo> Payments
        {
            get { return _Payments; }
        }
    }
}
