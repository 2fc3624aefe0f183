/*
 * Tests navigation menu items and the portal parameter store. Menu items get an Order_Index
 * numbered per site type within an item type; the test then reorders, renames, switches and
 * deletes them. Parameters are loaded as a whole through SystemConfig.Load and written and read
 * per key through SystemConfig.BizConfig. The changed value is put back in a finally block.
 */
using System;
using System.Data;
using Enterprise.Tests.ShopCore;
using PRINENOR.Modules.Portal.Core.Business.Basic;
using PRINENOR.Modules.Portal.Core.Config;
using PRINENOR.Modules.Portal.Core.Models.Basic;
using Xunit;

namespace Enterprise.Tests.PortalCore
{
    /// <summary>013 nav menu items (PC and mobile) and the portal params (va_Portal_Params through BizConfig).</summary>
    public class SiteAndParamsTests : ShopTestBase
    {
        [Fact]
        public void NavMenuItemsAreOrderedPerSiteAndTypeAndSwitchedOnAndOff()
        {
            NavMenuItem bus = new NavMenuItem();
            // The item type carries Tag so that every filter below sees only the three items added
            // here.
            string type = "T" + Tag, err;
            Assert.True(bus.Add(new NavMenuItemInfo { Site_Type = "1", Item_Name = "首页", Item_Link = "/", Item_Type = type, Open_Type = "1", Status = "1" }, out err), err);
            Assert.True(bus.Add(new NavMenuItemInfo { Site_Type = "1", Item_Name = "文章", Item_Link = "/portal/article_list.aspx", Item_Type = type, Open_Type = "1", Status = "1" }, out err), err);
            Assert.True(bus.Add(new NavMenuItemInfo { Site_Type = "2", Item_Name = "手机首页", Item_Link = "/portal/mobile/", Item_Type = type, Open_Type = "1", Status = "1" }, out err), err);
            // Order_Index counts separately per Site_Type: the two site "1" items get 1 and 2,
            // while the lone site "2" item also gets 1.
            DataTable dt = bus.GetDataList("Item_Type='" + type + "' AND Site_Type='1'", "Order_Index");
            Assert.Equal(new[] { 1, 2 }, new[] { Convert.ToInt32(dt.Rows[0]["Order_Index"]), Convert.ToInt32(dt.Rows[1]["Order_Index"]) });
            Assert.Equal(1, bus.GetList("Item_Type='" + type + "' AND Site_Type='2'", "RID")[0].Order_Index);
            int first = Convert.ToInt32(dt.Rows[0]["RID"]), second = Convert.ToInt32(dt.Rows[1]["RID"]);

            NavMenuItemInfo item = bus.GetEntity(second);
            item.Item_Name = "资讯";
            Assert.True(bus.Update(item, out err), err);
            // Moving first to Order_Index 3 puts second ahead of it, so row 0 of the reread list
            // is second, with its new name and status "2".
            Assert.True(bus.UpdateOrderIndex(first, 3));
            Assert.True(bus.UpdateStatus(second, "2"));
            dt = bus.GetDataList("Item_Type='" + type + "' AND Site_Type='1'", "Order_Index");
            Assert.Equal(new object[] { second, "资讯", "2" }, new object[] { Convert.ToInt32(dt.Rows[0]["RID"]), dt.Rows[0]["Item_Name"], dt.Rows[0]["Status"] });
            // Without a Site_Type condition, the count covers the items of both sites.
            Assert.Equal(3, bus.GetDataListCnt("Item_Type='" + type + "'"));

            Assert.True(bus.Delete(first, out err), err);
            Assert.False(bus.ExistsByID(first));
            // After Delete, GetEntity returns an entity with RID 0 rather than null.
            Assert.Equal(0, bus.GetEntity(first).RID);
        }

        [Fact]
        public void PortalParamsLoadWithEveryKeyAndUpdate()
        {
            SystemConfig config;
            SystemConfig.Load(out config);
            // These are the values the loaded configuration is expected to hold for the data
            // source, the template and the member switch.
            Assert.Equal(new object[] { "1", "_default", true }, new object[] { config.BizConfigInfo.Product_DataFrom, config.BizConfigInfo.Current_Template, config.BizConfigInfo.Member_Enabled });

            string key = SystemConfig.BizConfig.ConfigKey.PORTAL_CUSTOM_INFO, old = config.BizConfigInfo.Portal_Custom_Info;
            try
            {
                // The value is written to the database and read back directly; calling Load again
                // shows the same value in BizConfigInfo.
                Assert.True(SystemConfig.BizConfig.UpdateConfigItemToDB(key, "说明" + Tag));
                Assert.Equal("说明" + Tag, SystemConfig.BizConfig.GetConfigItemValueFromDB(key));
                SystemConfig.Load(out config);
                Assert.Equal("说明" + Tag, config.BizConfigInfo.Portal_Custom_Info);
            }
            finally
            {
                // Restoring in finally keeps the test value from outliving a failed assertion.
                SystemConfig.BizConfig.UpdateConfigItemToDB(key, old);
            }
            // For an unknown key, the update returns false and the read throws a plain Exception
            // whose message contains the not-found wording.
            Assert.False(SystemConfig.BizConfig.UpdateConfigItemToDB("NO_SUCH_KEY_" + Tag, "x"));
            Exception ex = Assert.Throws<Exception>(() => SystemConfig.BizConfig.GetConfigItemValueFromDB("NO_SUCH_KEY_" + Tag));
            Assert.Contains("未能找到参数", ex.Message);
        }
    }
}
