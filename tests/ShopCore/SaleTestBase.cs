using System;
using System.Data;
using Enterprise.Tests.UPMS;
using PRINENOR.FX.Core.Config;
using PRINENOR.Modules.Shop.Core.Business.Commodity;
using PRINENOR.Modules.Shop.Core.Business.Operation.Promotion;
using PRINENOR.Modules.Shop.Core.Business.Sale;
using PRINENOR.Modules.Shop.Core.Models.Commodity;
using PRINENOR.Modules.Shop.Core.Models.Operation.Promotion;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Utils;
using Xunit;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>
    /// Members, products, carts and orders for the shop's sale jobs, made through the shop's public calls the way its
    /// pages make them (the member row itself is stored directly: the member API has no call that opens an account).
    /// </summary>
    public abstract class SaleTestBase : ShopTestBase
    {
        protected static readonly SystemConfig FxConfig = new SystemConfig();
        private int seq;

        protected string Next(string prefix)
        {
            return prefix + Tag + "_" + (++seq);
        }

        protected string AddMember(decimal balance)
        {
            string id = Next("M");
            SQLHelper.ExecuteNonQuery(Cs, CommandType.Text, "INSERT INTO va_Members(MemberID,MemberName,Account_Balance)VALUES(@ID,@Name,@Balance)",
                SQLHelper.MakeInParam("@ID", SqlDbType.VarChar, id), SQLHelper.MakeInParam("@Name", SqlDbType.VarChar, "会员" + id),
                SQLHelper.MakeInParam("@Balance", SqlDbType.Decimal, balance));
            return id;
        }

        protected static decimal Member(string memberID, string column)
        {
            return Convert.ToDecimal(Upms.Scalar("SELECT " + column + " FROM va_Members WHERE MemberID='" + memberID + "'"));
        }

        /// <summary>A product with stock; with a SKU, the SKU holds the same stock and price.</summary>
        protected ProductInfo AddProduct(decimal price, int stock, bool withSku)
        {
            string code = Next("P");
            ProductInfo p = new ProductInfo { Create_Date = DateTime.Now, Product_Code = code, Product_Name = "商品" + code, Unit = "件", Price = price, Stock_Count = stock, Weight = 300, Status = "1", Is_Has_SKU = withSku ? "1" : "0" };
            if (withSku)
                p.SKUList.Add(new SKUInfo { SKU = code + "-红", SKU_Content = "颜色:红", Stock = stock, Sale_Price = price });
            string err;
            Assert.True(new Product().Add(p, null, null, out err), err);
            int id = Convert.ToInt32(new Product().GetDataList("Product_Code='" + code + "'", "Product_ID").Rows[0]["Product_ID"]);
            return new Product().GetEntity(id, false, false, true);
        }

        protected static int Stock(ProductInfo p)
        {
            return Count("SELECT Stock_Count FROM va_Shop_Products WHERE Product_ID=" + p.Product_ID);
        }

        /// <summary>A cart line as the product page puts it in: the product's price (or its first SKU's), charged in full.</summary>
        protected static ShoppingCartItemInfo Line(ShoppingCart cart, ProductInfo p, decimal quantity)
        {
            ShoppingCartItemInfo item = new ShoppingCartItemInfo { Cart_ID = cart.cart.RID, Product_ID = p.Product_ID, Product_Code = p.Product_Code, Product_Name = p.Product_Name, Unit = p.Unit, Price = p.Price, Quantity = quantity, Weight = p.Weight, Add_Date = DateTime.Now };
            if (p.SKUList.Count > 0)
            {
                item.SKU_ID = p.SKUList[0].SKU_ID;
                item.SKU = p.SKUList[0].SKU;
                item.SKU_Content = p.SKUList[0].SKU_Content;
                item.Price = p.SKUList[0].Sale_Price;
            }
            item.Costs = item.Charges = item.Price * quantity;
            return item;
        }

        /// <summary>A promotion activity of the type, enabled and running from yesterday to tomorrow (not yet stored).</summary>
        protected ActivityInfo Promotion(string type)
        {
            return new ActivityInfo { Activity_Name = "促销" + Next("A"), Activity_Type = type, Activity_Status = "1", Activity_Begin_Date = DateTime.Now.AddDays(-1), Activity_End_Date = DateTime.Now.AddDays(1), Create_Date = DateTime.Now };
        }

        protected static int AddPromotion(ActivityInfo act)
        {
            int id;
            string err;
            Assert.True(new Activity().Add(act, out id, out err), err);
            return act.Activity_ID = id;
        }

        /// <summary>The order the checkout makes of a member's cart (type 1 prepaid, or 2 cash on delivery).</summary>
        protected OrderInfo OrderFromCart(string memberID, string payTypeCode, string transactionType)
        {
            string err;
            ShoppingCart cart = ShoppingCart.TakeCart(memberID, "1", out err);
            OrderInfo order = new OrderInfo
            {
                Order_No = Next("O"), Order_Type = "1", MemberID = memberID, Member_Name = "会员" + memberID, OrderTransaction_Type = transactionType,
                PayType_Code = payTypeCode, PayType_Name = payTypeCode == "1" ? "账户余额支付" : "在线支付", Is_Payed = "0", Is_Shipped = "0", Is_Reviewed = "0",
                Order_Status = transactionType == "2" ? "107" : "103", ShipTo_Customer_Name = "收货人", ShipTo_Address = "地址", Create_Date = DateTime.Now,
                Payed_Date = DateHelper.NULL_DATE, Shipped_Date = DateHelper.NULL_DATE, Refund_Post_Date = DateHelper.NULL_DATE, Refund_Date = DateHelper.NULL_DATE
            };
            foreach (ShoppingCartItemInfo c in cart.GetItems())
            {
                order.Items.Add(new OrderItemInfo { SKU_ID = c.SKU_ID, SKU = c.SKU, SKU_Content = c.SKU_Content, Product_ID = c.Product_ID, Product_Code = c.Product_Code, Product_Name = c.Product_Name, Unit = c.Unit, Price = c.Price, Quantity = c.Quantity, Costs = c.Costs, Discounts = c.Discounts, Charges = c.Charges, Weight = c.Weight, Activity_ID = c.Activity_ID, Activity_Type = c.Activity_Type, Is_Reviewed = "0" });
                order.Product_Costs += c.Costs;
                order.Order_Charges += c.Charges;
            }
            return order;
        }

        /// <summary>Fills the member's cart with the products (one each unless told) and places the order.</summary>
        protected int PlaceOrder(string memberID, string payTypeCode, params ProductInfo[] products)
        {
            string err;
            ShoppingCart cart = ShoppingCart.TakeCart(memberID, "1", out err);
            foreach (ProductInfo p in products)
                Assert.True(cart.AddProduct(Line(cart, p, 2), out err), err);
            int orderID;
            Assert.True(new Order().Create(OrderFromCart(memberID, payTypeCode, "1"), FxConfig, null, out orderID, out err), err);
            return orderID;
        }
    }
}
