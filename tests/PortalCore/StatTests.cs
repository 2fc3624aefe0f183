/*
 * Checks portal statistics read from shop orders. Three orders are stored for two members, with
 * items of one branded and one unbranded product. The test then reads per-day and per-month order
 * counts and charges, and sales rankings by product, brand and member. The order with status "101"
 * and 500 in charges appears in no total, so order status decides which orders count.
 */
using System;
using System.Data;
using Enterprise.Tests.ShopCore;
using PRINENOR.Modules.Portal.Core.Business.Query;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using Xunit;
using ShopBrand = PRINENOR.Modules.Shop.Core.Business.Commodity.Brand;

namespace Enterprise.Tests.PortalCore
{
    /// <summary>013 shop statistics, read from the shop's orders, order items and brands (only paid-and-later statuses count).</summary>
    public class StatTests : ShopTestBase
    {
        [Fact]
        public void OrderCountsChargesAndRankingsOfPaidOrders()
        {
            int brandID;
            string err;
            Assert.True(new ShopBrand().Add(new BrandInfo { Brand_Name = "门户统计" + Tag }, out brandID, out err), err);
            string m1 = "M1" + Tag, m2 = "M2" + Tag;
            int o1 = StoreOrder(m1, "107", 100m, new DateTime(2002, 6, 1, 10, 0, 0));
            StoreItem(o1, 800001, brandID, 1, 60m);
            StoreItem(o1, 800002, 0, 2, 40m);
            StoreItem(StoreOrder(m2, "113", 30m, new DateTime(2002, 7, 9, 9, 0, 0)), 800002, 0, 1, 30m);
            StoreItem(StoreOrder(m2, "101", 500m, new DateTime(2002, 7, 9, 9, 0, 0)), 800002, 0, 5, 500m);

            Stat stat = new Stat();
            string filter = "m.Member_Name='" + Tag + "'";
            // Days come back as "06.01" and months as "2002.07". Both July 9 orders share a day
            // but the count is 1: the "113" order counts and the "101" one does not.
            DataTable dt = stat.Get_OrderCount_ByDay_DataList(filter);
            Assert.Equal(new object[] { "06.01", "1" }, Row(dt, 0, "Create_Date", "TotalCount"));
            Assert.Equal(new object[] { "07.09", "1" }, Row(dt, 1, "Create_Date", "TotalCount"));
            Assert.Equal(new object[] { "2002.07", "1" }, Row(stat.Get_OrderCount_ByMonth_DataList(filter), 1, "Create_Date", "TotalCount"));
            Assert.Equal(100m, Convert.ToDecimal(stat.Get_OrderCharges_ByDay_DataList(filter).Select("Create_Date='06.01'")[0]["TotalCharges"]));
            Assert.Equal(30m, Convert.ToDecimal(stat.Get_OrderCharges_ByMonth_DataList(filter).Select("Create_Date='2002.07'")[0]["TotalCharges"]));

            // Product 800002 totals 40 + 30 = 70 over 2 + 1 = 3 units; the 5 units of the "101"
            // order are left out.
            dt = stat.Get_Product_SaleRank_DataList(filter, "TotalQuantity DESC");
            Assert.Equal(new object[] { "800002", "70", "3" }, Row(dt, 0, "Product_ID", "TotalCharges", "TotalQuantity"));
            dt = stat.Get_Brand_SaleRank_DataList(filter);
            // Only the 60 item of order o1 carries the brand, so that brand totals 60.
            Assert.Equal(new object[] { "门户统计" + Tag, "60" }, Row(dt, 0, "Brand_Name", "TotalCharges"));
            dt = stat.Get_Member_ConsumeRank_DataList(filter);
            // Member totals follow order charges: m1 has 100, and m2 has 30 because its 500 order
            // is excluded.
            Assert.Equal(new object[] { m1, "100" }, Row(dt, 0, "MemberID", "TotalConsumes"));
            Assert.Equal(new object[] { m2, "30" }, Row(dt, 1, "MemberID", "TotalConsumes"));
        }
    }
}
