/*
 * Exercises the portal content business classes against the database: articles, the article
 * category tree, ads inside zones inside zone categories, friend links inside categories, and
 * teachers inside categories. Each test creates its own rows with Tag appended to every name, then
 * reads them back through the entity, list, count, paging and top-N methods. Deletes run child
 * before parent, because each parent delete is expected to fail while children remain. Where a
 * record names an image or attachment, the test takes paths from MakeFile before deleting and
 * asserts afterwards that none of them exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web.UI.WebControls;
using Enterprise.Tests.ShopCore;
using PRINENOR.Modules.Portal.Core.Business.CM;
using PRINENOR.Modules.Portal.Core.Models.CM;
using Xunit;

namespace Enterprise.Tests.PortalCore
{
    /// <summary>013 content: articles and their category tree, ads in zones and zone categories, friend links, teachers.</summary>
    public class ContentTests : ShopTestBase
    {
        /// <summary>
        /// Article.Add reports success but not the new key, so the ID is read back by exact title.
        /// Titles must therefore be unique within the table, which the Tag suffix gives.
        /// </summary>
        private int AddArticle(string title, int categoryID)
        {
            string err;
            // Content is built from the title so later asserts can check that Update and GetList
            // carry it through unchanged.
            Assert.True(new Article().Add(new ArticleInfo { Title = title, Category_ID = categoryID, Content = "正文" + title, Status = "1", Is_Locked = "0", Create_Date = DateTime.Now }, out err), err);
            return Convert.ToInt32(new Article().GetDataList("Title='" + title + "'", "Article_ID").Rows[0]["Article_ID"]);
        }

        [Fact]
        public void ArticlesAreListedCountedUpdatedAndLockedAgainstDelete()
        {
            Article bus = new Article();
            int id = AddArticle("甲" + Tag, 0), id2 = AddArticle("乙" + Tag, 0);
            string err;

            ArticleInfo a = bus.GetEntity(id);
            a.Summary = "摘要" + Tag;
            a.Attachment = "f" + Tag + ".txt";
            Assert.True(bus.Update(a, out err), err);
            Assert.True(bus.UpdateStatus(id.ToString(), "2"));
            // Hits and Attachment_Download_Cnt each start at zero on a new article, so after one
            // call each they both read 1.
            Assert.True(bus.UpdateHits(id));
            Assert.True(bus.UpdateAttachmentDownloadCnt(id));
            Assert.True(bus.UpdateImage(id.ToString(), "a" + Tag + ".jpg"));
            a = bus.GetEntity(id);
            Assert.Equal(new object[] { "摘要" + Tag, "2", 1, 1, "a" + Tag + ".jpg", "正文甲" + Tag }, new object[] { a.Summary, a.Status, a.Hits, a.Attachment_Download_Cnt, a.Article_Image, a.Content });

            // The filter ends on Tag, so only the two articles made here match and the count is
            // exactly 2.
            string filter = "Title LIKE '%" + Tag + "'";
            Assert.Equal(2, bus.GetDataListCnt(filter));
            // With IDs ascending, GetDataList(2, 1, ...) returns id2, so the arguments act as page
            // 2 of size 1. Read as page size 2, it would return id in row 0 instead.
            Assert.Equal(id2, Convert.ToInt32(bus.GetDataList(2, 1, filter, "Article_ID ASC").Rows[0]["Article_ID"]));
            // Top 1 by descending ID is id2, so the second insert received the larger ID.
            Assert.Equal(id2, Convert.ToInt32(bus.GetTopXDataList(1, filter, "Article_ID DESC").Rows[0]["Article_ID"]));
            List<ArticleInfo> list = bus.GetList(filter, "Article_ID ASC");
            Assert.Equal(new object[] { id, "正文甲" + Tag, 1 }, new object[] { list[0].Article_ID, list[0].Content, list[0].Attachment_Download_Cnt });

            Assert.True(bus.UpdateLockedStatus(id.ToString(), "1"));
            Assert.False(bus.Delete(id, out err));
            Assert.Contains("锁定", err);
            // Both image paths use the file name set by UpdateImage, one under the s folder and
            // one under the l folder; a successful Delete is expected to remove both.
            string s = MakeFile("/resources/portal/cm/article/images/s", "a" + Tag + ".jpg"), l = MakeFile("/resources/portal/cm/article/images/l", "a" + Tag + ".jpg");
            Assert.True(bus.UpdateLockedStatus(id.ToString(), "0"));
            Assert.True(bus.Delete(id, out err), err);
            Assert.False(File.Exists(s) || File.Exists(l));
            // For a missing ID, GetEntity returns an empty entity with Article_ID 0 rather than
            // null, and a second Delete of the same ID fails.
            Assert.Equal(0, bus.GetEntity(id).Article_ID);
            Assert.False(bus.Delete(id, out err));
            Assert.True(bus.Delete(id2, out err), err);
        }

        [Fact]
        public void ArticleCategoryTreeKeepsPathLevelAndLeafFlagThroughTheProcedures()
        {
            ArticleCategory bus = new ArticleCategory();
            int a, b, c;
            string err;
            // Add hands back the new category ID through its out parameter; a root category leaves
            // Parent_ID at its default.
            Assert.True(bus.Add(new ArticleCategoryInfo { Category_Name = "新闻" + Tag }, out a, out err), err);
            Assert.True(bus.Add(new ArticleCategoryInfo { Category_Name = "公告" + Tag }, out b, out err), err);
            Assert.True(bus.Add(new ArticleCategoryInfo { Category_Name = "通知" + Tag, Parent_ID = a }, out c, out err), err);
            Assert.False(bus.Add(new ArticleCategoryInfo { Category_Name = "通知" + Tag }, out c, out err));
            Assert.Contains("已经存在", err);
            c = bus.GetList("Category_Name='通知" + Tag + "'", "Category_ID")[0].Category_ID;

            ArticleCategoryInfo ci = bus.GetEntity(c);
            // Category_Path lists the ancestors, then the category itself, between bars: with a=7
            // and c=9 it is "|7|9|". Level 2 means one step below a root. IsLastNode is 1 for a
            // leaf, and a drops to 0 once it has a child.
            Assert.Equal(new object[] { "|" + a + "|" + c + "|", 2, 1 }, new object[] { ci.Category_Path, ci.Category_Level, (int)ci.IsLastNode });
            Assert.Equal(0, bus.GetEntity(a).IsLastNode);
            // Matching "|a|" anywhere in the path selects a and every descendant of a; sorting by
            // level puts a first.
            Assert.Equal(new[] { a, c }, bus.GetList("Category_Path LIKE '%|" + a + "|%'", "Category_Level ASC").ConvertAll(x => x.Category_ID).ToArray());
            DropDownList ddl = new DropDownList();
            // Item 0 is the "全部" entry and item 1 is a. Item 2 is c, whose level 2 yields the
            // full-width indent and branch prefix before its name.
            bus.GetDropdownList(ddl, bus.GetDataList("Category_ID IN (" + a + "," + c + ")", "Category_ID"), "全部", "");
            Assert.Equal("　　　　├通知" + Tag, ddl.Items[2].Text);

            // Update takes the entity plus its previous parent and name. Moving a is refused,
            // because a still has a child and is not a leaf.
            Assert.False(bus.Update(bus.GetEntity(a), b, "新闻" + Tag, out err));
            Assert.Contains("不是末级分类", err);
            ci.Parent_ID = b;
            ci.Category_Name = "通告" + Tag;
            // Given a as the old parent, Update recomputes c's path under b and resets both leaf
            // flags: a becomes a leaf again and b stops being one.
            Assert.True(bus.Update(ci, a, "通知" + Tag, out err), err);
            ci = bus.GetEntity(c);
            Assert.Equal(new object[] { "|" + b + "|" + c + "|", "通告" + Tag, 1, 0 }, new object[] { ci.Category_Path, ci.Category_Name, (int)bus.GetEntity(a).IsLastNode, (int)bus.GetEntity(b).IsLastNode });

            int article = AddArticle("文" + Tag, c);
            // A category holding an article cannot be deleted, and neither can b while it holds
            // child c. Removing the article, then c, makes b a leaf again.
            Assert.False(bus.Delete(c, out err));
            Assert.Contains("文章", err);
            Assert.False(bus.Delete(b, out err));
            Assert.True(new Article().Delete(article, out err), err);
            Assert.True(bus.Delete(c, out err), err);
            Assert.Equal(1, bus.GetEntity(b).IsLastNode);
            // By now a and b are both leaves with no articles, so they delete in either order.
            foreach (int id in new[] { a, b })
                Assert.True(bus.Delete(id, out err), err);
            Assert.False(bus.ExistsByID(a));
        }

        [Fact]
        public void AdsSitInZonesThatSitInCategoriesAndCountTheirHits()
        {
            AdZoneCategory cats = new AdZoneCategory();
            AdZone zones = new AdZone();
            Ad ads = new Ad();
            string err;
            Assert.True(cats.Add(new AdZoneCategoryInfo { Category_Name = "首页" + Tag }, out err), err);
            // Zone category names are unique, so the repeated Add fails.
            Assert.False(cats.Add(new AdZoneCategoryInfo { Category_Name = "首页" + Tag }, out err));
            int catID = Convert.ToInt32(cats.GetDataList("Category_Name='首页" + Tag + "'", "Category_ID").Rows[0]["Category_ID"]);
            Assert.True(zones.Add(new AdZoneInfo { Category_ID = catID, Zone_Name = "横幅" + Tag, DefaultAd = "z" + Tag + ".jpg" }, out err), err);
            int zoneID = zones.GetList("Zone_Name='横幅" + Tag + "'", "Zone_ID")[0].Zone_ID;

            foreach (string name in new[] { "一", "二" })
                Assert.True(ads.Add(new AdInfo { Zone_ID = zoneID, Ad_Name = name + Tag, Ad_FilePath = "a" + Tag + name + ".jpg", Ad_Link = "http://example.com/", Ad_State = "1", Ad_BeginTime = DateTime.Now, Ad_EndTime = DateTime.Now.AddDays(7), Add_Time = DateTime.Now }, out err), err);
            // Order_Index is assigned 1, 2 in insertion order within the zone, and the two ads get
            // consecutive IDs.
            DataTable rows = ads.GetDataList("Zone_ID=" + zoneID, "Order_Index");
            Assert.Equal(new[] { 1, 2 }, new[] { Convert.ToInt32(rows.Rows[0]["Order_Index"]), Convert.ToInt32(rows.Rows[1]["Order_Index"]) });
            int ad1 = Convert.ToInt32(rows.Rows[0]["Ad_ID"]), ad2 = Convert.ToInt32(rows.Rows[1]["Ad_ID"]);
            Assert.Equal(ad1 + 1, ad2);

            Assert.True(ads.UpdateHits(ad1));
            // Raising ad1 to Order_Index 5 makes it the top row under "Order_Index DESC". Its
            // Ad_Hits reads 1 after the single UpdateHits.
            Assert.True(ads.UpdateOrderIndex(ad1, 5));
            AdInfo top = ads.ConvertDataRowToEntity(ads.GetTopXDataList(1, "Zone_ID=" + zoneID, "Order_Index DESC").Rows[0]);
            Assert.Equal(new object[] { ad1, 1, "http://example.com/" }, new object[] { top.Ad_ID, top.Ad_Hits, top.Ad_Link });
            AdInfo ad = ads.GetEntity(ad2);
            ad.Ad_Name = "改" + Tag;
            Assert.True(ads.Update(ad, out err), err);
            Assert.Equal("改" + Tag, ads.GetEntity(ad2).Ad_Name);

            // Nothing cascades: a zone that still has ads fails with an ad message, and a category
            // that still has a zone fails too.
            Assert.False(zones.Delete(zoneID, out err));
            Assert.Contains("广告", err);
            Assert.False(cats.Delete(catID, out err));

            // The ad file is named by ad1's Ad_FilePath and the zone file by DefaultAd; each is
            // expected to vanish with its own record's delete.
            string file = MakeFile("/resources/portal/cm/ad", "a" + Tag + "一.jpg"), zoneFile = MakeFile("/resources/portal/cm/adzone", "z" + Tag + ".jpg");
            Assert.True(ads.Delete(ad1, out err), err);
            Assert.False(File.Exists(file));
            Assert.True(ads.Delete(ad2, out err), err);
            Assert.True(zones.Delete(zoneID, out err), err);
            Assert.False(File.Exists(zoneFile));
            Assert.True(cats.Delete(catID, out err), err);
            Assert.False(cats.ExistsByID(catID));
        }

        [Fact]
        public void FriendLinksSitInCategories()
        {
            FriendlinkCategory cats = new FriendlinkCategory();
            FriendlinkItem items = new FriendlinkItem();
            string err;
            Assert.True(cats.Add(new FriendlinkCategoryInfo { Category_Name = "合作" + Tag, LinkType = "1" }, out err), err);
            // The duplicate name fails even though LinkType is left unset, so only the name is
            // checked.
            Assert.False(cats.Add(new FriendlinkCategoryInfo { Category_Name = "合作" + Tag }, out err));
            int catID = Convert.ToInt32(cats.GetDataList("Category_Name='合作" + Tag + "'", "Category_ID").Rows[0]["Category_ID"]);
            Assert.True(items.Add(new FriendlinkItemInfo { Category_ID = catID, LinkItem_Name = "链接" + Tag, LinkItem_Url = "http://example.com/", LinkItem_Image = "l" + Tag + ".png", Status = "1", Create_Date = DateTime.Now }, out err), err);
            // Add returns no ID; the new category holds only this item, so row 0 of the top-5 list
            // is it.
            int itemID = Convert.ToInt32(items.GetTopXDataList(5, "Category_ID=" + catID, "Order_Index").Rows[0]["LinkItem_ID"]);

            FriendlinkItemInfo item = items.GetEntity(itemID);
            item.LinkItem_Url = "http://example.org/";
            Assert.True(items.Update(item, out err), err);
            Assert.True(items.UpdateStatus(itemID.ToString(), "2"));
            Assert.Equal(new object[] { "2", "http://example.org/" }, new object[] { items.GetEntity(itemID).Status, items.GetEntity(itemID).LinkItem_Url });
            // A category that still has link items cannot be deleted, and err mentions the links.
            Assert.False(cats.Delete(catID, out err));
            Assert.Contains("链接", err);

            // The item's LinkItem_Image file is expected to be removed by the item's Delete.
            string file = MakeFile("/resources/portal/cm/friendlink", "l" + Tag + ".png");
            Assert.True(items.Delete(itemID, out err), err);
            Assert.False(File.Exists(file));
            Assert.True(cats.Delete(catID, out err), err);
        }

        [Fact]
        public void TeachersSitInCategoriesAndAreListedByPage()
        {
            TeacherCategory cats = new TeacherCategory();
            Teacher bus = new Teacher();
            string err;
            Assert.True(cats.Add(new TeacherCategoryInfo { Category_Name = "技师" + Tag }, out err), err);
            Assert.False(cats.Add(new TeacherCategoryInfo { Category_Name = "技师" + Tag }, out err));
            // A new teacher category gets an Order_Index equal to its own Category_ID.
            TeacherCategoryInfo cat = cats.ConvertDataRowToEntity(cats.GetTopXDataList(1, "Category_Name='技师" + Tag + "'", "Category_ID").Rows[0]);
            Assert.Equal(cat.Category_ID, cat.Order_Index);

            foreach (string name in new[] { "张", "李" })
                Assert.True(bus.Add(new TeacherInfo { Category_ID = cat.Category_ID, Teacher_Name = name + Tag, Teacher_Sex = "M", Teacher_Photo = name + Tag + ".jpg", Status = "1", Add_Date = DateTime.Now }, out err), err);
            // Teacher names are unique regardless of category: the duplicate fails even with no
            // Category_ID.
            Assert.False(bus.Add(new TeacherInfo { Teacher_Name = "张" + Tag, Add_Date = DateTime.Now }, out err));
            Assert.Contains("已经存在", err);

            string filter = "Category_ID=" + cat.Category_ID;
            Assert.Equal(2, bus.GetDataListCnt(filter));
            // Page 2 of size 1 ordered by RID yields the second teacher added, "李".
            int second = Convert.ToInt32(bus.GetDataList(2, 1, filter, "RID ASC").Rows[0]["RID"]);
            TeacherInfo t = bus.GetEntity(second);
            Assert.Equal("李" + Tag, t.Teacher_Name);
            t.BeGoodAt = "推拿";
            Assert.True(bus.Update(t, out err), err);
            Assert.True(bus.UpdateStatus(second.ToString(), "2"));
            Assert.Equal(new object[] { "推拿", "2" }, new object[] { bus.GetEntity(second).BeGoodAt, bus.GetEntity(second).Status });

            // The photo name exists under both the s and src folders; Delete is expected to remove
            // both copies.
            string[] files = { MakeFile("/resources/portal/cm/teacher/s", "李" + Tag + ".jpg"), MakeFile("/resources/portal/cm/teacher/src", "李" + Tag + ".jpg") };
            Assert.True(bus.Delete(second, out err), err);
            Assert.False(File.Exists(files[0]) || File.Exists(files[1]));
            Assert.False(bus.ExistsByID(second));

            cat.Category_Name = "名师" + Tag;
            // Category Update takes the entity plus its previous name; the rename then shows in
            // GetEntity.
            Assert.True(cats.Update(cat, "技师" + Tag, out err), err);
            Assert.Equal("名师" + Tag, cats.GetEntity(cat.Category_ID).Category_Name);
        }
    }
}
