/*
 * Runs orders through the Order object against the database. The steps go from filling the
 * member's cart, to OrderFromCart and Create, then Pay, Prepare, Ship, Finish, Cancel or Close.
 * The tests check status codes, stock of products and SKUs, member totals, the account book and
 * the operation and pay logs. The status codes seen are 103 for online and unpaid, 107 for paid,
 * 113 for shipped, 116 for finished and 902 for closed. A step not allowed in the current state
 * returns false with a message in err. Column flattens one log column into strings for comparison.
 */
using System;
using System.Data;
using PRINENOR.Modules.Shop.Core.Business.Commodity;
using PRINENOR.Modules.Shop.Core.Business.Sale;
using PRINENOR.Modules.Shop.Core.Models.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using Xunit;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>017 orders: created from the member's cart, paid from the member's account or online, then prepared, shipped, finished, cancelled or closed.</summary>
    public class OrderTests : SaleTestBase
    {
        [Fact]
        public void AccountPaidOrderFromTheCartDebitsTheBalanceCutsStockAndClearsTheCart()
        {
            string memberID = AddMember(500m), err;
            ProductInfo plain = AddProduct(99.5m, 10, false), sku = AddProduct(20m, 10, true);
            ShoppingCart cart = ShoppingCart.TakeCart(memberID, "1", out err);
            Assert.True(cart.AddProduct(Line(cart, plain, 2), out err), err);
            Assert.True(cart.AddProduct(Line(cart, sku, 3), out err), err);
            // Pay type "1" pays from the member's account, so Create also debits it and the order
            // starts as paid.
            OrderInfo info = OrderFromCart(memberID, "1", "1");
            int orderID;
            Assert.True(new Order().Create(info, FxConfig, null, out orderID, out err), err);

            Order bus = new Order();
            OrderInfo o = bus.GetEntity(info.Order_No, true);
            // The charge is 99.5 × 2 + 20 × 3 = 199 + 60 = 259, and the status is 107 because
            // account payment settles at creation.
            Assert.Equal(new object[] { orderID, "107", "1", 259m, 2 }, new object[] { o.Order_ID, o.Order_Status, o.Is_Payed, o.Order_Charges, o.Items.Count });
            // The second line is the SKU product's, charged 20 × 3 = 60.
            Assert.Equal(new object[] { sku.SKUList[0].SKU_ID, 3m, 60m }, new object[] { o.Items[1].SKU_ID, o.Items[1].Quantity, o.Items[1].Charges });
            // Stock drops by the ordered quantity, 10 − 2 = 8 and 10 − 3 = 7; the SKU row's own
            // stock falls with it.
            Assert.Equal(8, Stock(plain));
            Assert.Equal(7, Stock(sku));
            Assert.Equal(7, Count("SELECT Stock FROM va_Shop_SKUs WHERE SKU_ID='" + sku.SKUList[0].SKU_ID + "'"));
            // Order_Count rises by the quantity ordered, 2.
            Assert.Equal(2, new Product().GetEntity(plain.Product_ID).Order_Count);
            // Create empties the member's cart.
            Assert.Empty(cart.GetItems());

            // An order created and paid in one call leaves two operation log rows and one pay row.
            Assert.Equal(2, bus.GetOrderOprLogDataList(orderID, "RID ASC").Rows.Count);
            DataTable pay = bus.GetOrderPayLogDataList(orderID, "RID ASC");
            Assert.Equal(new object[] { 1, 259m, "1" }, new object[] { pay.Rows.Count, Convert.ToDecimal(pay.Rows[0]["Pay_Amount"]), pay.Rows[0]["PayType_Code"] });
            Assert.Equal(2, bus.GetOrderItemDataList("Order_ID=" + orderID, "RID").Rows.Count);

            // The balance is 500 − 259 = 241, and the order totals count this one order.
            Assert.Equal(241m, Member(memberID, "Account_Balance"));
            Assert.Equal(259m, Member(memberID, "Total_Order_Amount"));
            Assert.Equal(1m, Member(memberID, "Total_Order_Count"));
            DataTable book = PRINENOR.Utils.SQLHelper.ExecuteDataset(Cs, CommandType.Text, "SELECT * FROM va_Member_AccountBooks WHERE MemberID='" + memberID + "'").Tables[0];
            // One account book row records −259 with a balance of 241 afterwards, and its summary
            // names the order number.
            Assert.Equal(new object[] { 1, -259m, 241m, "商城消费，订单号：" + info.Order_No }, new object[] { book.Rows.Count, Convert.ToDecimal(book.Rows[0]["Operate_Amount"]), Convert.ToDecimal(book.Rows[0]["Balance"]), book.Rows[0]["Summary"] });

            Assert.Single(bus.GetList("MemberID='" + memberID + "'", "Order_ID"));
            Assert.Equal(1, bus.GetDataListCnt("MemberID='" + memberID + "'"));
            Assert.Equal(info.Order_No, bus.GetDataList(1, 10, "MemberID='" + memberID + "'", "Order_ID DESC").Rows[0]["Order_No"]);
        }

        [Fact]
        public void CreateRefusesAnOrderOverTheBalanceAChangedPriceAMissingProductOrNoItems()
        {
            string memberID = AddMember(100m), err;
            ProductInfo p = AddProduct(60m, 10, false);
            ShoppingCart cart = ShoppingCart.TakeCart(memberID, "1", out err);
            Assert.True(cart.AddProduct(Line(cart, p, 2), out err), err);
            Order bus = new Order();
            int orderID;

            OrderInfo info = OrderFromCart(memberID, "1", "1");
            // The order costs 2 × 60 = 120, above the balance of 100, so it is refused and nothing
            // changes: no order, the same balance, the same stock and the cart intact.
            Assert.False(bus.Create(info, FxConfig, null, out orderID, out err));
            Assert.Equal("会员账户余额不足！", err);
            Assert.Equal(0, bus.GetDataListCnt("MemberID='" + memberID + "'"));
            Assert.Equal(100m, Member(memberID, "Account_Balance"));
            Assert.Equal(10, Stock(p));
            Assert.Single(cart.GetItems());

            // Online payment skips the balance check, so the next refusal comes from the line
            // price of 50 differing from the product's 60.
            info.PayType_Code = "2";
            info.Items[0].Price = 50m;
            Assert.False(bus.Create(info, FxConfig, null, out orderID, out err));
            Assert.Contains("的价格已发生变更", err);

            // Product_ID 0 matches no product.
            info.Items[0].Product_ID = 0;
            Assert.False(bus.Create(info, FxConfig, null, out orderID, out err));
            Assert.Contains("不存在或已经删除", err);

            info.Items.Clear();
            Assert.False(bus.Create(info, FxConfig, null, out orderID, out err));
            Assert.Equal("订购商品数量不能为空！", err);

            // a step failing inside the transaction leaves no order, no debit and the cart as it was
            string rich = AddMember(1000m);
            ShoppingCart richCart = ShoppingCart.TakeCart(rich, "1", out err);
            Assert.True(richCart.AddProduct(Line(richCart, p, 1), out err), err);
            info = OrderFromCart(rich, "1", "1");
            // An unknown product code makes the stock step throw inside the transaction. The
            // exception leaves Create instead of a message in err, and the rollback keeps the
            // order, the debit and the cart from changing.
            info.Items[0].Product_Code = "无此编码" + Tag;
            Exception ex = Assert.Throws<Exception>(() => { int id; string e; bus.Create(info, FxConfig, null, out id, out e); });
            Assert.Contains("的库存数量失败！", ex.Message);
            Assert.Equal(0, bus.GetDataListCnt("MemberID='" + rich + "'"));
            Assert.Equal(1000m, Member(rich, "Account_Balance"));
            Assert.Single(richCart.GetItems());

            info = OrderFromCart(memberID, "1", "1");
            // An order for a member ID that does not exist is refused.
            info.MemberID = Next("M");
            Assert.False(bus.Create(info, FxConfig, null, out orderID, out err));
            Assert.Equal("会员不存在！", err);
        }

        [Fact]
        public void OnlineOrderIsPaidPreparedShippedAndFinished()
        {
            string memberID = AddMember(0m), err;
            ProductInfo p = AddProduct(30m, 10, false);
            int orderID = PlaceOrder(memberID, "2", p);
            Order bus = new Order();
            OrderInfo o = bus.GetEntity(orderID, true);
            // An online order starts at 103 and unpaid, costing 2 × 30 = 60, and the member's
            // order count stays 0 until it is paid.
            Assert.Equal(new object[] { "103", "0", 60m }, new object[] { o.Order_Status, o.Is_Payed, o.Order_Charges });
            Assert.Equal(0m, Member(memberID, "Total_Order_Count"));

            // Preparing an unpaid order is refused.
            Assert.False(bus.Prepare(orderID, "9", "op", "客服", out err));
            Assert.Equal("该订单当前状态不支持该操作！", err);
            Assert.True(bus.Pay(orderID, "1", memberID, "会员", "2", "在线支付", "IF1", out err), err);
            o = bus.GetEntity(orderID, false);
            Assert.Equal(new object[] { "107", "1", "IF1" }, new object[] { o.Order_Status, o.Is_Payed, o.Payment_Interface_ID });
            Assert.Equal(60m, Member(memberID, "Total_Order_Amount"));
            Assert.Equal(1, bus.GetOrderPayLogDataList(orderID, "RID").Rows.Count);
            // Paying the same order a second time is refused.
            Assert.False(bus.Pay(orderID, "1", memberID, "会员", "2", "在线支付", "IF1", out err));
            Assert.Equal("该订单当前状态不支持该操作！", err);

            // The tracking number can be changed only after shipping, and Finish is only allowed
            // after Ship.
            Assert.False(bus.UpdateExpressTrackingNo(orderID, "9", "op", "客服", "SF", "顺丰", "T0", FxConfig, out err));
            Assert.True(bus.Prepare(orderID, "9", "op", "客服", out err), err);
            Assert.False(bus.Finish(orderID, "9", "op", "客服", out err));
            Assert.True(bus.Ship(orderID, "9", "op", "客服", "SF", "顺丰", "T1" + Tag, FxConfig, out err), err);
            o = bus.GetEntity(orderID, false);
            Assert.Equal(new object[] { "113", "1", "SF", "T1" + Tag }, new object[] { o.Order_Status, o.Is_Shipped, o.Express_Company_Code, o.Express_TrackingNo });
            Assert.True(bus.UpdateExpressTrackingNo(orderID, "9", "op", "客服", "YT", "圆通", "T2" + Tag, FxConfig, out err), err);
            Assert.Equal("T2" + Tag, bus.GetEntity(orderID, false).Express_TrackingNo);
            // A shipped order can no longer be cancelled, and a finished one cannot be closed.
            Assert.False(bus.Cancel(orderID, "9", "op", "客服", "不要了", FxConfig, null, out err));
            Assert.True(bus.Finish(orderID, "9", "op", "客服", out err), err);
            Assert.Equal("116", bus.GetEntity(orderID, false).Order_Status);
            Assert.False(bus.Close(orderID, "9", "op", "客服", "关闭", FxConfig, null, out err));
            Assert.Equal("不能关闭已完成的订单！", err);

            DataTable log = bus.GetOrderOprLogDataList(orderID, "RID ASC");
            // The create and pay entries are logged under the member, and the later steps under
            // operator "op".
            Assert.Equal(new[] { "创建了该订单。", "支付了该订单。", "订单配货。", "订单发货。", "更新快递单号。", "确认收货，订单完成。" }, Column(log, "Opr_Desc"));
            Assert.Equal(new[] { memberID, memberID, "op", "op", "op", "op" }, Column(log, "Operator_Code"));
        }

        [Fact]
        public void CancellingAnUnpaidOrderClosesItAndReturnsTheStock()
        {
            string memberID = AddMember(0m), err;
            ProductInfo p = AddProduct(30m, 10, true);
            int orderID = PlaceOrder(memberID, "2", p);
            // Placing the order took 2 units from 10.
            Assert.Equal(8, Stock(p));
            Order bus = new Order();
            // Cancelling an unpaid order closes it with status 902, returns the stock to both the
            // product and the SKU, and takes Order_Count back to 0.
            Assert.True(bus.Cancel(orderID, "1", memberID, "会员", "不要了", FxConfig, null, out err), err);
            Assert.Equal("902", bus.GetEntity(orderID, false).Order_Status);
            Assert.Equal(10, Stock(p));
            Assert.Equal(10, Count("SELECT Stock FROM va_Shop_SKUs WHERE SKU_ID='" + p.SKUList[0].SKU_ID + "'"));
            Assert.Equal(0, new Product().GetEntity(p.Product_ID).Order_Count);
            Assert.Contains("关闭了该订单，原因为：不要了", Column(bus.GetOrderOprLogDataList(orderID, "RID"), "Opr_Desc"));

            // A closed order refuses both Close and Cancel, and ID 0 is reported as not existing.
            Assert.False(bus.Close(orderID, "1", memberID, "会员", "x", FxConfig, null, out err));
            Assert.Equal("该订单已处于关闭状态，不能再次关闭！", err);
            Assert.False(bus.Cancel(orderID, "1", memberID, "会员", "x", FxConfig, null, out err));
            Assert.Equal("不能取消已关闭的订单！", err);
            Assert.False(bus.Cancel(0, "1", memberID, "会员", "x", FxConfig, null, out err));
            Assert.Equal("该订单不存在或已经删除！", err);

            // a paid order is taken in hand and is no longer the member's to cancel
            int paid = PlaceOrder(AddMember(100m), "1", AddProduct(10m, 5, false));
            // The order paid from an account is already at 107, so the cancel is refused with the
            // message that it has been accepted.
            Assert.False(bus.Cancel(paid, "1", memberID, "会员", "x", FxConfig, null, out err));
            Assert.Equal("该订单已受理，不能取消！", err);
        }

        /// <summary>
        /// Each cell is turned into a string with ToString, so a database null becomes "".
        /// </summary>
        private static string[] Column(DataTable dt, string name)
        {
            string[] values = new string[dt.Rows.Count];
            for (int i = 0; i < values.Length; i++)
                values[i] = dt.Rows[i][name].ToString();
            return values;
        }
    }
}
