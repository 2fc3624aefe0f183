/*
 * Tests the flash-sale Activity object on its own and together with orders. AddSale creates a sale
 * that is open right now, and Evaluate asks whether a member may buy a given quantity. Participate
 * records a purchase inside a transaction, the way an order would. The tests cover add, update,
 * status, listing and the product's current-sale lookup, then each refusal reason, then how
 * Order.Create and Order.Pay raise Ordered_Quantity and add participant rows depending on how the
 * order is paid. Members, products, cart orders, Cs and FxConfig come from SaleTestBase.
 */
using System;
using System.Data;
using PRINENOR.Modules.Shop.Core.Business.Operation.Flashsale;
using PRINENOR.Modules.Shop.Core.Business.Sale;
using PRINENOR.Modules.Shop.Core.Models.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Operation.Flashsale;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Utils;
using Xunit;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>017 flash sales: a product sold at a price in a time window, up to a total and a per-member limit.</summary>
    public class FlashsaleTests : SaleTestBase
    {
        /// <summary>
        /// xUnit builds a new test class instance for each test, so every test gets its own
        /// Activity.
        /// </summary>
        private readonly Activity bus;

        // made after the base sets the shop's connection string, which each data object copies when made
        public FlashsaleTests()
        {
            bus = new Activity();
        }

        private int AddSale(ProductInfo p, int total, int limit, Action<ActivityInfo> change = null)
        {
            // By default the sale is priced one below the product, has status "1", runs from an
            // hour ago to an hour ahead, and has an unset last-ordered date. change lets a test
            // adjust any field before Add, for example Ordered_Quantity = 8.
            ActivityInfo a = new ActivityInfo { Activity_Name = "抢购" + Next("F"), Product_ID = p.Product_ID, Price = p.Price - 1m, Total_Quantity = total, Limit_Quantity = limit, Activity_Status = "1", Activity_Begin_Date = DateTime.Now.AddHours(-1), Activity_End_Date = DateTime.Now.AddHours(1), Last_Ordered_Date = DateHelper.NULL_DATE, Create_Date = DateTime.Now };
            if (change != null)
                change(a);
            string err;
            Assert.True(bus.Add(a, out err), err);
            // Add gives no ID, so it is read back by the name, which Next keeps distinct.
            return Convert.ToInt32(bus.GetDataList("Activity_Name='" + a.Activity_Name + "'", null).Rows[0]["Activity_ID"]);
        }

        private string Evaluate(int id, string memberID, int quantity)
        {
            bool ok;
            string reason;
            bus.ParticipationEvaluate(id, memberID, quantity, out ok, out reason);
            // This holds the contract that ok is true exactly when reason is null, so callers can
            // rely on the reason alone, with null meaning the purchase is allowed.
            Assert.Equal(ok, reason == null);
            return reason;
        }

        private void Participate(int id, string memberID, int quantity)
        {
            // Participate works inside a transaction supplied by the caller, so one is opened,
            // begun and completed around it.
            using (TransactionWrapper tw = new TransactionWrapper(Cs, IsolationLevel.ReadCommitted))
            {
                tw.BeginTrans();
                Assert.True(bus.Participate(new ActivityParticipantInfo { Activity_ID = id, MemberID = memberID, Order_No = Next("O"), Ordered_Quantity = quantity, Ordered_Date = DateTime.Now }, tw.Transaction));
                tw.Complete();
            }
        }

        /// <summary>The flash-sale order the product page places: one line at the sale's price.</summary>
        private OrderInfo SaleOrder(string memberID, string payTypeCode, ProductInfo p, int id, int quantity)
        {
            OrderInfo o = OrderFromCart(memberID, payTypeCode, "1");
            // Order type "2" together with Activity_ID on both the order and the line marks this
            // as a flash-sale order.
            o.Order_Type = "2";
            o.Activity_ID = id;
            // The line price equals the sale price set in AddSale, one below the product price;
            // for a product at 30 and quantity 2 the charge is 29 × 2 = 58.
            o.Items.Add(new OrderItemInfo { Product_ID = p.Product_ID, Product_Code = p.Product_Code, Product_Name = p.Product_Name, Unit = p.Unit, Price = p.Price - 1m, Quantity = quantity, Costs = (p.Price - 1m) * quantity, Charges = (p.Price - 1m) * quantity, Activity_ID = id, Activity_Type = "2", Is_Reviewed = "0" });
            // Both order totals are taken from the single line's Charges.
            o.Order_Charges = o.Product_Costs = o.Items[0].Charges;
            return o;
        }

        [Fact]
        public void AddUpdateStatusListsAndTheProductsCurrentFlashSale()
        {
            string err;
            ProductInfo p = AddProduct(50m, 20, false);
            int id = AddSale(p, 10, 2);
            ActivityInfo a = bus.GetEntity(id);
            Assert.Equal(new object[] { p.Product_ID, 49m, 10, 2, 0, "1" }, new object[] { a.Product_ID, a.Price, a.Total_Quantity, a.Limit_Quantity, a.Ordered_Quantity, a.Activity_Status });
            // While the sale is active and inside its window, it is the product's current flash
            // sale.
            Assert.Equal(id, ProductSale.GetProductFlashsaleActivityInfo(p.Product_ID).Activity_ID);

            a.Price = 45m;
            a.Total_Quantity = 8;
            Assert.True(bus.Update(a, out err), err);
            Assert.Equal(new object[] { 45m, 8 }, new object[] { bus.GetEntity(id).Price, bus.GetEntity(id).Total_Quantity });

            string f = "Activity_Name LIKE '%" + Tag + "%'";
            // This sale starts tomorrow. Sorting by Activity_ID DESC with a page size of 1 returns
            // it first.
            int later = AddSale(p, 5, 1, s => s.Activity_Begin_Date = DateTime.Now.AddDays(1));
            DataTable page = bus.GetDataList(1, 1, f, "Activity_ID DESC");
            // The listing joins the product's name and price; Product_Price is the product's own
            // 50, not the sale price.
            Assert.Equal(new object[] { later, p.Product_Name, 50m }, new object[] { Convert.ToInt32(page.Rows[0]["Activity_ID"]), page.Rows[0]["Product_Name"], Convert.ToDecimal(page.Rows[0]["Product_Price"]) });
            Assert.True(bus.ExistsByName(a.Activity_Name));

            // a stopped sale is no longer the product's current one; a sale not yet begun never was
            Assert.True(bus.UpdateStatus(id.ToString(), "0"));
            Assert.Null(ProductSale.GetProductFlashsaleActivityInfo(p.Product_ID));
            Assert.True(bus.Delete(id, out err), err);
            Assert.False(bus.ExistsByID(id));
        }

        [Fact]
        public void ParticipationIsRefusedOverTheMembersLimitTheStockOrOutsideTheSale()
        {
            ProductInfo p = AddProduct(30m, 50, false);
            int id = AddSale(p, 10, 3);
            string member = Next("M");
            // With nothing bought yet, 3 is allowed against a limit of 3.
            Assert.Null(Evaluate(id, member, 3));
            Participate(id, member, 2);
            // After buying 2, one more brings the member to exactly 3 and is allowed, while 2 more
            // would make 4 and is refused.
            Assert.Null(Evaluate(id, member, 1));
            Assert.Equal("超出每人限购数量！", Evaluate(id, member, 2));
            // The limit counts per member, so a new member may still take 3.
            Assert.Null(Evaluate(id, Next("M"), 3));
            // Only the one Participate call made a row.
            Assert.Equal(1, bus.GetParticipantDataListCnt("Activity_ID=" + id));

            int low = AddSale(p, 10, 5, s => s.Ordered_Quantity = 8);
            // Total 10 minus 8 already ordered leaves 2, and the message quotes that figure when 3
            // are asked for.
            Assert.Equal("商品剩余数量不足（目前仅剩：2）！", Evaluate(low, member, 3));
            // A stopped sale, one not yet begun and one already ended each give their own message.
            Assert.Equal("抢购活动未开启！", Evaluate(AddSale(p, 10, 5, s => s.Activity_Status = "0"), member, 1));
            Assert.Equal("抢购活动尚未开始！", Evaluate(AddSale(p, 10, 5, s => s.Activity_Begin_Date = DateTime.Now.AddMinutes(5)), member, 1));
            Assert.Equal("抢购活动尚已结束！", Evaluate(AddSale(p, 10, 5, s => s.Activity_End_Date = DateTime.Now.AddMinutes(-5)), member, 1));
            // An unknown ID makes Evaluate throw instead of returning a reason.
            Assert.Contains("的抢购活动不存在", Assert.Throws<Exception>(() => Evaluate(-1, member, 1)).Message);
        }

        [Fact]
        public void AFlashSaleOrderIsCountedOnceWhenPaidAndTheSaleCanNoLongerBeDeleted()
        {
            string err, online = AddMember(0m), account = AddMember(500m);
            ProductInfo p = AddProduct(30m, 50, false);
            int id = AddSale(p, 10, 2), orderID;
            Order orders = new Order();

            // paid online: nothing is counted when the order is placed, the sale counts it once paid
            OrderInfo o = SaleOrder(online, "2", p, id, 2);
            Assert.True(orders.Create(o, FxConfig, null, out orderID, out err), err);
            // For online payment, Create neither counts the quantity nor adds a participant row.
            Assert.Equal(0, bus.GetEntity(id).Ordered_Quantity);
            Assert.Equal(0, bus.GetParticipantDataListCnt("Activity_ID=" + id));
            Assert.True(orders.Pay(orderID, "1", online, "会员", "2", "在线支付", "IF1", out err), err);
            // Paying the order adds its quantity of 2 to Ordered_Quantity.
            Assert.Equal(2, bus.GetEntity(id).Ordered_Quantity);
            DataTable parts = bus.GetParticipantDataList(1, 10, "Activity_ID=" + id, "RID ASC");
            Assert.Equal(new object[] { 1, online, o.Order_No, 2 }, new object[] { parts.Rows.Count, parts.Rows[0]["MemberID"], parts.Rows[0]["Order_No"], Convert.ToInt32(parts.Rows[0]["Ordered_Quantity"]) });

            // paid from the account: counted as the order is placed
            Assert.True(orders.Create(SaleOrder(account, "1", p, id, 1), FxConfig, null, out orderID, out err), err);
            // Paying from the account counts at Create, so 2 + 1 = 3 and a second participant row
            // appears.
            Assert.Equal(3, bus.GetEntity(id).Ordered_Quantity);
            Assert.Equal(2, bus.GetParticipantDataList("Activity_ID=" + id, "RID").Rows.Count);

            // the member who bought his limit can order no more
            Assert.False(orders.Create(SaleOrder(online, "2", p, id, 1), FxConfig, null, out orderID, out err));
            Assert.Equal("超出每人限购数量！", err);

            // Once participants exist the sale cannot be deleted, and it stays in place.
            Assert.False(bus.Delete(id, out err));
            Assert.Equal("该抢购活动已发生业务数据，不允许再删除！", err);
            Assert.True(bus.ExistsByID(id));
        }
    }
}
