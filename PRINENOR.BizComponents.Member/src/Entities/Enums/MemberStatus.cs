namespace PRINENOR.BizComponents.Member.Entities.Enums
{
    /// <summary>
    /// 会员状态枚举
    /// </summary>
    public enum MemberStatus
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal = 1
    }
}
