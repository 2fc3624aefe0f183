/*
 * Works out which promotional activities an order qualifies for. It takes the activity list from
 * the HTTP cache under ActivityCachePool's key, or loads it through ActivityPool when the cache
 * has none. It then runs each entry through ActivityValidator and collects the results, keeping at
 * most one passing activity per Activity_Type.
 */
using System;
using System.Collections.Generic;
using PRINENOR.Modules.Shop.Core.Business.Sale.OrderSettle.Models;
using PRINENOR.Modules.Shop.Core.Models.Operation.Promotion;
using System.Web;

namespace PRINENOR.Modules.Shop.Core.Business.Sale.OrderSettle
{
    public class ActivityAPI
    {
        public static void ApplyActivities(HttpContext context, OrderPrepayInfo orderPrepayInfo, out List<ActivityResult> activityResults)
        {
            activityResults = null;

            List<ActivityInfo> activities = null;
            // When the cache has no list, the list is reloaded from the database for this call.
            // Nothing here writes it back to the cache.
            if (context.Cache[ActivityCachePool.SHOP_ACTIVITYPOOL_CACHEKEY] != null)
            {
                activities = (List<ActivityInfo>)context.Cache[ActivityCachePool.SHOP_ACTIVITYPOOL_CACHEKEY];
            }
            else
            {
                // GetActivities can return null. The empty fallback list lets the loop run zero
                // times and still yield an empty, non-null result.
                activities = ActivityPool.GetActivities() ?? new List<ActivityInfo>();
            }

            //活动结果
            activityResults = new List<ActivityResult>();
            //已验证过的活动类型
            List<string> HasValidateActivityTypes = new List<string>();

            // Entries are taken in list order, so the first passing activity of a type wins. The
            // pool's query sorts by Activity_ID descending, so when the list comes from the pool,
            // the winner is the highest ID of that type.
            foreach (ActivityInfo activity in activities)
            {
                //跳过已经符符合过的活动类型
                if (HasValidateActivityTypes.Contains(activity.Activity_Type))
                {
                    continue;
                }

                ActivityResult activityResult = null;
                //如果不符合跳过
                if (!ActivityValidator.TryValidateActivity(orderPrepayInfo, activity, out activityResult))
                {
                    // A failed activity does not mark its type, so a later activity of the same
                    // type still gets its own try.
                    continue;
                }

                //记录已符合过的活动类型
                HasValidateActivityTypes.Add(activity.Activity_Type);

                //符合加入活动结果
                activityResults.Add(activityResult);
            }
        }
    }
}
