/*
 * Serializable record that links one member, by MemberID, to one activity, with the time they took
 * part; RID is its own key.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Operation.Promotion
{
    /// <summary>
    /// 促销活动参与者
    /// </summary>
    [Serializable]
    public class ActivityParticipantInfo
    {
        #region slot

        private int _RID;
        private int _Activity_ID;
        /// <summary>
        /// An unset MemberID reads as an empty string, not null, so a null check on the property
        /// never fires.
        /// </summary>
        private string _MemberID;
        private DateTime _Participate_Date;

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
        /// 活动ID
        /// </summary>
        public int Activity_ID
        {
            get { return _Activity_ID; }
            set { _Activity_ID = value; }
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
        /// 参与时间
        /// </summary>
        public DateTime Participate_Date
        {
            // Unset, it reads DateTime.MinValue; the class does not fill in the current time.
            get { return _Participate_Date; }
            set { _Participate_Date = value; }
        }

        #endregion
    }
}
