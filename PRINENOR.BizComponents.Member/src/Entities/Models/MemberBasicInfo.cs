using System;

namespace PRINENOR.BizComponents.Member.Entities.Models
{
    /// <summary>
    /// 会员基本信息
    /// </summary>
    [Serializable]
    public class MemberBasicInfo
    {
        private string _MemberID;
        private string _MemberName;

        /// <summary>
        /// 会员编号
        /// </summary>
        public string MemberID
        {
            get { return _MemberID ?? string.Empty; }
            set { _MemberID = value; }
        }

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string MemberName
        {
            get { return _MemberName ?? string.Empty; }
            set { _MemberName = value; }
        }
    }
}
