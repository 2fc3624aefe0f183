using System;

namespace Dalrora.UPMS.Components.Model
{
    /// <summary>
    /// 用户实体（可序列化，编辑页面保存于ViewState）
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        /// <summary>
        /// 登录ID
        /// </summary>
        public string UserID { get; set; }

        /// <summary>
        /// 密码（MD5）
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string Nickname { get; set; }

        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 最后登录时间
        /// </summary>
        public DateTime LastLoginTime { get; set; }

        /// <summary>
        /// 最后登录IP
        /// </summary>
        public string LastLoginIP { get; set; }

        /// <summary>
        /// 登录次数
        /// </summary>
        public int LoginCount { get; set; }

        /// <summary>
        /// 帐号状态（1正常，2冻结，3关闭）
        /// </summary>
        public byte State { get; set; }

        /// <summary>
        /// 对应员工工号
        /// </summary>
        public string EmployeeNo { get; set; }

        /// <summary>
        /// 可登录门店范围（1本人门店，2所有门店，3指定门店）
        /// </summary>
        public string ShopPriv { get; set; }
    }
}
