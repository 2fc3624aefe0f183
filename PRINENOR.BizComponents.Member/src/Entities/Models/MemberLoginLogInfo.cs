using System;

namespace PRINENOR.BizComponents.Member.Entities.Models
{
    /// <summary>
    /// 会员登录日志
    /// </summary>
    [Serializable]
    public class MemberLoginLogInfo
    {
        /// <summary>
        /// 会员编号
        /// </summary>
        public string MemberID { get; set; }

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string Member_Name { get; set; }

        /// <summary>
        /// 登录的系统
        /// </summary>
        public string Login_System { get; set; }

        /// <summary>
        /// 登录IP
        /// </summary>
        public string Login_IP { get; set; }

        /// <summary>
        /// 登录时间
        /// </summary>
        public DateTime Login_DateTime { get; set; }
    }
}
