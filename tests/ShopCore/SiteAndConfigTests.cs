/*
 * Checks navigation menu items, site templates and the shop configuration through their business
 * classes. Menu items use a Tag-based Item_Type, so ordering assertions see only this test's two
 * rows. Templates may exist once per code. The configuration test writes values through the
 * database and then shows that Load picks them up into the config objects.
 */
using System;
using System.Data;
using PRINENOR.Modules.Shop.Core.Business.Basic;
using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.Models.Basic;
using Xunit;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>017 site basics (nav menu items, site templates) and the shop params (BizConfig, BizConfig2).</summary>
    public class SiteAndConfigTests : ShopTestBase
    {
        [Fact]
        public void NavMenuItemsAreOrderedPerTypeAndSwitchedOnAndOff()
        {
            NavMenuItem bus = new NavMenuItem();
            string type = "T" + Tag, err;
            Assert.True(bus.Add(new NavMenuItemInfo { Item_Name = "首页", Item_Link = "/", Item_Type = type, Open_Type = "1", Status = "1" }, out err), err);
            Assert.True(bus.Add(new NavMenuItemInfo { Item_Name = "商品", Item_Link = "/list", Item_Type = type, Open_Type = "1", Status = "1" }, out err), err);
            DataTable dt = bus.GetDataList("Item_Type='" + type + "'", "Order_Index");
            // Add numbered the two items 1 and 2 within their type, in the order they were added.
            Assert.Equal(new[] { 1, 2 }, new[] { Convert.ToInt32(dt.Rows[0]["Order_Index"]), Convert.ToInt32(dt.Rows[1]["Order_Index"]) });
            int first = Convert.ToInt32(dt.Rows[0]["RID"]), second = Convert.ToInt32(dt.Rows[1]["RID"]);

            // Moving the first item to index 3 puts the second item, still at 2, ahead of it in
            // the Order_Index listing.
            Assert.True(bus.UpdateOrderIndex(first, 3));
            Assert.True(bus.UpdateStatus(second, "2"));
            dt = bus.GetDataList("Item_Type='" + type + "'", "Order_Index");
            Assert.Equal(second, Convert.ToInt32(dt.Rows[0]["RID"]));
            Assert.Equal("2", bus.GetEntity(second).Status);
            Assert.True(bus.Delete(first, out err), err);
            Assert.False(bus.ExistsByID(first));
        }

        [Fact]
        public void SiteTemplatesAreKeptOncePerCode()
        {
            SiteTemplate bus = new SiteTemplate();
            string err;
            Assert.True(bus.Add(new SiteTemplateInfo { Template_Code = "tpl" + Tag, Template_Name = "模板" + Tag, Add_Date = DateTime.Now }, out err), err);
            // The same code under a different name is refused, and the error text contains the
            // code.
            Assert.False(bus.Add(new SiteTemplateInfo { Template_Code = "tpl" + Tag, Template_Name = "另一个" + Tag, Add_Date = DateTime.Now }, out err));
            Assert.Contains("tpl" + Tag, err);
            // GetEntity and Delete take the RID, while ExistsByID takes the template code.
            int rid = Convert.ToInt32(bus.GetDataList("Template_Code='tpl" + Tag + "'", "RID").Rows[0]["RID"]);
            Assert.Equal("模板" + Tag, bus.GetEntity(rid).Template_Name);
            Assert.True(bus.Delete(rid, out err), err);
            Assert.False(bus.ExistsByID("tpl" + Tag));
        }

        [Fact]
        public void ShopParamsLoadReadAndUpdate()
        {
            SystemConfig config;
            SystemConfig.Load(out config);
            // Expects the shop name already stored in the shared database.
            Assert.Equal("网上商城", config.BizConfigInfo.Shop_Name);

            Assert.True(SystemConfig.BizConfig.UpdateConfigItemToDB(SystemConfig.BizConfig.ConfigKey.SHOP_CUSTOM_INFO, "说明" + Tag));
            Assert.Equal("说明" + Tag, SystemConfig.BizConfig.GetConfigItemValueFromDB(SystemConfig.BizConfig.ConfigKey.SHOP_CUSTOM_INFO));
            // Reloading after the write shows that Load reads the value just stored.
            SystemConfig.Load(out config);
            Assert.Equal("说明" + Tag, config.BizConfigInfo.Shop_Custom_Info);
            // For BizConfig an unknown key makes the update return false, whereas BizConfig2's
            // read below throws.
            Assert.False(SystemConfig.BizConfig.UpdateConfigItemToDB("NO_SUCH_KEY_" + Tag, "x"));

            SystemConfig.BizConfig2 config2;
            string err;
            Assert.True(SystemConfig.BizConfig2.UpdateConfigItemToDB(SystemConfig.BizConfig2.ConfigKey.MEMBER_AGREEMENT, "协议" + Tag));
            Assert.Equal("协议" + Tag, SystemConfig.BizConfig2.GetConfigItemValueFromDB(SystemConfig.BizConfig2.ConfigKey.MEMBER_AGREEMENT));
            Assert.True(SystemConfig.BizConfig2.Load(out config2, out err), err);
            Assert.Equal("协议" + Tag, config2.Member_Agreement);
            // Assert.Throws passes only if the exception is exactly System.Exception, not a
            // subclass.
            Assert.Throws<Exception>(() => SystemConfig.BizConfig2.GetConfigItemValueFromDB("NO_SUCH_KEY_" + Tag));
        }
    }
}
