/*
 * Exercises the shop's payment-method, shipping-fee-template and shipping-way business classes
 * against the site's database, then SaleHelper's shipping cost calculation. Names and codes carry
 * the per-test Tag, so the duplicate-name checks meet only this test's rows. The first two tests
 * remove what they added. The cost test runs a table of weights through one template to show how
 * the first-weight price and the additional steps add up.
 */
using System.Data;
using PRINENOR.Modules.Shop.Core.Business.Sale;
using PRINENOR.Modules.Shop.Core.Models.Sale;
using PRINENOR.Utils;
using Xunit;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>017 payment methods, shipping ways and shipping-fee templates, and the shipping cost of a weight.</summary>
    public class ShippingTests : ShopTestBase
    {
        [Fact]
        public void PaymentMethodsAreAddedUpdatedOrderedListedAndDeleted()
        {
            string code = "T" + Tag, err;
            // Seeds the system pay-type row with the same code straight through SQL. The
            // shop-level payment added next is keyed by that code.
            SQLHelper.ExecuteNonQuery(Cs, CommandType.Text, "INSERT INTO va_Payments(PayType_Code,PayType_Name,Status)VALUES(@Code,'系统支付','1')", SQLHelper.MakeInParam("@Code", SqlDbType.VarChar, code));
            Payment bus = new Payment();
            Assert.True(bus.Add(new PaymentInfo { PayType_Code = code, PayType_Name = "商城支付" + Tag, Transaction_Type = "1", Status = "1" }, out err), err);
            // The second Add reuses the code under a different name and is refused. This shows the
            // duplicate check applies to the code.
            Assert.False(bus.Add(new PaymentInfo { PayType_Code = code, PayType_Name = "又一个" }, out err));
            Assert.Equal("已经存在相同的支付方式！", err);
            Assert.True(bus.ExistsByName("商城支付" + Tag));

            // Add assigned a positive Order_Index itself, without the caller setting one.
            PaymentInfo p = bus.GetEntity(code);
            Assert.True(p.Order_Index > 0);
            p.Status = "0";
            p.Transaction_Type = "2";
            Assert.True(bus.Update(p, out err), err);
            // The order index is written by its own call, separately from Update. The reread below
            // shows both changes held.
            Assert.True(bus.UpdateOrderIndex(code, 77));
            p = bus.GetEntity(code);
            Assert.Equal(new object[] { "0", "2", 77 }, new object[] { p.Status, p.Transaction_Type, p.Order_Index });

            // the lists join the shop's method with the system's pay type
            DataTable dt = bus.GetDataList("PayType_Code='" + code + "'", "Order_Index");
            Assert.Equal(new object[] { "商城支付" + Tag, "0", "系统支付" }, new object[] { dt.Rows[0]["Shop_PayType_Name"], dt.Rows[0]["Shop_Payment_Status"], dt.Rows[0]["PayType_Name"] });

            Assert.True(bus.Delete(code, out err), err);
            Assert.False(bus.ExistsByID(code));
        }

        [Fact]
        public void ShippingWaysUseFeeTemplatesWithUniqueNames()
        {
            ShippingFeeTemplate templates = new ShippingFeeTemplate();
            string err;
            // The first 1000 of weight costs 10, and each further step of 500 adds 4.
            ShippingFeeTemplateInfo t = new ShippingFeeTemplateInfo { Template_Name = "模板" + Tag, Weight = 1000, Price = 10m, AddWeight = 500, AddPrice = 4m };
            Assert.True(templates.Add(t, out err), err);
            // A second template with the same name is refused even though its other fields are
            // empty, and the message names the template.
            Assert.False(templates.Add(new ShippingFeeTemplateInfo { Template_Name = "模板" + Tag }, out err));
            Assert.Equal("系统中已经存在名称为[模板" + Tag + "]的运费模板！", err);
            Assert.True(templates.Add(new ShippingFeeTemplateInfo { Template_Name = "另一模板" + Tag }, out err), err);
            t = templates.GetEntity(t.Template_ID);
            // After Add, Order_Index equals the new Template_ID.
            Assert.Equal(new object[] { 1000, 10m, 500, 4m, t.Template_ID }, new object[] { t.Weight, t.Price, t.AddWeight, t.AddPrice, t.Order_Index });
            t.Template_Name = "另一模板" + Tag;
            // Update takes the template's current name as its second argument. Renaming onto
            // another existing template's name is refused.
            Assert.False(templates.Update(t, "模板" + Tag, out err));
            t.Template_Name = "新模板" + Tag;
            t.AddPrice = 5m;
            Assert.True(templates.Update(t, "模板" + Tag, out err), err);
            Assert.Equal(5m, templates.GetEntity(t.Template_ID).AddPrice);
            Assert.Single(templates.GetList("Template_Name='新模板" + Tag + "'", "Order_Index"));

            ShippingWay ways = new ShippingWay();
            // The way refers to the template by id, and GetDataList joins the template's current
            // name back in.
            ShippingWayInfo w = new ShippingWayInfo { Way_Name = "快递" + Tag, Template_ID = t.Template_ID, ExpressCompany_Code = "SF", Status = "1" };
            Assert.True(ways.Add(w, out err), err);
            Assert.False(ways.Add(new ShippingWayInfo { Way_Name = "快递" + Tag }, out err));
            Assert.Equal("系统中已经存在名称为[快递" + Tag + "]的配送方式！", err);
            DataTable dt = ways.GetDataList("Way_ID=" + w.Way_ID, "Order_Index");
            Assert.Equal(new object[] { "新模板" + Tag, "SF" }, new object[] { dt.Rows[0]["Template_Name"], dt.Rows[0]["ExpressCompany_Code"] });
            w.Way_Remark = "备注";
            // Passing the way's own name as the old name lets an update that keeps the name pass
            // the uniqueness check.
            Assert.True(ways.Update(w, w.Way_Name, out err), err);
            Assert.Equal("备注", ways.GetEntity(w.Way_ID).Way_Remark);

            // The way is deleted before the template it uses.
            Assert.True(ways.Delete(w.Way_ID, out err), err);
            Assert.False(ways.ExistsByID(w.Way_ID));
            Assert.True(templates.Delete(t.Template_ID, out err), err);
            Assert.False(templates.ExistsByName("新模板" + Tag));
        }

        [Fact]
        public void ShippingCostIsTheFirstWeightPriceAndEveryStartedStep()
        {
            string err;
            ShippingFeeTemplateInfo t = new ShippingFeeTemplateInfo { Template_Name = "运费" + Tag, Weight = 1000, Price = 10m, AddWeight = 500, AddPrice = 4m };
            Assert.True(new ShippingFeeTemplate().Add(t, out err), err);
            // This template has no additional weight or price, so 5000 still costs the flat 6.
            ShippingFeeTemplateInfo flat = new ShippingFeeTemplateInfo { Template_Name = "包邮" + Tag, Weight = 1000, Price = 6m };
            Assert.True(new ShippingFeeTemplate().Add(flat, out err), err);

            // Worked through: 800 and 1000 fall within the first weight and cost 10. 1200 is 200
            // over, one started step, so 14. 1500 is exactly one step, still 14. 1600 is 600 over,
            // two steps, so 18. 2500 is 1500 over, three steps, so 22.
            int[] weights = { 800, 1000, 1200, 1500, 1600, 2500 };
            decimal[] costs = { 10m, 10m, 14m, 14m, 18m, 22m };
            for (int i = 0; i < weights.Length; i++)
            {
                decimal cost;
                Assert.True(SaleHelper.CaculateShippingCosts(weights[i], 1, t.Template_ID, out cost, out err), err);
                Assert.Equal(costs[i], cost);
            }
            decimal flatCost;
            Assert.True(SaleHelper.CaculateShippingCosts(5000, 1, flat.Template_ID, out flatCost, out err), err);
            Assert.Equal(6m, flatCost);
            // An unknown template id makes the calculation fail, and the message names the id.
            Assert.False(SaleHelper.CaculateShippingCosts(100, 1, -1, out flatCost, out err));
            Assert.Equal("ID为 -1 的运费模板不存在！", err);
        }
    }
}
