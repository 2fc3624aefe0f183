/*
 * Creates portal content through the business classes and checks that the home page, the item list
 * pages and the article view render it. The content covers navigation items, ads, article
 * categories and articles, charge item categories, products, teachers and friend links. First
 * gives a low order index so a new record sorts to the top of lists ordered by Order_Index. Top10
 * repeats the top-ten query used by controls that list the oldest rows first, so those checks
 * expect whatever rows that query returns rather than this test's records. The home page test also
 * checks that the mobile-only nav item and the expired ad stay off it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Enterprise.Tests.Support;
using PRINENOR.Modules.Portal.Core.Business.Basic;
using PRINENOR.Modules.Portal.Core.Business.CM;
using PRINENOR.Modules.Portal.Core.Business.Commodity;
using PRINENOR.Modules.Portal.Core.Models.Basic;
using PRINENOR.Modules.Portal.Core.Models.CM;
using PRINENOR.Modules.Portal.Core.Models.Commodity;
using PRINENOR.Utils;
using Xunit;
using static Enterprise.Tests.UPMS.Upms;

namespace Enterprise.Tests.Portal
{
    /// <summary>Job 10: each library control (015) renders its data on the page that shows it.</summary>
    public class LibraryControlTests : PortalWeb
    {
        //An order index before every earlier one (lists ordered by Order_Index show it first)
        private static int First()
        {
            // Ticks/10000 is milliseconds, and taking it modulo 1,000,000,000 keeps the value
            // within int range. For example, a millisecond count ending in …1,234,567,890 gives
            // 234,567,890 and returns -234,567,890. Later calls give smaller values only within
            // one 10^9 ms cycle (about 11.6 days), and two calls in the same millisecond give
            // equal values.
            return -(int)(DateTime.Now.Ticks / 10000 % 1000000000);
        }

        //The first rows of a table as the control's query takes them (for lists ordered oldest first)
        private static List<string> Top10(string column, string table, string filter, string orderBy)
        {
            List<string> names = new List<string>();
            // Column, table, filter and order are joined into the SQL text as given, and each call
            // here passes literal strings. dr[0] is the single selected column.
            foreach (DataRow dr in SQLHelper.ExecuteDataset(Cs, CommandType.Text, "SELECT TOP 10 " + column + " FROM " + table + " WHERE " + filter + " ORDER BY " + orderBy).Tables[0].Rows)
                names.Add(dr[0].ToString());
            return names;
        }

        [Fact]
        public void TheHomePageShowsNavAdsArticlesItemsTeachersAndLinks()
        {
            string err;
            NavMenuItemInfo pcNav = new NavMenuItemInfo { Site_Type = "1", Item_Type = "1", Item_Name = "电脑导航" + Tag, Item_Link = "/portal/" + Tag, Status = "1" };
            // The PC item (Site_Type 1) must appear on the home page with its link. The Site_Type
            // 2 item must appear only on the mobile home page.
            Assert.True(new NavMenuItem().Add(pcNav, out err), err);
            Assert.True(new NavMenuItem().Add(new NavMenuItemInfo { Site_Type = "2", Item_Type = "1", Item_Name = "手机导航" + Tag, Item_Link = "/m", Status = "1" }, out err), err);

            // Both ads use Zone_ID 1. If GetEntity finds no zone with that ID (Zone_ID comes back
            // 0), a zone is added first.
            if (new AdZone().GetEntity(1).Zone_ID == 0)
                Assert.True(new AdZone().Add(new AdZoneInfo { Zone_Name = "首页" + Tag }, out err), err);
            AdInfo ad = new AdInfo { Zone_ID = 1, Ad_Name = "在投" + Tag, Ad_BeginTime = DateTime.Now.AddDays(-1), Ad_EndTime = DateTime.Now.AddDays(1), Add_Time = DateTime.Now };
            Assert.True(new Ad().Add(ad, out err), err);
            new Ad().UpdateOrderIndex(ad.Ad_ID, First());
            AdInfo expired = new AdInfo { Zone_ID = 1, Ad_Name = "过期" + Tag, Ad_BeginTime = DateTime.Now.AddDays(-3), Ad_EndTime = DateTime.Now.AddDays(-1), Add_Time = DateTime.Now };
            Assert.True(new Ad().Add(expired, out err), err);
            // The expired ad is given one less than the live one, so it sorts first and would show
            // up if the date filter let it through.
            new Ad().UpdateOrderIndex(expired.Ad_ID, First() - 1);

            int category = NewArticleCategory("栏目" + Tag, 0);
            // The category is moved to the top so the home page's category control includes it.
            new ArticleCategory().UpdateOrderIndex(category, First());
            NewArticle("新闻" + Tag, category);

            NewChargeItemCategory("0" + Tag, "项目类" + Tag, "|0" + Tag + "|", "1");
            ProductInfo product = new ProductInfo { Product_Name = "商品" + Tag, Status = "2", Create_Date = DateTime.Now };
            // This product is not asserted by name. The home page is checked against the Top10
            // product names instead.
            Assert.True(new Product().Add(product, new List<string>(), new List<int>(), out err), err);

            TeacherCategoryInfo teacherCategory = new TeacherCategoryInfo { Category_Name = "师类" + Tag };
            Assert.True(new TeacherCategory().Add(teacherCategory, out err), err);
            Assert.True(new Teacher().Add(new TeacherInfo { Teacher_Name = "师" + Tag, Category_ID = teacherCategory.Category_ID, Status = "2", Add_Date = DateTime.Now }, out err), err);

            Assert.True(new FriendlinkItem().Add(new FriendlinkItemInfo { LinkItem_Name = "友链" + Tag, LinkItem_Url = "http://127.0.0.1:1/", Status = "2", Create_Date = DateTime.Now }, out err), err);
            // The link's ID is read back by name and then used to move the link to the top.
            new FriendlinkItem().UpdateOrderIndex(Convert.ToInt32(Scalar("SELECT LinkItem_ID FROM va_Portal_FriendLinkItems WHERE LinkItem_Name=@p0", "友链" + Tag)), First());

            using (WebClientSession s = new WebClientSession())
            {
                // The site root lands on /portal/default.aspx, which is served as UTF-8 HTML.
                string home = s.Get("");
                Assert.Equal("/portal/default.aspx", s.LastUrl.AbsolutePath);
                Assert.Equal("text/html; charset=utf-8", s.LastContentType);
                Assert.Contains("<a href=\"/portal/" + Tag + "\" target=\"_self\">电脑导航" + Tag + "</a>", home);
                Assert.DoesNotContain("手机导航" + Tag, home);
                // The expected text reproduces the newline that the ad control emits after its
                // div.
                Assert.Contains("<div class=\"ad\">\n<a href=\"/portal/ad_click.aspx?adID=" + ad.Ad_ID + "\" target=\"_blank\">在投" + Tag + "</a>", home);
                Assert.DoesNotContain("过期" + Tag, home);
                Assert.Contains("<a href=\"article_list.aspx?categoryID=" + category + "\" target=\"_blank\">栏目" + Tag + "</a>", home);
                Assert.Contains("<a href='article_view.aspx?articleID=" + Scalar("SELECT Article_ID FROM va_Portal_CM_Articles WHERE Title=@p0", "新闻" + Tag) + "' target='_blank'>新闻" + Tag + "</a>", home);
                Assert.Contains("<a href=\"item_list_fromShop.aspx?categoryID=0" + Tag + "\" target=\"_blank\">项目类" + Tag + "</a>", home);
                // Each name from these oldest-first queries must appear on the page as link text,
                // whichever rows they happen to be.
                foreach (string name in Top10("Product_Name", "va_Portal_Products", "Status='2'", "Product_ID ASC"))
                    Assert.Contains(">" + name + "</a>", home);
                foreach (string name in Top10("Category_Name", "va_Portal_TeacherCategories", "1>0", "Order_Index ASC,Category_ID ASC"))
                    Assert.Contains(">" + name + "</a>", home);
                foreach (string name in Top10("Teacher_Name", "va_Portal_Teachers", "Status='2'", "RID ASC"))
                    Assert.Contains(">" + name + "</a>", home);
                Assert.Contains("<a href=\"http://127.0.0.1:1/\" target=\"_blank\">友链" + Tag + "</a>", home);

                Assert.Contains("手机导航" + Tag, s.Get("portal/mobile/default.aspx"));
            }
        }

        [Fact]
        public void ListAndViewPagesShowTheirCategoryItemAndArticleControls()
        {
            string err;
            int root; 
            Assert.True(new ProductCategory().Add(new ProductCategoryInfo { Category_Name = "根类" + Tag }, out root, out err), err);
            new ProductCategory().UpdateOrderIndex(root, First());
            Assert.True(new Product().Add(new ProductInfo { Product_Name = "本地" + Tag, ProductCategory_ID = root, Status = "2", Create_Date = DateTime.Now }, new List<string>(), new List<int>(), out err), err);
            NewChargeItemCategory("0" + Tag, "门店类" + Tag, "|0" + Tag + "|", "1");
            NewChargeItem("0" + Tag, "门店项" + Tag, "0" + Tag);
            int article = NewArticle("标题" + Tag, NewArticleCategory("文类" + Tag, 0));

            using (WebClientSession s = new WebClientSession())
            {
                string local = s.Get("portal/item_list_fromLocal.aspx");
                Assert.Contains("<a href=\"item_list_fromLocal.aspx?categoryID=" + root + "\" target=\"_self\">根类" + Tag + "</a>", local);
                foreach (string name in Top10("Product_Name", "va_Portal_Products", "Status='2'", "Product_ID ASC"))
                    Assert.Contains(">" + name + "</a>", local.Substring(local.IndexOf("<ul class=\"items\">")));

                string shop = s.Get("portal/item_list_fromShop.aspx");
                Assert.Contains("<a href=\"item_list_fromShop.aspx?categoryID=0" + Tag + "\" target=\"_self\">门店类" + Tag + "</a>", shop);
                // The query takes status 1 items released to the portal whose Item_Type is not 2,
                // in RID order.
                foreach (string name in Top10("Item_Name", "va_ChargeItems", "Status='1' AND Is_ReleasedToPortal='1' AND Item_Type<>'2'", "RID ASC"))
                    Assert.Contains(">" + name + "</a>", shop.Substring(shop.IndexOf("<ul class=\"items\">")));

                Assert.Contains("<span class=\"title\">标题" + Tag + "</span>", s.Get("portal/article_view.aspx?articleID=" + article));
            }
        }
    }
}
