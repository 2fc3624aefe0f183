/*
 * Tests the settle page. Loading it prepares a settlement from the member's cart, and its act
 * calls then quote shipping, read addresses and save the order. A save works only after a fresh
 * load of settle.aspx, which is why each test gets the page before posting. A good save stores the
 * order and its items, lowers the stock and empties the cart. A refused save stores no order and
 * leaves the cart as it was.
 */
using System;
using System.Collections.Generic;
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using Xunit;

namespace Enterprise.Tests.GiftShop
{
    /// <summary>Settling the gift cart: address book, shipping costs, the form's checks, the stored order, the success page.</summary>
    public class SettleTests
    {
        private const string Settle = GiftShopSite.Pages + "settle.aspx";

        /// <summary>
        /// Fields of the settle form, each with a valid default so a test can blank just one.
        /// Province, city and zone are sent as code|name pairs. The phone is always empty, so the
        /// mobile is the only contact number given.
        /// </summary>
        private static Dictionary<string, string> Form(string name = "张三", string mobile = "13700000000", string province = "11|北京", string city = "1101|北京市", string address = "朝阳区建国路88号华贸中心写字楼一座十层")
        {
            return new Dictionary<string, string> { { "txtName", name }, { "txtMobileNo", mobile }, { "txtPhone", "" }, { "province1", province }, { "city1", city }, { "zone1", "110105|朝阳区" }, { "txtAddress", address } };
        }

        [Fact]
        public void SettleStoresTheOrderEmptiesTheCartAndKeepsTheAddress()
        {
            string category = GiftShopSite.NewCategory("结算");
            int towel = GiftShopSite.NewGift(category, "毛巾" + category, 120, 5), cup = GiftShopSite.NewGift(category, "水杯" + category, 80, 3);
            // A random shipping way ID keeps the insert from clashing with rows that are already
            // stored.
            int wayID = new Random().Next(100000, 999999999);
            Upms.Execute("INSERT INTO va_Shop_ShippingWays(Way_ID,Way_Name,Status) VALUES(@p0,'快递','1')", wayID);
            string memberID;
            using (WebClientSession s = GiftShopSite.Member(out memberID))
            {
                GiftShopSite.AddToCart(s, towel, 2);
                GiftShopSite.AddToCart(s, cup, 1);
                string page = s.Get(Settle);
                // The item row shows 120 points × 2 = 240.
                Assert.Contains("<tr><td>毛巾" + category + "</td><td>120 积分</td><td>× 2</td><td>240</td></tr>", page);
                // With no address stored yet, the form is filled from the member record: the name
                // 会员 + ID and the mobile that NewMember stores.
                Assert.Equal("会员" + memberID, WebClientSession.FormFields(page)["txtName"]);
                Assert.Equal("13900000000", WebClientSession.FormFields(page)["txtMobileNo"]);

                // This shipping way adds 0.00, so the charges are just the cart's 240 + 80 =
                // 320.00.
                Assert.Equal("{\"shippingCosts\":\"0.00\", \"orderCharges\":\"320.00\"}", s.Get(Settle + "?act=getShippingCosts&shippingWayID=" + wayID));
                // Shipping way 0 gets an empty answer.
                Assert.Equal("", s.Get(Settle + "?act=getShippingCosts&shippingWayID=0"));

                string result = s.Post(Settle + "?act=save", Form());
                Assert.StartsWith("ok|", result);
                // The answer is ok| followed by the order ID; Substring(3) drops the ok| prefix.
                int orderID = int.Parse(result.Substring(3));
                // A second save without a new load of settle.aspx is refused with the lost-session
                // message.
                Assert.Equal("01|预结算会话信息已丢失，请尝试刷新页面后重新提交！", s.Post(Settle + "?act=save", Form()));
                // The order keeps the member, the 320 points, fixed status, payment and
                // transaction values, and the form's name and mobile. It also keeps the codes and
                // names split from province1, city1 and zone1, such as 11 and 北京 from 11|北京.
                Assert.Equal(memberID + "/会员" + memberID + "/320/107/2/在线支付/1/张三/13700000000/11/北京/1101/北京市/110105/朝阳区",
                    Upms.Scalar("SELECT MemberID+'/'+Member_Name+'/'+CAST(CAST(Order_Costs AS int) AS varchar(20))+'/'+Order_Status+'/'+PayType_Code+'/'+PayType_Name+'/'+Order_TransactionType+'/'+Customer_Name+'/'+Customer_Mobile+'/'+Province_Code+'/'+Province_Name+'/'+City_Code+'/'+City_Name+'/'+District_Code+'/'+District_Name FROM va_GiftShop_Orders WHERE Order_ID=@p0", orderID));
                // There is one item row per cart line, with its quantity and amount: towel 2 × 120
                // = 240 and cup 1 × 80 = 80.
                Assert.Equal("毛巾" + category + " 2 240;水杯" + category + " 1 80;",
                    Upms.Scalar("SELECT STRING_AGG(Item_Name+' '+CAST(CAST(Quantity AS int) AS varchar(10))+' '+CAST(CAST(Amount AS int) AS varchar(20))+';','') FROM va_GiftShop_Order_Items WHERE Order_ID=@p0", orderID));
                // Stock drops by what was ordered: towel 5 − 2 = 3 and cup 3 − 1 = 2.
                Assert.Equal("3/2", Upms.Scalar("SELECT CAST(CAST(a.Stock_Count AS int) AS varchar(10))+'/'+CAST(CAST(b.Stock_Count AS int) AS varchar(10)) FROM va_GiftShop_Gifts a, va_GiftShop_Gifts b WHERE a.RID=@p0 AND b.RID=@p1", towel, cup));
                // The cart is now empty, and the empty cart's total comes back as 0, not 0.00.
                Assert.Equal("{\"itemCount\":0,\"totalCosts\":0}", s.Get(GiftShopSite.Pages + "get_shoppingcartInfo.aspx"));
                Assert.Contains("订单号：" + orderID, s.Get(GiftShopSite.Pages + "settle_suc.aspx?orderID=" + orderID));

                // The new address is kept in the address book and becomes the page's default
                page = s.Get(Settle);
                // A fresh load prepares a new settlement, and the page now shows the address saved
                // from the form.
                Assert.Contains("朝阳区建国路88号华贸中心写字楼一座", page);
                Assert.Equal("张三", WebClientSession.FormFields(page)["txtName"]);
                // This is the member's only address row, the one the save just stored.
                int addrID = Convert.ToInt32(Upms.Scalar("SELECT RID FROM va_Member_ShippingAddresses WHERE MemberID=@p0", memberID));
                Assert.Contains("\"Customer_Mobile\":\"13700000000\"", s.Get(Settle + "?act=getAddrInfo&addrID=" + addrID));

                // The cart is empty now
                Assert.Equal("兑换礼品清单不能为空！", s.Post(Settle + "?act=save", Form()));
                // The answer names an act value the page doesn't know.
                Assert.Equal("未知的参数值：act=pay", s.Get(Settle + "?act=pay"));
            }

            string otherID;
            using (WebClientSession other = GiftShopSite.Member(out otherID))
            {
                int addrID = Convert.ToInt32(Upms.Scalar("SELECT RID FROM va_Member_ShippingAddresses WHERE MemberID=@p0", memberID));
                // Another member asking for this member's address ID gets an empty answer, so
                // getAddrInfo reads only the logged-in member's addresses.
                Assert.Equal("", other.Get(Settle + "?act=getAddrInfo&addrID=" + addrID));
            }
        }

