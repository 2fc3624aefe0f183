/*
 * Drives the promotion Activity business object through its public calls against the shop database
 * and checks what comes back. Each test builds activities with the base class's Promotion helper
 * and stores them with AddPromotion. It then reads them back through GetEntity, whose three flags
 * load the MEDZ rules, the PFDZ rules and the products, as the calls here use them. Every name
 * carries the run's Tag through Next, so the name filters in the list test see only this run's
 * rows. xUnit makes a new class instance per test, so each test gets its own bus.
 */
using System;
using System.Data;
using System.Linq;
using PRINENOR.Modules.Shop.Core.Business.Operation.Promotion;
using PRINENOR.Modules.Shop.Core.Business.Sale;
using PRINENOR.Modules.Shop.Core.Models.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Operation.Promotion;
using PRINENOR.Utils;
using Xunit;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>017 promotion activities: types with their rules, one enabled activity per type 01-04, participants, products.</summary>
    public class PromotionTests : SaleTestBase
    {
        private readonly Activity bus;

        // made after the base sets the shop's connection string, which each data object copies when made
        public PromotionTests()
        {
            bus = new Activity();
        }

        [Fact]
        public void AddStoresTheRulesOfItsTypeAndEnablingOneOfTypes01To04DisablesTheOthersOfItsType()
        {
            // A type 01 activity with two amount thresholds added highest first, plus a quantity
            // rule that type 01 turns out not to keep.
            ActivityInfo medz = Promotion("01");
            medz.MEDZRules.Add(new ActivityMEDZRuleInfo { Order_Amount = 200m, Discount_Rate = 8m });
            medz.MEDZRules.Add(new ActivityMEDZRuleInfo { Order_Amount = 100m, Discount_Rate = 9.5m });
            medz.PFDZRules.Add(new ActivityPFDZRuleInfo { Buy_Quantity = 2, Discount_Rate = 9m });
            int first = AddPromotion(medz), second = AddPromotion(Promotion("01"));
            // Loads both rule lists but not the products.
            ActivityInfo got = bus.GetEntity(first, true, true, false);
            // Promotion set status 1, yet the first activity reads 0: adding a second enabled type
            // 01 activity switched it off. Its PFDZ rule was dropped.
            Assert.Equal(new object[] { medz.Activity_Name, "01", "0", 2, 0 }, new object[] { got.Activity_Name, got.Activity_Type, got.Activity_Status, got.MEDZRules.Count, got.PFDZRules.Count });
            // Rules come back sorted by Order_Amount ascending (100 at 9.5, then 200 at 8), the
            // reverse of the order they were added in.
            Assert.Equal(new object[] { 100m, 9.5m, 200m, 8m }, new object[] { got.MEDZRules[0].Order_Amount, got.MEDZRules[0].Discount_Rate, got.MEDZRules[1].Order_Amount, got.MEDZRules[1].Discount_Rate });
            // The newest enabled activity of the type is the one left enabled.
            Assert.Equal("1", bus.GetEntity(second).Activity_Status);

            // wholesale discounts (05) keep their quantity rules and run side by side
            ActivityInfo pfdz = Promotion("05");
            pfdz.PFDZRules.Add(new ActivityPFDZRuleInfo { Buy_Quantity = 3, Discount_Rate = 9m });
            int w1 = AddPromotion(pfdz), w2 = AddPromotion(Promotion("05"));
            got = bus.GetEntity(w1, true, true, false);
            // Type 05 keeps its one quantity rule (3 items at 9) and no amount rules. w1 is still
            // enabled after w2 was added beside it.
            Assert.Equal(new object[] { "1", 0, 1, 3, 9m }, new object[] { got.Activity_Status, got.MEDZRules.Count, got.PFDZRules.Count, got.PFDZRules[0].Buy_Quantity, got.PFDZRules[0].Discount_Rate });

            // enabling the first again disables the second; "0" disables; any other value changes nothing
            Assert.True(bus.UpdateStatus(first.ToString(), "1"));
            // Enabling through UpdateStatus applies the same one-per-type rule as Add does.
            Assert.Equal(new[] { "1", "0" }, new[] { bus.GetEntity(first).Activity_Status, bus.GetEntity(second).Activity_Status });
            Assert.True(bus.UpdateStatus(first.ToString(), "0"));
            // A status other than 0 or 1 returns false and leaves the stored 0 in place.
            Assert.False(bus.UpdateStatus(first.ToString(), "2"));
            Assert.Equal("0", bus.GetEntity(first).Activity_Status);
            // Disabling and re-enabling w1 leaves w2 enabled too, since type 05 is not limited to
            // one enabled activity.
            Assert.True(bus.UpdateStatus(w1.ToString(), "0"));
            Assert.True(bus.UpdateStatus(w1.ToString(), "1"));
            Assert.Equal(new[] { "1", "1" }, new[] { bus.GetEntity(w1).Activity_Status, bus.GetEntity(w2).Activity_Status });
        }

        [Fact]
        public void UpdateReplacesTheRulesUntilSomeoneTookPart()
        {
            string err;
            ActivityInfo act = Promotion("01");
            act.MEDZRules.Add(new ActivityMEDZRuleInfo { Order_Amount = 100m, Discount_Rate = 9m });
            int id = AddPromotion(act);
            // Reloading gives edit the stored ID and rule list, which the edits below change.
            ActivityInfo edit = bus.GetEntity(id, true, false, false);
            edit.Activity_Name += "改";
            edit.Limit_Min_Order_Amount = 50m;
            // Update replaces the stored rule set with this list rather than merging into it.
            edit.MEDZRules.Clear();
            edit.MEDZRules.Add(new ActivityMEDZRuleInfo { Order_Amount = 300m, Discount_Rate = 7m });
            edit.MEDZRules.Add(new ActivityMEDZRuleInfo { Order_Amount = 150m, Discount_Rate = 8.5m });
            Assert.True(bus.Update(edit, out err), err);
            ActivityInfo got = bus.GetEntity(id, true, false, false);
            // The replacement rules are sorted again, with 150 before 300 although 300 was added
            // first.
            Assert.Equal(new object[] { edit.Activity_Name, 50m, 2, 150m, 300m }, new object[] { got.Activity_Name, got.Limit_Min_Order_Amount, got.MEDZRules.Count, got.MEDZRules[0].Order_Amount, got.MEDZRules[1].Order_Amount });

            ActivityInfo w = Promotion("05");
            w.PFDZRules.Add(new ActivityPFDZRuleInfo { Buy_Quantity = 3, Discount_Rate = 9m });
            // AddPromotion writes the new ID back into w.Activity_ID, so w itself can go to
            // Update.
            AddPromotion(w);
            w.PFDZRules.Clear();
            w.PFDZRules.Add(new ActivityPFDZRuleInfo { Buy_Quantity = 10, Discount_Rate = 7m });
            Assert.True(bus.Update(w, out err), err);
            got = bus.GetEntity(w.Activity_ID, false, true, false);
            // Only the new rule for 10 items is left.
            Assert.Equal(new object[] { 1, 10 }, new object[] { got.PFDZRules.Count, got.PFDZRules[0].Buy_Quantity });

            using (TransactionWrapper tw = new TransactionWrapper(Cs, IsolationLevel.ReadCommitted))
            {
                tw.BeginTrans();
                // Participate writes inside the caller's transaction. The wrapper is completed so
                // that the Update below sees the participant.
                Assert.True(bus.Participate(new ActivityParticipantInfo { Activity_ID = id, MemberID = Next("M"), Participate_Date = DateTime.Now }, tw.Transaction));
                tw.Complete();
            }
            edit.Activity_Name = "再改" + Tag;
            // With a participant on the activity, Update returns false with this message. The name
            // stays as the first edit left it.
            Assert.False(bus.Update(edit, out err));
            Assert.Equal("该活动已有参与者，不允许再修改！", err);
            Assert.Equal(act.Activity_Name + "改", bus.GetEntity(id).Activity_Name);

            ActivityInfo missing = Promotion("05");
            missing.Activity_ID = -1;
            // For an ID that does not exist, Update throws instead of returning false.
            Assert.Contains("添加活动失败", Assert.Throws<Exception>(() => bus.Update(missing, out err)).Message);
        }

        [Fact]
        public void ProductsJoinAndLeaveAnActivityAndTheProductListsItsRunningActivities()
        {
            string err;
            // Two products without SKUs, priced 10 and 20.
            ProductInfo p = AddProduct(10m, 10, false), q = AddProduct(20m, 10, false);
            ActivityInfo later = Promotion("05"), off = Promotion("05");
            later.Activity_Begin_Date = DateTime.Now.AddDays(1);
            off.Activity_Status = "0";
            int running = AddPromotion(Promotion("05"));
            // AddProduct accepts p for an activity that has not started and for a disabled one as
            // well as the running one.
            foreach (int id in new[] { running, AddPromotion(later), AddPromotion(off) })
                Assert.True(bus.AddProduct(id, p.Product_ID, out err), err);
            Assert.True(bus.AddProduct(running, q.Product_ID, out err), err);
            // A product already in the activity is refused.
            Assert.False(bus.AddProduct(running, p.Product_ID, out err));

            // A null filter counts both products, while a filter on product columns narrows the
            // count to one.
            Assert.Equal(2, bus.GetActivityProductDataListCnt(running, null));
            Assert.Equal(1, bus.GetActivityProductDataListCnt(running, "Product_Code='" + q.Product_Code + "'"));
            DataTable page = bus.GetActivityProductDataList(running, 1, 10, null, "Product_ID ASC");
            // Page 1 of size 10, sorted by Product_ID, lists p first at price 10.
            Assert.Equal(new object[] { 2, p.Product_Name, 10m }, new object[] { page.Rows.Count, page.Rows[0]["Product_Name"], Convert.ToDecimal(page.Rows[0]["Price"]) });
            Assert.Equal(new[] { p.Product_ID, q.Product_ID }, bus.GetEntity(running, false, false, true).Products.Select(x => x.Product_ID));
            // Only the running activity is listed for p; the not-yet-started and disabled ones are
            // left out.
            Assert.Equal(new[] { running }, ProductSale.GetProductPromotionalActivities(p.Product_ID).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["Activity_ID"])));

            Assert.True(bus.DeleteProduct(running, q.Product_ID, out err));
            // Removing a product that is no longer in the activity returns false.
            Assert.False(bus.DeleteProduct(running, q.Product_ID, out err));
            Assert.Empty(ProductSale.GetProductPromotionalActivities(q.Product_ID).Rows);

            // Deleting the activity also drops its product links, so the count goes to 0 and p
            // lists no activity. A second delete returns false.
            Assert.True(bus.Delete(running, out err));
            Assert.False(bus.ExistsByID(running));
            Assert.Equal(0, bus.GetActivityProductDataListCnt(running, null));
            Assert.Empty(ProductSale.GetProductPromotionalActivities(p.Product_ID).Rows);
            Assert.False(bus.Delete(running, out err));
        }

        [Fact]
        public void ListsFilterSortAndPageAndRefuseAFilterThatStartsWithWhere()
        {
            ActivityInfo[] acts = { Promotion("05"), Promotion("05"), Promotion("05") };
            int[] ids = acts.Select(AddPromotion).ToArray();
            // Matches only the three names made here, since Promotion puts Tag into each name.
            string f = "Activity_Name LIKE '%" + Tag + "%'";
            Assert.Equal(3, bus.GetDataListCnt(f));
            // Sorting by ID descending returns the names in reverse order of creation.
            Assert.Equal(acts.Select(a => a.Activity_Name).Reverse(), bus.GetList(f, "Activity_ID DESC").Select(a => a.Activity_Name));
            // Page 2 at size 1, ascending, holds the second activity.
            Assert.Equal(ids[1], Convert.ToInt32(bus.GetDataList(2, 1, f, "Activity_ID ASC").Rows[0]["Activity_ID"]));
            // Page 1 at size 1, descending, holds the newest.
            Assert.Equal(ids[2], bus.GetList(1, 1, f, "Activity_ID DESC")[0].Activity_ID);
            Assert.Equal(2, bus.GetTopXDataList(2, f, "Activity_ID").Rows.Count);
            Assert.True(bus.ExistsByName(acts[0].Activity_Name));
            Assert.False(bus.ExistsByName(acts[0].Activity_Name + "x"));
            // A filter that begins with WHERE throws instead of being used.
            Assert.Contains("不能以\"where\"开头", Assert.Throws<Exception>(() => bus.GetDataList("WHERE " + f, null)).Message);
        }
    }
}
