namespace PRINENOR.Modules.Shop.Core
{
    /// <summary>
    /// FX框架中的缓存可以用来加速程序执行、减轻服务器压力。
    /// </summary>
    public class Cache
    {
        /// <summary>
        /// 缓存关键字枚举
        /// </summary>
        public class CacheKey
        {
            #region 基础设置缓存
            /// <summary>
            /// 商城业务配置信息
            /// </summary>
            public const string SHOP_BIZCONFIG = "SHOP_BIZCONFIG";
            #endregion
        }
    }
}