        [Fact]
        public void SaveChecksTheFormBeforeOrdering()
        {
            string category = GiftShopSite.NewCategory("校验");
            int towel = GiftShopSite.NewGift(category, "毛巾" + category, 120, 5);
            string memberID;
            using (WebClientSession s = GiftShopSite.Member(out memberID))
            {
                GiftShopSite.AddToCart(s, towel, 1);
                s.Get(Settle);
                // Each post blanks one field of an otherwise valid form, and each refusal answers
                // 01| followed by the message.
                Assert.Equal("01|[收货人]该项不能为空!", s.Post(Settle + "?act=save", Form(name: "")));
                // With the phone also empty, a blank mobile leaves no contact number at all.
                Assert.Equal("01|手机号和固定电话必须填写一项!", s.Post(Settle + "?act=save", Form(mobile: "")));
                Assert.Equal("01|[收货地址-省份]该项不能为空!", s.Post(Settle + "?act=save", Form(province: "")));
                Assert.Equal("01|[收货地址-城市]该项不能为空!", s.Post(Settle + "?act=save", Form(city: "")));
                Assert.Equal("01|[收货地址-街道]该项不能为空!", s.Post(Settle + "?act=save", Form(address: "")));
                // None of the refused saves stored an order.
                Assert.Equal(0, Convert.ToInt32(Upms.Scalar("SELECT COUNT(*) FROM va_GiftShop_Orders WHERE MemberID=@p0", memberID)));
            }
        }

        [Fact]
        public void AnOrderIsRefusedWhenAGiftIsOutOfStockOrNoLongerReleased()
        {
            string category = GiftShopSite.NewCategory("库存");
            int cup = GiftShopSite.NewGift(category, "水杯" + category, 80, 3), lamp = GiftShopSite.NewGift(category, "台灯" + category, 300, 1);
            string memberID;
            using (WebClientSession s = GiftShopSite.Member(out memberID))
            {
                GiftShopSite.AddToCart(s, cup, 2);
                GiftShopSite.AddToCart(s, lamp, 1);
                s.Get(Settle);
                // The stock drops to 1 after the page is loaded, below the 2 cups in the cart, so
                // the save checks stock itself and names the short gift.
                Upms.Execute("UPDATE va_GiftShop_Gifts SET Stock_Count=1 WHERE RID=@p0", cup);
                Assert.Equal("礼品 “水杯" + category + "” 库存不足！", s.Post(Settle + "?act=save", Form()));

                Upms.Execute("UPDATE va_GiftShop_Gifts SET Stock_Count=3 WHERE RID=@p0", cup);
                // With the cup's stock back at 3, the lamp is taken off sale with status 2, and
                // the save names it.
                Upms.Execute("UPDATE va_GiftShop_Gifts SET Status='2' WHERE RID=@p0", lamp);
                Assert.Equal("礼品 “台灯" + category + "” 不存在或已经下架！", s.Post(Settle + "?act=save", Form()));

                Assert.Equal(0, Convert.ToInt32(Upms.Scalar("SELECT COUNT(*) FROM va_GiftShop_Orders WHERE MemberID=@p0", memberID)));
                // The refused saves left the cart as it was: 2 cups + 1 lamp = 3 items, and 160 +
                // 300 = 460.00.
                Assert.Equal("{\"itemCount\":3,\"totalCosts\":460.00}", s.Get(GiftShopSite.Pages + "get_shoppingcartInfo.aspx"));
            }
        }
    }
}
