namespace PRINENOR.FX.Core
{
    /// <summary>
    /// 系统信息
    /// </summary>
    public class SystemInfo
    {
        /// <summary>
        /// 软件信息
        /// </summary>
        public class SoftInfo
        {
            /// <summary>
            /// 软件名称
            /// </summary>
            public const string SoftName = "门店会员管理系统";

            /// <summary>
            /// 软件授权类型（SoftType：1 单店版，2 连锁版）：本系统无授权，为单店版
            /// </summary>
            public const string SoftType = "1";
        }
    }
}
