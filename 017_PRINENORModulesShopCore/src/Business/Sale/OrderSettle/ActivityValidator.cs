/*
 * Decides whether one activity applies to an order's product total and, if it does, builds the
 * ActivityResult describing the benefit. Type 01 picks a discount rate from a tiered rule list.
 * Types 02, 03 and 04 each grant free shipping, a coupon number or a gift ID once a minimum amount
 * is reached. Any other type code returns false with a null result.
 */
using System;
using System.Collections.Generic;
using PRINENOR.Modules.Shop.Core.Business.Sale.OrderSettle.Models;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Modules.Shop.Core.Models.Operation.Promotion;

namespace PRINENOR.Modules.Shop.Core.Business.Sale.OrderSettle
{
    /// <summary>
    /// 活动验证器
    /// </summary>
    class ActivityValidator
    {
        public static bool TryValidateActivity(OrderPrepayInfo orderPrepayInfo, ActivityInfo activity, out ActivityResult orderPrepayResult)
        {
            orderPrepayResult = null;

            decimal productCost = orderPrepayInfo.ProductCosts;
            bool is_Activity_Success = false;
            if (activity.Activity_Type == "01")
            {
                decimal discount_rate = 0.0M;

                //按满额折优惠 满额条件
                List<ActivityMEDZRuleInfo> medzrules = activity.MEDZRules;
                // Sorts the activity's own rule list in place by Order_Amount ascending, so the
                // new order stays on the ActivityInfo object itself.
                medzrules.Sort(new MEDZRuleCompare());

                //如果第一个金额低于第二个金额,需要反转，应该优惠大的优先匹配
                if (medzrules.Count > 1 && medzrules[0].Order_Amount < medzrules[1].Order_Amount)
                {
                    // After the ascending sort, this flips the list to descending, so the highest
                    // threshold the total reaches is matched first.
                    medzrules.Reverse();
                }

                //遍历满额赠送条件，判断是否成功
                foreach (ActivityMEDZRuleInfo medzinfo in medzrules)
                {
                    //满足第i条赠送条件
                    if (productCost >= medzinfo.Order_Amount)
                    {
                        // Example: rules 100 with rate 9 and 200 with rate 8.5 are ordered as
                        // [200, 100]. A total of 250 hits the 200 rule and gives DiscountRate 8.5
                        // / 10 = 0.85. A total of 150 falls through to the 100 rule and gives 0.9.
                        // A total of 50 matches nothing and returns false.
                        discount_rate = medzinfo.Discount_Rate;

                        orderPrepayResult = new ActivityResult();
                        orderPrepayResult.DiscountRate = discount_rate / 10.0M;

                        //结账成功
                        is_Activity_Success = true;
                        //end
                        break;
                    }
                }
            }
            else if (activity.Activity_Type == "02")
            {
                // Types 02 to 04 share the same test against Limit_Min_Order_Amount, and a total
                // exactly equal to the minimum qualifies.
                if (productCost >= activity.Limit_Min_Order_Amount)
                {
                    orderPrepayResult = new ActivityResult();
                    orderPrepayResult.Is_Shipping_Free = true;
                    //结账成功
                    is_Activity_Success = true;
                }
            }
            else if (activity.Activity_Type == "03")
            {
                if (productCost >= activity.Limit_Min_Order_Amount)
                {
                    orderPrepayResult = new ActivityResult();
                    orderPrepayResult.CouponID = activity.BeDonate_Coupon_No.ToString();
                    //结账成功
                    is_Activity_Success = true;
                }
            }
            else if (activity.Activity_Type == "04")
            {
                if (productCost >= activity.Limit_Min_Order_Amount)
                {
                    orderPrepayResult = new ActivityResult();
                    orderPrepayResult.GiftID = activity.BeDonate_Gift_ID.ToString();
                    //结账成功
                    is_Activity_Success = true;
                }
            }

            // The ID and name are filled only on success. On failure the out value stays null.
            if (is_Activity_Success)
            {
                orderPrepayResult.ActivityID = activity.Activity_ID;
                orderPrepayResult.ActivityName = activity.Activity_Name;
            }

            return is_Activity_Success;
        }

        #region IComparer<ActivityMEDZRuleInfo> 成员
        /// <summary>
        /// Orders rules by Order_Amount ascending, returning 0 for equal amounts, 1 when x is
        /// larger and -1 when y is larger.
        /// </summary>
        class MEDZRuleCompare : IComparer<ActivityMEDZRuleInfo>
        {
            public int Compare(ActivityMEDZRuleInfo x, ActivityMEDZRuleInfo y)
            {
                if (x.Order_Amount == y.Order_Amount)
                {
                    return 0;
                }
                else if (x.Order_Amount > y.Order_Amount)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }
        #endregion
    }
}
