/*
 * Exercises the portal shop pages over an HTTP session: the desktop shop list and its province
 * AJAX fragment, shop view and contact, the city switcher with its region cookie, and the mobile
 * contact pages. Each test seeds shops with NewShop, whose codes and names carry Tag, so the
 * assertions can pick out this run's rows among shops left by other tests. Error answers are
 * compared as whole bodies because the pages return only the message text.
 */
using System;
using System.Net;
using Enterprise.Tests.Support;
using Xunit;
using static Enterprise.Tests.UPMS.Upms;

namespace Enterprise.Tests.Portal
{
    /// <summary>Job 6: shops list and its AJAX by province, shop view, contact, switch city with the current-shop and current-member controls, the mobile contact pages.</summary>
    public class ShopPageTests : PortalWeb
    {
        [Fact]
        public void ShopsAreListedByProvinceAndViewed()
        {
            string province = "省" + Tag;
            string a = NewShop("A", "C" + Tag, "城" + Tag, province);
            // Status "2" keeps shop B from being open, so the province list must leave it out
            // while A, with status "1", is listed.
            NewShop("B", "C" + Tag, "城" + Tag, province, "2");
            using (WebClientSession s = new WebClientSession())
            {
                // The total is read from the database at run time because it counts every open
                // shop, including those of other tests.
                Assert.Contains("共" + Scalar("SELECT COUNT(*) FROM va_Shops WHERE Status='1'") + "家，", s.Get("portal/shops.aspx"));

                string ajax = s.Get("portal/shops.aspx?act=loadShops&province=" + Uri.EscapeDataString(province));
                // Each AJAX line joins the view link, then province, city, the fixed district name
                // and the address NewShop built from the suffix, so suffix A gives "街道A号".
                Assert.Contains("<a href=\"shop_view.aspx?shopcode=" + a + "\">门店" + Tag + "A</a> " + province + "城" + Tag + "某区街道A号", ajax);
                Assert.DoesNotContain("门店" + Tag + "B", ajax);
                // The AJAX answer is a bare fragment, not a whole page.
                Assert.DoesNotContain("<html", ajax);
                Assert.Equal("<div class='noData'>该地区暂无连锁机构！</div>", s.Get("portal/shops.aspx?act=loadShops&province=none" + Tag));
                // An unknown act value is echoed back inside the error text.
                Assert.Equal("未知的参数值：act=x", s.Get("portal/shops.aspx?act=x"));

                Assert.Contains("<h1>门店" + Tag + "A</h1>", s.Get("portal/shop_view.aspx?shopcode=" + a));
                Assert.Equal("该门店不存在或已经删除！", s.Get("portal/shop_view.aspx?shopcode=none"));
                Assert.Equal("参数[shopcode]的值无效！", s.Get("portal/shop_view.aspx"));

                Assert.Contains("<h1>一号店</h1>", s.Get("portal/contact.aspx"));
            }
        }

        [Fact]
        public void SwitchCitySetsTheRegionThatTheCurrentShopControlsRead()
        {
            string city = "C" + Tag;
            NewShop("2", city, "城" + Tag);
            // Shop "1" is inserted after shop "2", yet the current shop expected below is shop
            // "1", so the choice does not follow insertion order.
            NewShop("1", city, "城" + Tag);
            using (WebClientSession s = new WebClientSession())
            {
                string first = s.Get("portal/switchcity.aspx");
                Assert.Contains("cityCode=" + city + "&amp;cityName=", first);
                Assert.Contains("未登录", first);
                // The region cookie exists after the first visit, before any city has been chosen.
                Assert.NotNull(s.Cookies.GetCookies(new Uri(Env.SiteUrl))["CURRENT_REGION"]);

                // tocity answers "ok", and the pages that follow in the same session show the
                // chosen province and city.
                Assert.Equal("ok", s.Get("portal/switchcity.aspx?act=tocity&provinceCode=P1&provinceName=" + Uri.EscapeDataString("测试省") + "&cityCode=" + city + "&cityName=" + Uri.EscapeDataString("城" + Tag)));
                Assert.Contains("<span class=\"currcity\">测试省 城" + Tag + "</span> 门店：<span class=\"currshopname\">门店" + Tag + "1</span>", s.Get("portal/switchcity.aspx"));
                // The mobile home page shows the same current city and shop as the desktop
                // switcher.
                Assert.Contains("<span class=\"currcity\">测试省 城" + Tag + "</span> 门店：<span class=\"currshopname\">门店" + Tag + "1</span>", s.Get("portal/mobile/default.aspx"));
                Assert.Equal("未知的参数值：act=x", s.Get("portal/switchcity.aspx?act=x"));
            }
        }

        [Fact]
        public void MobileContactPagesGoFromCitiesToTheShopsOfACity()
        {
            // The city code is stored upper-case here and requested lower-case further down, so
            // the city lookup of city_shops must ignore case.
            string city = "C" + Tag.ToUpperInvariant();
            string a = NewShop("A", city, "城" + Tag);
            NewShop("X", "D" + Tag, "别城" + Tag);
            using (WebClientSession s = new WebClientSession())
            {
                string cities = s.Get("portal/mobile/contact/default.aspx");
                Assert.Contains("<a href=\"city_shops.aspx?cityCode=" + city + "\">城" + Tag + "</a>", cities);
                Assert.Contains("别城" + Tag, s.Get("portal/mobile/contact/cities.aspx"));

                string shops = s.Get("portal/mobile/contact/city_shops.aspx?cityCode=" + city.ToLowerInvariant());
                Assert.Contains("<a href=\"shop_view.aspx?shopcode=" + a + "\">门店" + Tag + "A</a>", shops);
                // Only shops of the requested city are listed; the other city's shop is absent.
                Assert.DoesNotContain("别城", shops);
                Assert.Contains("暂无数据", s.Get("portal/mobile/contact/city_shops.aspx?cityCode=none" + Tag));
                Assert.Equal("参数[cityCode]的值无效！", s.Get("portal/mobile/contact/city_shops.aspx"));

                Assert.Contains("<h1>门店" + Tag + "A</h1>", s.Get("portal/mobile/contact/shop_view.aspx?shopcode=" + a));
                Assert.Equal("该门店不存在或已经删除！", s.Get("portal/mobile/contact/shop_view.aspx?shopcode=none"));
            }
        }

        [Fact]
        public void MobileContactEntryGoesToTheOnlyCityWithShopsAndSkipsShopsWithoutACity()
        {
            // A shop with an empty city code must not count as a city of its own on the entry
            // page.
            NewShop("N", "", "");
            // every open shop outside the seeded shops' city is stopped for the while
            Execute("UPDATE va_Shops SET Status='9' WHERE Status='1' AND City_Code<>'330100' AND City_Code<>''");
            try
            {
                // With one city left among open shops, the entry page lists that city's shops
                // directly instead of city links.
                using (WebClientSession s = new WebClientSession())
                    Assert.Contains("<a href=\"shop_view.aspx?shopcode=001\">一号店</a>", s.Get("portal/mobile/contact/default.aspx"));
            }
            finally
            {
                // Runs in finally so that a failed assertion still reopens every shop at status
                // "9" for the other tests.
                Execute("UPDATE va_Shops SET Status='1' WHERE Status='9'");
            }
        }
    }
}
