/*
 * Checks the gift shop pages that open without a login, using anonymous sessions: the home page
 * with its category control, the gift list with its filters and pager, the gift view and the
 * notice. Each test stores its own categories and gifts through GiftShopSite. Gift names are made
 * unique by the category code, so other tests' gifts on the same pages don't disturb the checks.
 */
using System.Text.RegularExpressions;
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using Xunit;

namespace Enterprise.Tests.GiftShop
{
    /// <summary>The gift shop's open pages: home, gift list (category, keywords, paging), category control, gift view, notice.</summary>
    public class GiftListTests
    {
        [Fact]
        public void HomeShowsTheGiftListFilteredByCategoryAndKeywords()
        {
            // Codes starting with "0" sort before the other tests' categories: the control lists the first ten open ones
            string open = GiftShopSite.NewCategory("分类", "1", "0"), closed = GiftShopSite.NewCategory("停用", "2", "0");
            int towel = GiftShopSite.NewGift(open, "毛巾" + open, 120, 5), cup = GiftShopSite.NewGift(open, "水杯" + open, 80, 3);
            GiftShopSite.NewGift(closed, "雨伞" + closed, 60, 1);
            using (WebClientSession s = new WebClientSession())
            {
                string home = s.Get(GiftShopSite.Pages);
                // Each home row links to the gift view by shop gift ID and shows the gift's points
                // and stock.
                Assert.Contains("<a href=\"gift_view.aspx?shopgiftid=" + towel + "\">毛巾" + open + "</a></td><td>120 积分</td><td>库存 5</td>", home);
                // The umbrella in the closed category still appears in the home list; only the
                // category control leaves the closed category out.
                Assert.Contains("雨伞" + closed, home);
                Assert.Contains("<a href=\"gift_list.aspx?categoryCode=" + open + "\" target=\"_self\">", home);
                Assert.DoesNotContain("categoryCode=" + closed + "\"", home);
                // The control lists between one and ten categories.
                Assert.InRange(Regex.Matches(home, "<li>").Count, 1, 10);

                string list = s.Get(GiftShopSite.Pages + "gift_list.aspx?categoryCode=" + open);
                Assert.Contains("毛巾" + open, list);
                Assert.Contains("shopgiftid=" + cup + "\"", list);
                Assert.DoesNotContain("雨伞" + closed, list);

                // The keyword is escaped because it is Chinese; together with the category it
                // narrows the list to the cup.
                list = s.Get(GiftShopSite.Pages + "gift_list.aspx?categoryCode=" + open + "&keywords=" + System.Uri.EscapeDataString("水杯"));
                Assert.Contains("水杯" + open, list);
                Assert.DoesNotContain("毛巾" + open, list);

                // A keyword that matches nothing gives the no-data text.
                Assert.Contains("暂无数据", s.Get(GiftShopSite.Pages + "gift_list.aspx?categoryCode=" + open + "&keywords=none"));

                // the points range: 120 to 120 lists the towel and not the cup
                list = s.PostBack(new System.Collections.Generic.Dictionary<string, string> { { "txtMinPrice", "120" }, { "txtMaxPrice", "120" } }, "btnSearch");
                Assert.Contains("毛巾" + open, list);
                Assert.DoesNotContain("水杯" + open, list);
            }
        }

        [Fact]
        public void TheListPagesTwentyGiftsAPage()
        {
            string category = GiftShopSite.NewCategory("分页");
            // Stores 21 gifts with points 1 to 21 and names 礼品01 to 礼品21, one more than a page
            // holds.
            for (int i = 1; i <= 21; i++)
                GiftShopSite.NewGift(category, "礼品" + i.ToString("00") + category, i, 1);
            using (WebClientSession s = new WebClientSession())
            {
                string first = s.Get(GiftShopSite.Pages + "gift_list.aspx?categoryCode=" + category);
                Assert.Equal(20, Regex.Matches(first, "gift_view.aspx").Count);
                // The first page starts at 礼品21, which leaves 礼品01, the first one stored, as the
                // 21st gift.
                Assert.Contains("礼品21" + category, first);
                Assert.DoesNotContain("礼品01" + category, first);
                // The pager links to the second page by categoryCode and Page.
                Assert.Contains("gift_list.aspx?categoryCode=" + category + "&Page=2\"", first);

                string second = s.Get(GiftShopSite.Pages + "gift_list.aspx?categoryCode=" + category + "&Page=2");
                // Page 2 holds the one remaining gift.
                Assert.Equal(1, Regex.Matches(second, "gift_view.aspx").Count);
                Assert.Contains("礼品01" + category, second);
            }
        }

        [Fact]
        public void GiftViewShowsTheGiftAndRefusesAnUnknownOne()
        {
            string category = GiftShopSite.NewCategory("详情");
            int gift = GiftShopSite.NewGift(category, "台灯" + category, 300, 7);
            using (WebClientSession s = new WebClientSession())
            {
                string view = s.Get(GiftShopSite.Pages + "gift_view.aspx?shopgiftid=" + gift);
                Assert.Contains("<h1>台灯" + category + "</h1>", view);
                Assert.Contains("所需积分：300 库存：7", view);
                // The view's add-to-cart link carries productID and quantity, the fields that
                // gift_addtocart.aspx takes.
                Assert.Contains("productID=" + gift + "&quantity=", view);

                // An unknown shop gift ID gets only the not-found text as its answer.
                Assert.Equal("该记录不存在或已经删除!", s.Get(GiftShopSite.Pages + "gift_view.aspx?shopgiftid=999999"));
                // Deleting the base gift row while the shop gift row remains makes the view refuse
                // the gift too, so the view needs both rows.
                Upms.Execute("DELETE FROM va_Gifts WHERE Item_Code=(SELECT Item_Code FROM va_GiftShop_Gifts WHERE RID=@p0)", gift);
                Assert.Equal("该记录不存在或已经删除!", s.Get(GiftShopSite.Pages + "gift_view.aspx?shopgiftid=" + gift));
            }
        }

        [Fact]
        public void NoticeShowsTheGiftShopNotice()
        {
            // Upms.Unique gives a fresh text, so the check can't pass on a notice that was stored
            // before.
            string text = "公告" + Upms.Unique("");
            // The notice page shows the GIFTSHOP_NOTICE setting inside a div.
            Upms.Execute("UPDATE va_Params2 SET ConfigValue=@p0 WHERE ConfigKey='GIFTSHOP_NOTICE'", text);
            using (WebClientSession s = new WebClientSession())
                Assert.Contains("<div>" + text + "</div>", s.Get(GiftShopSite.Pages + "notice.aspx"));
        }
    }
}
