/*
 * Holds string constants used as cache keys; the only one, CacheKey.PORTAL_BIZCONFIG, has a value
 * equal to its own name.
 */
using PRINENOR.FX.Core;

namespace PRINENOR.Modules.Portal.Core
{
    /// <summary>
    /// 页面对象缓存管理类
    /// </summary>
    public class Cache
    {
        #region 缓存Key

        /// <summary>
        /// 缓存Key
        /// </summary>
        public class CacheKey
        {
            public const string PORTAL_BIZCONFIG = "PORTAL_BIZCONFIG";
        }

        #endregion 缓存Key
    }
}
