/*
 * Loads the activities whose status flag is '1' and whose begin/end window covers the current
 * minute. It then replaces entries of two types with the fuller entity GetEntity returns, so later
 * validation has their details.
 */
using System;
using System.Collections.Generic;
using PRINENOR.Modules.Shop.Core.Models.Operation.Promotion;
using PRINENOR.Modules.Shop.Core.Business.Operation.Promotion;
using System.Globalization;

namespace PRINENOR.Modules.Shop.Core.Business.Sale.OrderSettle
{
    public class ActivityPool
    {
        public static List<ActivityInfo> GetActivities()
        {
            //取得活动信息: 开始时间小于今天且活动结束时间大于今天
            Activity _actObj = new Activity();
            // The time is formatted with the invariant culture and cut to minutes, so the text
            // placed in the SQL filter does not depend on the server's regional settings.
            string datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
            List<ActivityInfo> activities = _actObj.GetList("Activity_Status='1' AND (Activity_Begin_Date<='" + datetime + "' AND Activity_End_Date>='" + datetime + "')", "Activity_ID DESC");
            if (activities != null)
            {
                for (int i = 0; i < activities.Count; i++)
                {
                    ActivityInfo activity = activities[i];
                    // Type 01 and type 05 entries are swapped for the entity GetEntity returns
                    // with different flag sets. ActivityValidator sorts and reads MEDZRules on
                    // type 01 entries.
                    if (activity.Activity_Type == "01")       //满额折
                    {
                        //满额赠送规则列表
                        activities[i] = _actObj.GetEntity(activity.Activity_ID, true, false, false);
                    }
                    else if (activity.Activity_Type == "05")  //指名商品的购买组合中
                    {
                        activities[i] = _actObj.GetEntity(activity.Activity_ID, false, true, true);
                    }
                }
            }

            return activities;
        }
    }
}
