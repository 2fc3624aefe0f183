namespace PRINENOR.BizComponents.Member.Entities.Enums
{
    /// <summary>
    /// 会员
    /// </summary>
    public class Member
    {
        /// <summary>
        /// 建档方式
        /// </summary>
        public enum CreateType
        {
            /// <summary>
            /// 会员自行申请（网上注册）
            /// </summary>
            Application = 1
        }

        /// <summary>
        /// 是否已领会员卡
        /// </summary>
        public enum GotCardFlag
        {
            /// <summary>
            /// 未领卡
            /// </summary>
            No = 0
        }
    }
}
