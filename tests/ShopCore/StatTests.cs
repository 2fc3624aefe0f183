/*
 * Seeds orders and items directly into the order tables, all with Member_Name set to the Tag, then
 * queries each Stat report with a filter on that name. Orders with statuses 107, 116 and 110
 * count, while the 100 order never shows in any count, total or ranking. Product a carries the new
 * brand and product c brand 0, so the brand report and the product report differ.
 */
using System;
using System.Data;
using PRINENOR.Modules.Shop.Core.Business.Commodity;
using PRINENOR.Modules.Shop.Core.Business.Query;
using PRINENOR.Utils;
using Xunit;
using BrandInfo = PRINENOR.Modules.Portal.Core.Models.Commodity.BrandInfo;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>017 sales statistics on orders the test stores (only paid-and-later statuses count).</summary>
    public class StatTests : ShopTestBase
    {
        [Fact]
        public void OrdersChargesAndRankingsCountPaidOrdersOnly()
        {
            int brandID;
            string err;
            Assert.True(new Brand().Add(new BrandInfo { Brand_Name = "统计" + Tag }, out brandID, out err), err);
            int a = 900001, c = 900002;
            string m1 = "M1" + Tag, m2 = "M2" + Tag;
            // The first two orders share one day, and m2's two orders share another day.
            int o1 = StoreOrder(m1, "107", 100m, new DateTime(2001, 3, 5, 10, 0, 0));
            StoreItem(o1, a, brandID, 1, 60m);
            StoreItem(o1, c, 0, 2, 40m);
            StoreItem(StoreOrder(m1, "116", 50m, new DateTime(2001, 3, 5, 15, 0, 0)), a, brandID, 1, 50m);
            StoreItem(StoreOrder(m2, "110", 30m, new DateTime(2001, 4, 2, 9, 0, 0)), c, 0, 1, 30m);
            StoreItem(StoreOrder(m2, "100", 999m, new DateTime(2001, 4, 2, 9, 0, 0)), c, 0, 9, 999m);

            Stat stat = new Stat();
            string filter = "m.Member_Name='" + Tag + "'";
            DataTable dt = stat.Get_OrderCount_ByDay_DataList(filter);
            // Days are keyed as month.day. The first day counts 2 (107 and 116), and the second
            // counts 1 because the status 100 order is left out.
            Assert.Equal(new object[] { "03.05", "2" }, Row(dt, 0, "Create_Date", "TotalCount"));
            Assert.Equal(new object[] { "04.02", "1" }, Row(dt, 1, "Create_Date", "TotalCount"));
            dt = stat.Get_OrderCount_ByMonth_DataList(filter);
            Assert.Equal(new object[] { "2001.03", "2" }, Row(dt, 0, "Create_Date", "TotalCount"));
            dt = stat.Get_OrderCharges_ByDay_DataList(filter);
            Assert.Equal(2, dt.Rows.Count);
            // 100 + 50 from m1's two orders on that day.
            Assert.Equal(150m, Convert.ToDecimal(dt.Select("Create_Date='03.05'")[0]["TotalCharges"]));
            dt = stat.Get_OrderCharges_ByMonth_DataList(filter);
            Assert.Equal(30m, Convert.ToDecimal(dt.Select("Create_Date='2001.04'")[0]["TotalCharges"]));

            dt = stat.Get_Product_SaleRank_DataList(filter, "TotalCharges DESC");
            // Product a is 60 + 50 = 110 with quantity 1 + 1 = 2. Product c is 40 + 30 = 70 with
            // quantity 2 + 1 = 3, since its 999 order does not count.
            Assert.Equal(new object[] { a.ToString(), "110", "2" }, Row(dt, 0, "Product_ID", "TotalCharges", "TotalQuantity"));
            Assert.Equal(new object[] { c.ToString(), "70", "3" }, Row(dt, 1, "Product_ID", "TotalCharges", "TotalQuantity"));
            dt = stat.Get_Brand_SaleRank_DataList(filter);
            Assert.Equal(new object[] { "统计" + Tag, "110" }, Row(dt, 0, "Brand_Name", "TotalCharges"));
            // Only the new brand appears; items with brand 0 produce no row.
            Assert.Equal(1, dt.Rows.Count);
            dt = stat.Get_Member_ConsumeRank_DataList(filter);
            // m1 spent 100 + 50 = 150, and m2 spent only the 30 of its counted order.
            Assert.Equal(new object[] { m1, "150" }, Row(dt, 0, "MemberID", "TotalConsumes"));
            Assert.Equal(new object[] { m2, "30" }, Row(dt, 1, "MemberID", "TotalConsumes"));

            // A filter starting with AND makes the query fail with a plain Exception, so callers
            // pass a bare condition.
            Assert.Throws<Exception>(() => stat.Get_Member_ConsumeRank_DataList("AND " + filter));
        }
    }
}
