namespace PRINENOR.Modules.Membershop.Core.Enums.GiftShop
{
    /// <summary>
    /// 商城礼品
    /// </summary>
    public class Gift
    {
        /// <summary>
        /// 上架状态
        /// </summary>
        public enum ReleaseStatus
        {
            /// <summary>
            /// 已上架
            /// </summary>
            Released = 1
        }
    }
}
