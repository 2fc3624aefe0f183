/*
 * Drives the gift cart through HTTP sessions. Each test stores a new category and gifts through
 * GiftShopSite, logs in a new member, calls the cart pages and checks both their answers and the
 * cart rows read back with SQL. Because each test makes its own category and members, the tests
 * share no carts or stock. The second test keeps a line in another member's cart to show that this
 * member's quantity, remove and clear calls leave it alone.
 */
using System.Collections.Generic;
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using Xunit;

namespace Enterprise.Tests.GiftShop
{
    /// <summary>The gift cart: add to cart, the mini cart's JSON, the cart page and its quantity, remove and clear calls.</summary>
    public class CartTests
    {
        [Fact]
        public void AddToCartNeedsALoginAndEnoughStockAndAddsUpTheSameGift()
        {
            string category = GiftShopSite.NewCategory("加入");
            // The towel costs 120 points with stock 5 and the cup 80 points with stock 3; the
            // totals checked below come from these numbers.
            int towel = GiftShopSite.NewGift(category, "毛巾" + category, 120, 5), cup = GiftShopSite.NewGift(category, "水杯" + category, 80, 3);
            // Without a login the add call answers NOTLOGIN instead of adding the gift.
            using (WebClientSession anonymous = new WebClientSession())
                Assert.Equal("NOTLOGIN", GiftShopSite.AddToCart(anonymous, towel, 1));

            string memberID;
            using (WebClientSession s = GiftShopSite.Member(out memberID))
            {
                // The answer is ok, the number of lines and the total points: 2 towels at 120 make
                // one line worth 240.00.
                Assert.Equal("ok|1|240.00", GiftShopSite.AddToCart(s, towel, 2));
                Assert.Equal("ok|2|480.00", GiftShopSite.AddToCart(s, cup, 3));
                // Adding the towel again raises its line to 3 instead of adding a line, so there
                // are still 2 lines and the total is 3×120 + 3×80 = 600.00.
                Assert.Equal("ok|2|600.00", GiftShopSite.AddToCart(s, towel, 1));
                // Asking for 4 more cups goes past the cup's stock of 3, so the add is refused
                // with the stock-shortage text.
                Assert.Equal("库存不足！", GiftShopSite.AddToCart(s, cup, 4));

                // The stored towel quantity of 3 shows that both towel adds went into one cart
                // row.
                Assert.Equal("3", Upms.Scalar("SELECT CAST(i.Quantity AS int) FROM va_GiftShop_ShoppingCartItems i INNER JOIN va_GiftShop_ShoppingCarts c ON i.Cart_ID=c.RID WHERE c.MemberID=@p0 AND i.Item_ID=@p1", memberID, towel).ToString());
                // The mini cart's itemCount adds up quantities, 3 towels + 3 cups = 6, unlike the
                // 2 lines in the add answers.
                Assert.Equal("{\"itemCount\":6,\"totalCosts\":600.00}", s.Get(GiftShopSite.Pages + "get_shoppingcartInfo.aspx"));
            }
            // The mini cart's JSON also needs a login.
            using (WebClientSession anonymous = new WebClientSession())
                Assert.Equal("NOTLOGIN", anonymous.Get(GiftShopSite.Pages + "get_shoppingcartInfo.aspx"));
        }

        [Fact]
        public void TheCartPageChangesAQuantityRemovesALineAndClears()
        {
            string category = GiftShopSite.NewCategory("礼物车");
            int towel = GiftShopSite.NewGift(category, "毛巾" + category, 120, 5), cup = GiftShopSite.NewGift(category, "水杯" + category, 80, 3);
            string memberID, otherID;
            int otherLine;
            // Another member's cart line for the cup, used below as a line this member must not
            // change or remove.
            using (WebClientSession other = GiftShopSite.Member(out otherID))
            {
                GiftShopSite.AddToCart(other, cup, 1);
                otherLine = Line(otherID, cup);
            }
            using (WebClientSession s = GiftShopSite.Member(out memberID))
            {
                GiftShopSite.AddToCart(s, towel, 1);
                GiftShopSite.AddToCart(s, cup, 2);
                string page = s.Get(GiftShopSite.Pages + "shoppingcart.aspx");
                Assert.Contains("<tr><td>毛巾" + category + "</td><td>120</td>", page);
                // Towel 120 plus 2 cups at 80 gives 280 points over 2 kinds of gift.
                Assert.Contains("共 2 种礼品，合计 280 积分", page);

                int towelLine = Line(memberID, towel);
                // updateQuantity sets the line's quantity instead of adding to it: 3×120 + 160 =
                // 520.
                Assert.Equal("ok", s.Post(GiftShopSite.Pages + "shoppingcart.aspx?act=updateQuantity", new Dictionary<string, string> { { "carItemID", towelLine.ToString() }, { "quantity", "3" } }));
                Assert.Contains("共 2 种礼品，合计 520 积分", s.Get(GiftShopSite.Pages + "shoppingcart.aspx"));
                // A line ID from another member's cart is answered as not being in this cart.
                Assert.Equal("礼物车中不存在该礼品！", s.Post(GiftShopSite.Pages + "shoppingcart.aspx?act=updateQuantity", new Dictionary<string, string> { { "carItemID", otherLine.ToString() }, { "quantity", "3" } }));

                Assert.Equal("礼物车中不存在该礼品！", s.Post(GiftShopSite.Pages + "shoppingcart.aspx?act=removeProduct", new Dictionary<string, string> { { "carItemID", otherLine.ToString() } }));
                // After the refused remove, the other member's line still exists with the same ID.
                Assert.Equal(otherLine, Line(otherID, cup));
                // Removing the towel line leaves only the 2 cups at 160.
                Assert.Equal("ok", s.Post(GiftShopSite.Pages + "shoppingcart.aspx?act=removeProduct", new Dictionary<string, string> { { "carItemID", towelLine.ToString() } }));
                Assert.Contains("共 1 种礼品，合计 160 积分", s.Get(GiftShopSite.Pages + "shoppingcart.aspx"));

                Assert.Equal("ok", s.Post(GiftShopSite.Pages + "shoppingcart.aspx?act=clearCart", new Dictionary<string, string>()));
                Assert.Contains("共 0 种礼品，合计 0 积分", s.Get(GiftShopSite.Pages + "shoppingcart.aspx"));
                // clearCart emptied only this member's cart, so the other member's cup line is
                // still there.
                Assert.Equal(otherLine, Line(otherID, cup));
            }
        }

        /// <summary>The cart line of the member's cart that holds the gift.</summary>
        private static int Line(string memberID, int shopGiftID)
        {
            // Joining each line to its cart limits the lookup to the given member's cart. The
            // line's RID is the carItemID the cart page posts.
            return System.Convert.ToInt32(Upms.Scalar("SELECT i.RID FROM va_GiftShop_ShoppingCartItems i INNER JOIN va_GiftShop_ShoppingCarts c ON i.Cart_ID=c.RID WHERE c.MemberID=@p0 AND i.Item_ID=@p1", memberID, shopGiftID));
        }
    }
}
