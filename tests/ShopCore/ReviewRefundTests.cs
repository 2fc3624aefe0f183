/*
 * Tests product reviews and order refunds end to end through the ProductReview and OrderRefund
 * business objects. Each test opens a member with a balance, adds a product and places an order
 * through SaleTestBase. Each cart line holds 2 items at 10, so the order charges 20; a prepaid
 * order takes 100 down to 80 and stock 20 down to 18. The tests then check the stored order,
 * refund, stock, member and account-book rows. Request builds a refund request, Create stores it
 * and looks up its RID, and Book reads a member's account book.
 */
using System;
using System.Data;
using PRINENOR.Modules.Shop.Core.Business.Commodity;
using PRINENOR.Modules.Shop.Core.Business.Sale;
using PRINENOR.Modules.Shop.Core.Models.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Utils;
using Xunit;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>017 product reviews of ordered items, and refunds from request to money back.</summary>
    public class ReviewRefundTests : SaleTestBase
    {
        [Fact]
        public void ReviewOfAnOrderedItemSetsTheFlagsAndCountsGoodNeutralAndBad()
        {
            string memberID = AddMember(1000m), err;
            ProductInfo p = AddProduct(10m, 20, false);
            int orderID = PlaceOrder(memberID, "1", p);
            OrderInfo o = new Order().GetEntity(orderID, true);
            ProductReview bus = new ProductReview();
            // A 5-star review of the first order.
            ProductReviewInfo r = new ProductReviewInfo { Order_ID = orderID, Product_ID = p.Product_ID, MemberID = memberID, Member_Name = "会员", Product_Stars = 5, Reviewed_Content = "好", Reviewed_Date = DateTime.Now, Status = "0", Check_Date = DateHelper.NULL_DATE };
            // Add takes the order item's RID. Afterwards the order and its item both read
            // Is_Reviewed 1.
            Assert.True(bus.Add(r, o.Items[0].RID, out err), err);
            // Reviewing the same order item again is refused with this message.
            Assert.False(bus.Add(r, o.Items[0].RID, out err));
            Assert.Equal("您已经发表过评论！", err);
            o = new Order().GetEntity(orderID, true);
            Assert.Equal(new[] { "1", "1" }, new[] { o.Is_Reviewed, o.Items[0].Is_Reviewed });

            // Reusing r with a new order lets the same member review the product again, first with
            // 3 stars and then with 1.
            foreach (int stars in new[] { 3, 1 })
            {
                int other = PlaceOrder(memberID, "1", p);
                r.Order_ID = other;
                r.Product_Stars = stars;
                Assert.True(bus.Add(r, new Order().GetEntity(other, true).Items[0].RID, out err), err);
            }
            ProductInfo counted = new Product().GetEntity(p.Product_ID);
            // The ratings 5, 3 and 1 give three comments in all, one in each of the three rating
            // counters.
            Assert.Equal(new[] { 3, 1, 1, 1 }, new[] { counted.Comment_Count, counted.Haoping_Count, counted.Zhongping_Count, counted.Chaping_Count });

            // Sorting by RID puts the 5-star review first.
            DataTable dt = bus.GetDataList("Product_ID=" + p.Product_ID, "RID");
            Assert.Equal(3, dt.Rows.Count);
            int rid = Convert.ToInt32(dt.Rows[0]["RID"]);
            Assert.True(bus.UpdateStatus(rid.ToString(), "1"));
            Assert.Equal("1", bus.GetEntity(rid).Status);
            // After the delete, two reviews remain for the product.
            Assert.True(bus.Delete(rid, out err), err);
            Assert.Equal(2, bus.GetDataListCnt("Product_ID=" + p.Product_ID));
        }

        /// <summary>
        /// Builds a request for the whole order at status 100, copying each order item. Refund_No
        /// starts as R plus the order number, and Create may change it: a later request on the same
        /// order gets a suffix.
        /// </summary>
        private static OrderRefundInfo Request(OrderInfo o, decimal amount, string type)
        {
            OrderRefundInfo r = new OrderRefundInfo { Refund_No = "R" + o.Order_No, Order_ID = o.Order_ID, Order_No = o.Order_No, Refund_Type = type, Refund_Quantity = "1", Refund_Reason = "不合适", Refund_Status = "100", Refund_Post_Date = DateTime.Now, Expect_Refund_Amount = amount, Shipped_Date = DateHelper.NULL_DATE, Refund_Finish_Date = DateHelper.NULL_DATE };
            foreach (OrderItemInfo i in o.Items)
                r.Items.Add(new OrderRefundItemInfo { SKU_ID = i.SKU_ID, Product_ID = i.Product_ID, Product_Code = i.Product_Code, Product_Name = i.Product_Name, Unit = i.Unit, Price = i.Price, Quantity = i.Quantity });
            return r;
        }

        private static int Create(OrderRefund bus, OrderRefundInfo r)
        {
            string err;
            Assert.True(bus.Create(r, "1", r.Order_No, "会员", out err), err);
            // The RID is looked up by Refund_No after Create, because Create writes the number it
            // used back into r.
            return bus.GetEntity(r.Refund_No, false, false, false).RID;
        }

        private static DataTable Book(string memberID)
        {
            // Sorted by RID, so index 0 is the member's earliest entry.
            return SQLHelper.ExecuteDataset(Cs, CommandType.Text, "SELECT * FROM va_Member_AccountBooks WHERE MemberID='" + memberID + "' ORDER BY RID").Tables[0];
        }

        [Fact]
        public void MoneyOnlyRefundIsRefusedRepostedApprovedAndPaidBackToTheBalance()
        {
            string memberID = AddMember(100m), err;
            ProductInfo p = AddProduct(10m, 20, false);
            OrderInfo o = new Order().GetEntity(PlaceOrder(memberID, "1", p), true);
            // The order's 20 came off the balance of 100, and 2 items came off the stock of 20.
            Assert.Equal(80m, Member(memberID, "Account_Balance"));
            Assert.Equal(18, Stock(p));
            OrderRefund bus = new OrderRefund();
            // A money-only request (type 1) for 15.
            int id = Create(bus, Request(o, 15m, "1"));
            // Creating the request marks the order with the refund-posted flag, approval flag 1
            // and the request's number.
            Assert.Equal(new object[] { "1", "1", "R" + o.Order_No }, new object[] { new Order().GetEntity(o.Order_ID, false).Is_Refund_Post, new Order().GetEntity(o.Order_ID, false).Is_Refund_Approved, new Order().GetEntity(o.Order_ID, false).Refund_No });

            // Refuse moves the request to 102 and stores the reason after a fixed prefix.
            Assert.True(bus.Refuse(id, "9", "op", "客服", "缺凭证", out err), err);
            OrderRefundInfo r = bus.GetEntity(id, true);
            Assert.Equal(new object[] { "102", "原因：缺凭证", 1 }, new object[] { r.Refund_Status, r.Process_Desc, r.Items.Count });
            // A refused request cannot be refused again.
            Assert.False(bus.Refuse(id, "9", "op", "客服", "再拒", out err));
            r.Expect_Refund_Amount = 999m;
            // Repost checks the amount against the order's paid 20, so 999 is refused.
            Assert.False(bus.Repost(r, "1", "会员", o.Order_No, out err));
            Assert.Equal("申退金额不能多于订单实付款！", err);
            r.Expect_Refund_Amount = 20m;
            r.Refund_Reason = "补了凭证";
            // Reposting puts the request back to 100 with the new amount of 20.
            Assert.True(bus.Repost(r, "1", "会员", o.Order_No, out err), err);
            Assert.Equal(new object[] { "100", 20m }, new object[] { bus.GetEntity(id, false).Refund_Status, bus.GetEntity(id, false).Expect_Refund_Amount });
            // A request at 100 cannot be reposted.
            Assert.False(bus.Repost(r, "1", "会员", o.Order_No, out err));

            // Approve's second argument is the refund type, and an unknown type such as 3 is
            // refused.
            Assert.False(bus.Approve(id, "3", "9", "op", "客服", "S01", "总店", FxConfig, out err));
            Assert.Equal("无效的退单类型：3", err);
            // Paying out fails before the request is approved.
            Assert.False(bus.RefundPost(id, "1", "", "op", "客服", "S01", "总店", FxConfig, out err));
            // Approving a money-only request sets 1012, moves the order to 201 and puts both items
            // back in stock (18 back to 20).
            Assert.True(bus.Approve(id, "1", "9", "op", "客服", "S01", "总店", FxConfig, out err), err);
            Assert.Equal("1012", bus.GetEntity(id, false).Refund_Status);
            Assert.Equal(new object[] { "201", "2" }, new object[] { new Order().GetEntity(o.Order_ID, false).Order_Status, new Order().GetEntity(o.Order_ID, false).Is_Refund_Approved });
            Assert.Equal(20, Stock(p));
            Assert.Equal(0m, Member(memberID, "Total_Order_Count"));
            // Once approved, the request can no longer be cancelled.
            Assert.False(bus.Cancel(id, "1", memberID, "会员", out err));
            Assert.Equal("只能撤销待审核或审核拒绝的退单申请！", err);

            // An unknown refund path is refused.
            Assert.False(bus.RefundPost(id, "5", "", "op", "客服", "S01", "总店", FxConfig, out err));
            Assert.Equal("未知的退款途径：5", err);
            // Path 1 pays the refund back to the balance.
            Assert.True(bus.RefundPost(id, "1", "退回余额", "op", "客服", "S01", "总店", FxConfig, out err), err);
            // The fourth flag loads the operation log, which holds five rows at this point.
            r = bus.GetEntity(id, true, false, true);
            Assert.Equal(new object[] { "106", "1", 20m, "退回余额" }, new object[] { r.Refund_Status, r.Refund_Path, r.Actual_Refund_Amount, r.Refund_Remark });
            Assert.Equal(5, r.OprLogs.Count);
            OrderInfo after = new Order().GetEntity(o.Order_ID, false);
            // The order reads 203 and is marked refunded for 20, and the balance is back from 80
            // to 100.
            Assert.Equal(new object[] { "203", "1", 20m }, new object[] { after.Order_Status, after.Is_Refunded, after.Refund_Amount });
            Assert.Equal(100m, Member(memberID, "Account_Balance"));
            // The entry at index 1 is the refund credit of 20, giving a balance of 100, with the
            // operator and shop passed to RefundPost and a summary naming the order.
            DataRow credit = Book(memberID).Rows[1];
            Assert.Equal(new object[] { 20m, 100m, "op", "客服", "S01", "总店", "商城退单，退订单号：" + o.Order_No },
                new object[] { Convert.ToDecimal(credit["Operate_Amount"]), Convert.ToDecimal(credit["Balance"]), credit["Operator_Code"], credit["Operator_Name"], credit["Shop_Code"], credit["Shop_Name"], credit["Summary"] });
        }

        [Fact]
        public void GoodsAndMoneyRefundWaitsForTheGoodsThenPaysOffline()
        {
            string memberID = AddMember(100m), err;
            // With a SKU, so the SKU's own stock can be checked as well.
            ProductInfo p = AddProduct(10m, 20, true);
            OrderInfo o = new Order().GetEntity(PlaceOrder(memberID, "1", p), true);
            OrderRefund bus = new OrderRefund();
            int id = Create(bus, Request(o, 20m, "2"));
            // Approving a goods-and-money request (type 2) sets 1011 and, unlike type 1, leaves
            // the stock at 18 until the goods come back.
            Assert.True(bus.Approve(id, "2", "9", "op", "客服", "S01", "总店", FxConfig, out err), err);
            Assert.Equal("1011", bus.GetEntity(id, false).Refund_Status);
            Assert.Equal(18, Stock(p));
            // The goods cannot be taken in before the member ships them.
            Assert.False(bus.TakeProducts(id, "op", "客服", "S01", "总店", FxConfig, out err));

            // The member's shipment sets 103 with the tracking number, and a second Ship is
            // refused.
            Assert.True(bus.Ship(id, memberID, "会员", "SF", "顺丰", "RT" + Tag, DateTime.Now, out err), err);
            OrderRefundInfo r = bus.GetEntity(id, false);
            Assert.Equal(new object[] { "103", "1", "RT" + Tag }, new object[] { r.Refund_Status, r.Is_Shipped, r.Express_TrackingNo });
            Assert.False(bus.Ship(id, memberID, "会员", "SF", "顺丰", "RT" + Tag, DateTime.Now, out err));

            // Taking the goods in sets 104 and restocks both the product and its SKU to 20.
            Assert.True(bus.TakeProducts(id, "op", "客服", "S01", "总店", FxConfig, out err), err);
            Assert.Equal("104", bus.GetEntity(id, false).Refund_Status);
            Assert.Equal(20, Stock(p));
            Assert.Equal(20, Count("SELECT Stock FROM va_Shop_SKUs WHERE SKU_ID='" + p.SKUList[0].SKU_ID + "'"));

            // Path 2 is refused here, while path 9 pays out outside the balance: 106 is set and
            // the balance stays at 80.
            Assert.False(bus.RefundPost(id, "2", "", "op", "客服", "S01", "总店", FxConfig, out err));
            Assert.True(bus.RefundPost(id, "9", "现金", "op", "客服", "S01", "总店", FxConfig, out err), err);
            Assert.Equal("106", bus.GetEntity(id, false).Refund_Status);
            Assert.Equal("203", new Order().GetEntity(o.Order_ID, false).Order_Status);
            Assert.Equal(80m, Member(memberID, "Account_Balance"));
        }

        [Fact]
        public void AnOrderTakesAtMostThreeRequestsOnlyWhenPaidAndUpToItsCharges()
        {
            string memberID = AddMember(100m), err;
            ProductInfo p = AddProduct(10m, 20, false);
            OrderInfo o = new Order().GetEntity(PlaceOrder(memberID, "1", p), true);
            OrderRefund bus = new OrderRefund();
            // 21 is more than the 20 the order charged.
            Assert.False(bus.Create(Request(o, 21m, "1"), "1", memberID, "会员", out err));
            Assert.Equal("申退金额不能多于订单实付款！", err);

            int first = Create(bus, Request(o, 20m, "1"));
            // Cancelling sets 109 and resets the order's refund flags to 0 and 4.
            Assert.True(bus.Cancel(first, "1", memberID, "会员", out err), err);
            Assert.Equal("109", bus.GetEntity(first, false).Refund_Status);
            Assert.Equal(new object[] { "0", "4" }, new object[] { new Order().GetEntity(o.Order_ID, false).Is_Refund_Post, new Order().GetEntity(o.Order_ID, false).Is_Refund_Approved });
            OrderRefundInfo second = Request(o, 5m, "1");
            second.Images.Add(new OrderRefundImageInfo { Image_URL = "a.jpg", Is_Cover = "1", Upload_Date = DateTime.Now });
            Assert.True(bus.Create(second, "1", memberID, "会员", out err), err);
            // The second request on the order gets the suffix _1, and its image is stored with it.
            Assert.Equal("R" + o.Order_No + "_1", second.Refund_No);
            Assert.Single(bus.GetEntity(second.Refund_No, true, true, true).Images);
            Create(bus, Request(o, 5m, "1"));
            // The cancelled request still counts, so a fourth request is refused.
            Assert.False(bus.Create(Request(o, 5m, "1"), "1", memberID, "会员", out err));
            Assert.Equal("最多只能提交3次退单申请！", err);

            // The first request was created with the order number in Create's third argument, yet
            // its MemberID is the order's member.
            Assert.Equal(memberID, bus.GetDataList(1, 10, "Order_ID=" + o.Order_ID, "RID").Rows[0]["MemberID"]);
            // Each request holds one item, matching the order's single line.
            Assert.Equal(1, bus.GetRefundItemDataList("Refund_ID=" + first, "RID").Rows.Count);

            // an order still waiting for its payment takes no request
            OrderInfo unpaid = new Order().GetEntity(PlaceOrder(memberID, "2", p), true);
            Assert.False(bus.Create(Request(unpaid, 1m, "1"), "1", memberID, "会员", out err));
            // Only part of the refusal message is checked.
            Assert.Contains("时才允许进行该操作", err);
        }

        [Fact]
        public void RefundToTheInterfaceOnlyMarksTheStatuses()
        {
            string memberID = AddMember(100m), err;
            OrderInfo o = new Order().GetEntity(PlaceOrder(memberID, "1", AddProduct(10m, 20, false)), true);
            OrderRefund bus = new OrderRefund();
            int id = Create(bus, Request(o, 20m, "1"));
            // Fails before approval.
            Assert.False(bus.RefundPostToInterface(id, "op", "客服", "S01", "总店", true, out err));
            Assert.True(bus.Approve(id, "1", "9", "op", "客服", "S01", "总店", FxConfig, out err), err);
            // After approval it sets 105 with path 2 and moves the order to 203, but credits
            // nothing, so the balance stays 80.
            Assert.True(bus.RefundPostToInterface(id, "op", "客服", "S01", "总店", true, out err), err);
            Assert.Equal(new object[] { "105", "2" }, new object[] { bus.GetEntity(id, false).Refund_Status, bus.GetEntity(id, false).Refund_Path });
            Assert.Equal("203", new Order().GetEntity(o.Order_ID, false).Order_Status);
            Assert.Equal(80m, Member(memberID, "Account_Balance"));
            // A second call with the last flag false still returns true.
            Assert.True(bus.RefundPostToInterface(id, "op", "客服", "S01", "总店", false, out err));
        }

        [Fact]
        public void RefundToTheBalanceOfAMemberWhoseCreditFailsIsRefusedAndMarksNothing()
        {
            string memberID = AddMember(100m), err = null;
            OrderInfo o = new Order().GetEntity(PlaceOrder(memberID, "1", AddProduct(10m, 20, false)), true);
            OrderRefund bus = new OrderRefund();
            int id = Create(bus, Request(o, 20m, "1"));
            Assert.True(bus.Approve(id, "1", "9", "op", "客服", "S01", "总店", FxConfig, out err), err);
            // The member row is deleted so that crediting the balance fails.
            SQLHelper.ExecuteNonQuery(Cs, CommandType.Text, "DELETE FROM va_Members WHERE MemberID=@ID", SQLHelper.MakeInParam("@ID", SqlDbType.VarChar, memberID));
            // RefundPost throws instead of returning false.
            Assert.Contains("增加会员账户余额失败！", Assert.Throws<Exception>(() => bus.RefundPost(id, "1", "", "op", "客服", "S01", "总店", FxConfig, out err)).Message);
            OrderInfo after = new Order().GetEntity(o.Order_ID, false);
            // Nothing was marked: the request stays at 1012, the order at 201, and the order's
            // refunded flag is still empty.
            Assert.Equal(new object[] { "1012", "201", "" }, new object[] { bus.GetEntity(id, false).Refund_Status, after.Order_Status, after.Is_Refunded });
        }
    }
}
