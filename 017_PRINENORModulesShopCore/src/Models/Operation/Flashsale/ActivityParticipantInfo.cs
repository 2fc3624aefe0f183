/*
 * One entry in the participant list of a flash-sale activity. It links an Activity_ID to a member
 * and an order number, with the quantity ordered and the order date. String getters return
 * string.Empty for null. Clone copies all six properties into a new instance.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Operation.Flashsale
{
    /// <summary>
    /// 抢购参与名单
    /// </summary>
    [Serializable]
    public class ActivityParticipantInfo
    {
        #region GeneratedCode
        /// <summary>
        /// RID is an int key of its own, separate from Activity_ID; several participant rows may
        /// share the same Activity_ID.
        /// </summary>
        private int _RID;
        public int RID
        {
            get { return this._RID; }
            set { this._RID = value; }
        }

        private int _Activity_ID;
        public int Activity_ID
        {
            get { return this._Activity_ID; }
            set { this._Activity_ID = value; }
        }

        /// <summary>
        /// MemberID is a string rather than an int, and no format is checked here.
        /// </summary>
        private string _MemberID;
        /// <summary>
        /// 会员ID
        /// </summary>
        public string MemberID
        {
            get { return this._MemberID == null ? string.Empty : this._MemberID; }
            set { this._MemberID = value; }
        }

        private string _Order_No;
        /// <summary>
        /// 订单号
        /// </summary>
        public string Order_No
        {
            get { return this._Order_No == null ? string.Empty : this._Order_No; }
            set { this._Order_No = value; }
        }


        /// <summary>
        /// The quantity for this one participant. Nothing here checks it against
        /// ActivityInfo.Limit_Quantity, and it is not added into ActivityInfo.Ordered_Quantity.
        /// </summary>
        private int _Ordered_Quantity;
        /// <summary>
        /// 订购数量
        /// </summary>
        public int Ordered_Quantity
        {
            get { return this._Ordered_Quantity; }
            set { this._Ordered_Quantity = value; }
        }

        /// <summary>
        /// DateTime.MinValue until set.
        /// </summary>
        private DateTime _Ordered_Date;
        /// <summary>
        /// 订购日期
        /// </summary>
        public DateTime Ordered_Date
        {
            get { return this._Ordered_Date; }
            set { this._Ordered_Date = value; }
        }

        #endregion
        #region Clone
        /// <summary>
        /// Every property is a value type or an immutable string, so the copy is fully independent
        /// of this instance.
        /// </summary>
        public ActivityParticipantInfo Clone()
        {
            ActivityParticipantInfo p = new ActivityParticipantInfo();
            p.RID = this.RID;
            p.Activity_ID = this.Activity_ID;
            p.MemberID = this.MemberID;
            p.Order_No = this.Order_No;
            p.Ordered_Quantity = this.Ordered_Quantity;
            p.Ordered_Date = this.Ordered_Date;
            return p;
        }
        #endregion
    }
}
