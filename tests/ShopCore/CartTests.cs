/*
 * Tests the shopping cart. TakeCart returns a member's cart, and lines are added, merged,
 * repriced, removed and cleared through it. A wholesale activity reprices a line whenever its
 * quantity crosses one of the activity's rules. The tests also check that one cart cannot touch
 * another member's lines and that a cart refuses a 51st line.
 */
using System;
using System.Collections.Generic;
using PRINENOR.Modules.Shop.Core.Business.Operation.Promotion;
using PRINENOR.Modules.Shop.Core.Business.Sale;
using PRINENOR.Modules.Shop.Core.Models.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Operation.Promotion;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using Xunit;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>017 shopping cart: one cart per member, lines merged by product or SKU, at most 50 lines, wholesale discount.</summary>
    public class CartTests : SaleTestBase
    {
        [Fact]
        public void CartMergesLinesByProductOrSkuChangesQuantitiesRemovesAndClears()
        {
            string memberID = Next("M"), err;
            ShoppingCart cart = ShoppingCart.TakeCart(memberID, "1", out err);
            // Taking the cart again for the same member yields the same cart row, so each member
            // has one cart.
            Assert.Equal(cart.cart.RID, ShoppingCart.TakeCart(memberID, "1", out err).cart.RID);
            ProductInfo plain = AddProduct(10m, 50, false), sku = AddProduct(20m, 50, true);

            // Lines merge per product or SKU: the plain product's 2 + 3 = 5 units cost 5 × 10 =
            // 50, and the SKU's 1 + 1 = 2 units cost 2 × 20 = 40, leaving two lines.
            Assert.True(cart.AddProduct(Line(cart, plain, 2), out err), err);
            Assert.True(cart.AddProduct(Line(cart, plain, 3), out err), err);
            Assert.True(cart.AddProduct(Line(cart, sku, 1), out err), err);
            Assert.True(cart.AddProduct(Line(cart, sku, 1), out err), err);
            List<ShoppingCartItemInfo> items = cart.GetItems();
            Assert.Equal(2, items.Count);
            Assert.Equal(new object[] { 5m, 50m, 0m, 50m }, new object[] { items[0].Quantity, items[0].Costs, items[0].Discounts, items[0].Charges });
            Assert.Equal(new object[] { sku.SKUList[0].SKU_ID, 2m, 40m }, new object[] { items[1].SKU_ID, items[1].Quantity, items[1].Charges });

            // A quantity change reprices the line: 4 × 10 = 40.
            Assert.True(cart.UpdateProductQuantity(items[0].RID, 4, out err), err);
            Assert.Equal(40m, cart.GetCartItemEntity(items[0].RID).Charges);

            // a line of another member's cart is neither changed nor removed through this cart
            ShoppingCart other = ShoppingCart.TakeCart(Next("M"), "1", out err);
            Assert.False(other.UpdateProductQuantity(items[0].RID, 1, out err));
            Assert.Equal("购物车中不存在该商品！", err);
            Assert.False(other.RemoveProduct(items[0].RID));

            Assert.True(cart.RemoveProduct(items[1].RID));
            Assert.Single(cart.GetItems());
            Assert.True(cart.ClearCart());
            Assert.Empty(cart.GetItems());
        }

        [Fact]
        public void CartHoldsAtMostFiftyLines()
        {
            string err;
            ShoppingCart cart = ShoppingCart.TakeCart(Next("M"), "1", out err);
            ProductInfo p = AddProduct(1m, 100, false);
            // Each line gets its own Product_ID from 800000 to 800049, so nothing merges and 50
            // lines are accepted. The 51st line, with p's own ID, is refused with the full-cart
            // message, and the count stays 50.
            for (int i = 0; i < 50; i++)
            {
                ShoppingCartItemInfo line = Line(cart, p, 1);
                line.Product_ID = 800000 + i;
                Assert.True(cart.AddProduct(line, out err), err);
            }
            Assert.False(cart.AddProduct(Line(cart, p, 1), out err));
            Assert.Equal("购物车已满（最多只能存放50件商品）！", err);
            Assert.Equal(50, cart.GetItems().Count);
        }

        [Fact]
        public void WholesaleDiscountPricesALineOnceItsQuantityReachesARule()
        {
            ProductInfo p = AddProduct(10m, 100, false);
            ActivityInfo act = new ActivityInfo { Activity_Name = "批发" + Tag, Activity_Type = "05", Activity_Status = "1", Activity_Begin_Date = DateTime.Now.AddDays(-1), Activity_End_Date = DateTime.Now.AddDays(1), Create_Date = DateTime.Now };
            // Discount_Rate acts in tenths of the price: at 5 units 50 becomes 40 (rate 8), and at
            // 3 units 30 becomes 27 (rate 9).
            act.PFDZRules.Add(new ActivityPFDZRuleInfo { Buy_Quantity = 3, Discount_Rate = 9m });
            act.PFDZRules.Add(new ActivityPFDZRuleInfo { Buy_Quantity = 5, Discount_Rate = 8m });
            int actID;
            string err;
            Activity bus = new Activity();
            Assert.True(bus.Add(act, out actID, out err), err);
            Assert.True(bus.AddProduct(actID, p.Product_ID, out err), err);

            ShoppingCart cart = ShoppingCart.TakeCart(Next("M"), "1", out err);
            // A quantity of 2 is below the lowest rule (3), so the line keeps full price and has
            // Activity_ID 0.
            Assert.True(cart.AddProduct(Line(cart, p, 2), out err), err);
            ShoppingCartItemInfo line = cart.GetItems()[0];
            Assert.Equal(new object[] { 20m, 0m, 20m, 0 }, new object[] { line.Costs, line.Discounts, line.Charges, line.Activity_ID });

            // At 5 units the rule for 5 applies: 10 is discounted, and the line records the
            // activity ID, Activity_Type "1" and the activity name as Discount_Desc.
            Assert.True(cart.UpdateProductQuantity(line.RID, 5, out err), err);
            line = cart.GetCartItemEntity(line.RID);
            Assert.Equal(new object[] { 50m, 10m, 40m, actID, "1", act.Activity_Name }, new object[] { line.Costs, line.Discounts, line.Charges, line.Activity_ID, line.Activity_Type, line.Discount_Desc });

            // At 3 units only the rule for 3 applies: 30 × 0.9 = 27, a discount of 3.
            Assert.True(cart.UpdateProductQuantity(line.RID, 3, out err), err);
            line = cart.GetCartItemEntity(line.RID);
            Assert.Equal(new object[] { 30m, 3m, 27m }, new object[] { line.Costs, line.Discounts, line.Charges });

            // below every rule the line goes back to its full price and leaves the activity
            Assert.True(cart.UpdateProductQuantity(line.RID, 1, out err), err);
            line = cart.GetCartItemEntity(line.RID);
            Assert.Equal(new object[] { 10m, 0m, 10m, 0, "" }, new object[] { line.Costs, line.Discounts, line.Charges, line.Activity_ID, line.Discount_Desc });
        }
    }
}
