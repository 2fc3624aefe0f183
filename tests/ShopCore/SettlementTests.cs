/*
 * Checks which running promotion activities a prepay meets. Each test creates activities with the
 * base class helpers, builds an OrderPrepayInfo with a product total, and passes it to
 * ActivityAPI.ApplyActivities through Apply along with HttpContext.Current. The results are keyed
 * by activity id so that each activity's outcome can be asserted on its own. The first test gets
 * its total from real cart lines, and the second sets ProductCosts directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using PRINENOR.Modules.Shop.Core.Business.Operation.Promotion;
using PRINENOR.Modules.Shop.Core.Business.Sale;
using PRINENOR.Modules.Shop.Core.Business.Sale.OrderSettle;
using PRINENOR.Modules.Shop.Core.Business.Sale.OrderSettle.Models;
using PRINENOR.Modules.Shop.Core.Models.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Operation.Promotion;
using Xunit;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>017 settlement: the running activities that a prepay of cart lines meets, at most one of each type.</summary>
    public class SettlementTests : SaleTestBase
    {
        /// <summary>
        /// Sets an order-amount floor on a promotion of the given type. For example, Rule("04",
        /// 500m) qualifies only once ProductCosts reaches 500.
        /// </summary>
        private ActivityInfo Rule(string type, decimal minAmount)
        {
            ActivityInfo act = Promotion(type);
            act.Limit_Min_Order_Amount = minAmount;
            return act;
        }

        /// <summary>
        /// Hands the tests only the out list of matched activities and ignores whatever the call
        /// itself returns.
        /// </summary>
        private static List<ActivityResult> Apply(OrderPrepayInfo prepay)
        {
            List<ActivityResult> results;
            ActivityAPI.ApplyActivities(HttpContext.Current, prepay, out results);
            return results;
        }

        [Fact]
        public void ApplyActivitiesGivesTheDiscountsAndGiftsOfTheActivitiesThePrepayMeets()
        {
            string err;
            ProductInfo bulk = AddProduct(10m, 100, false), single = AddProduct(100m, 100, false);
            ActivityInfo wholesale = Promotion("05");
            // Buying 5 gives rate 8, which the cart applies as 8/10 of the line price, so 5 x 10
            // becomes 40.
            wholesale.PFDZRules.Add(new ActivityPFDZRuleInfo { Buy_Quantity = 5, Discount_Rate = 8m });
            int w = AddPromotion(wholesale);
            Assert.True(new Activity().AddProduct(w, bulk.Product_ID, out err), err);

            ActivityInfo medz = Rule("01", 0m);
            // Two tiers apply: reaching 100 gives rate 9, and reaching 200 gives rate 8. With a
            // total of 240, the 200 tier is the highest met, so DiscountRate reads 0.8.
            medz.MEDZRules.Add(new ActivityMEDZRuleInfo { Order_Amount = 100m, Discount_Rate = 9m });
            medz.MEDZRules.Add(new ActivityMEDZRuleInfo { Order_Amount = 200m, Discount_Rate = 8m });
            // The coupon needs an order of 200 and the gift needs 500. At 240 only the coupon
            // qualifies; raising the total to 500 brings in the gift too.
            ActivityInfo coupon = Rule("03", 200m), gift = Rule("04", 500m);
            coupon.BeDonate_Coupon_No = "Q" + Tag;
            gift.BeDonate_Gift_ID = 77;
            int discount = AddPromotion(medz), freeShipping = AddPromotion(Rule("02", 150m));
            AddPromotion(coupon);
            AddPromotion(gift);

            // the cart prices the bulk line with the quantity discount: 5 x 10 at 8/10 = 40, plus 2 x 100
            ShoppingCart cart = ShoppingCart.TakeCart(Next("M"), "1", out err);
            Assert.True(cart.AddProduct(Line(cart, bulk, 5), out err), err);
            Assert.True(cart.AddProduct(Line(cart, single, 2), out err), err);
            // ProductCosts is the sum of line Charges: 40 + 2 x 100 = 240. The bulk line's
            // Discounts is 50 - 40 = 10.
            OrderPrepayInfo prepay = new OrderPrepayInfo { MemberID = cart.cart.MemberID, Products = cart.GetItems() };
            prepay.ProductCosts = prepay.Products.Sum(i => i.Charges);
            Assert.Equal(new object[] { 240m, 10m, w }, new object[] { prepay.ProductCosts, prepay.Products[0].Discounts, prepay.Products[0].Activity_ID });

            Dictionary<int, ActivityResult> results = Apply(prepay).ToDictionary(r => r.ActivityID);
            // Exactly three activities match at 240: the discount (tier 200), free shipping (floor
            // 150) and the coupon (floor 200). The gift's floor of 500 is not met, and the
            // wholesale activity is not among the results.
            Assert.Equal(new[] { discount, freeShipping, coupon.Activity_ID }.OrderBy(i => i), results.Keys.OrderBy(i => i));
            Assert.Equal(new object[] { 0.8m, false, medz.Activity_Name }, new object[] { results[discount].DiscountRate, results[discount].Is_Shipping_Free, results[discount].ActivityName });
            Assert.True(results[freeShipping].Is_Shipping_Free);
            // A coupon result carries only the coupon number. It has no gift and its rate is 0.
            Assert.Equal(new object[] { coupon.BeDonate_Coupon_No, null, 0m }, new object[] { results[coupon.Activity_ID].CouponID, results[coupon.Activity_ID].GiftID, results[coupon.Activity_ID].DiscountRate });

            // a larger order reaches the gift as well; the discount stays at the highest rule met
            prepay.ProductCosts = 500m;
            // Only ProductCosts changes, so the cart lines stay the same. At 500 the gift's floor
            // is met, which makes four results, and GiftID comes back as the string form of the
            // int id 77.
            results = Apply(prepay).ToDictionary(r => r.ActivityID);
            Assert.Equal(new object[] { 4, "77", 0.8m }, new object[] { results.Count, results[gift.Activity_ID].GiftID, results[discount].DiscountRate });
        }

        [Fact]
        public void ActivitiesBelowTheirAmountOrOutsideTheirDatesGiveNothing()
        {
            // Each activity fails for exactly one reason. medz misses its 100 tier, early starts
            // an hour from now, over ended two minutes ago, and the fourth needs 1000.
            ActivityInfo medz = Rule("01", 0m), early = Rule("02", 0m), over = Rule("03", 0m);
            medz.MEDZRules.Add(new ActivityMEDZRuleInfo { Order_Amount = 100m, Discount_Rate = 9m });
            early.Activity_Begin_Date = DateTime.Now.AddHours(1);
            over.Activity_End_Date = DateTime.Now.AddMinutes(-2);
            foreach (ActivityInfo act in new[] { medz, early, over, Rule("04", 1000m) })
                AddPromotion(act);

            // 99.99 is one cent under medz's tier, so nothing matches. At exactly 100 the tier
            // counts as met, which shows the bound is inclusive, while the other three stay
            // excluded.
            OrderPrepayInfo prepay = new OrderPrepayInfo { MemberID = Next("M"), ProductCosts = 99.99m };
            Assert.Empty(Apply(prepay));
            prepay.ProductCosts = 100m;
            Assert.Equal(new[] { medz.Activity_ID }, Apply(prepay).Select(r => r.ActivityID));
        }
    }
}
