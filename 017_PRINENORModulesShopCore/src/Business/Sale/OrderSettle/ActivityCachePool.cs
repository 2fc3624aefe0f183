/*
 * Holds the cache key under which ActivityAPI looks up the shared activity list.
 */
using PRINENOR.Modules.Shop.Core.Models.Operation.Promotion;

namespace PRINENOR.Modules.Shop.Core.Business.Sale.OrderSettle
{
    public class ActivityCachePool
    {
        #region 缓存键集合

        public const string SHOP_ACTIVITYPOOL_CACHEKEY = "SHOP_ACTIVITYPOOL_CACHEKEY";

        #endregion
    }
}
