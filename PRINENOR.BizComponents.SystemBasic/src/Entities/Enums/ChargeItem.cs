namespace PRINENOR.BizComponents.SystemBasic.Entities.Enums
{
    /// <summary>
    /// 收费项目
    /// </summary>
    public class ChargeItem
    {
        /// <summary>
        /// 项目类型
        /// </summary>
        public enum ItemType
        {
            /// <summary>
            /// 商品
            /// </summary>
            PRODUCT = 1,

            /// <summary>
            /// 活动
            /// </summary>
            Activity = 2,

            /// <summary>
            /// 系统使用
            /// </summary>
            SystemUse = 3
        }
    }
}
