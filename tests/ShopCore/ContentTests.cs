/*
 * Exercises the content business objects against the database. Each test creates rows whose names
 * carry Tag and reads their IDs back through GetDataList filters, because most Add calls do not
 * hand back the new key. It then drives the updates and checks each delete twice: first refused
 * while something still depends on the row (a lock, child categories, articles, ads, zones or link
 * items), then accepted once those are gone. Deletes of articles and ads are also shown to remove
 * image files placed beforehand with MakeFile. The last test calls the status and yes/no
 * converters and the article title formatter directly, with no database.
 */
using System;
using System.IO;
using System.Web.UI.WebControls;
using PRINENOR.Modules.Shop.Core.Business.CM;
using PRINENOR.Modules.Shop.Core.Models.CM;
using Xunit;
using AdInfo = PRINENOR.Modules.Portal.Core.Models.CM.AdInfo;
using AdZoneCategoryInfo = PRINENOR.Modules.Portal.Core.Models.CM.AdZoneCategoryInfo;
using AdZoneInfo = PRINENOR.Modules.Portal.Core.Models.CM.AdZoneInfo;
using ArticleInfo = PRINENOR.Modules.Portal.Core.Models.CM.ArticleInfo;
using FriendlinkCategoryInfo = PRINENOR.Modules.Portal.Core.Models.CM.FriendlinkCategoryInfo;
using FriendlinkItemInfo = PRINENOR.Modules.Portal.Core.Models.CM.FriendlinkItemInfo;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>017 content: articles and their category tree, ads with zones and zone categories, friend links.</summary>
    public class ContentTests : ShopTestBase
    {
        [Fact]
        public void ArticleStatusLockHitsAndImage()
        {
            // Article.Add returns only success and a message, so the new ID is found afterwards by
            // filtering on the title, which Tag makes distinct.
            Article bus = new Article();
            string err;
            Assert.True(bus.Add(new ArticleInfo { Title = "标题" + Tag, Content = "正文", Status = "1", Is_Locked = "0", Create_Date = DateTime.Now }, out err), err);
            int id = Convert.ToInt32(bus.GetDataList("Title='标题" + Tag + "'", "Article_ID").Rows[0]["Article_ID"]);

            Assert.True(bus.UpdateStatus(id.ToString(), "2"));
            // Two hit updates on a fresh article end with Hits equal to 2, so each call adds one
            // starting from zero.
            Assert.True(bus.UpdateHits(id));
            Assert.True(bus.UpdateHits(id));
            Assert.True(bus.UpdateImage(id.ToString(), "a" + Tag + ".jpg"));
            Assert.True(bus.UpdateLockedStatus(id.ToString(), "1"));
            ArticleInfo a = bus.GetEntity(id);
            // The five fields are compared as one array so a single failure shows them all.
            // Content is included to prove that the single-column updates left the other columns
            // alone.
            Assert.Equal(new object[] { "2", 2, "a" + Tag + ".jpg", "1", "正文" }, new object[] { a.Status, a.Hits, a.Article_Image, a.Is_Locked, a.Content });

            // With Is_Locked set to "1", Delete returns false and puts a message mentioning the
            // lock into err.
            Assert.False(bus.Delete(id, out err));
            Assert.Contains("锁定", err);

            // A file with the article's image name is placed in both the s and l image folders, so
            // the delete below can be shown to remove both sizes.
            string s = MakeFile("/resources/shop/cm/article/images/s", "a" + Tag + ".jpg"), l = MakeFile("/resources/shop/cm/article/images/l", "a" + Tag + ".jpg");
            // The article has to be unlocked first, or Delete would be refused as above.
            Assert.True(bus.UpdateLockedStatus(id.ToString(), "0"));
            Assert.True(bus.Delete(id, out err), err);
            Assert.False(File.Exists(s) || File.Exists(l));
            // After deletion GetEntity still returns an object, whose Article_ID is 0, rather than
            // null.
            Assert.Equal(0, bus.GetEntity(id).Article_ID);
        }

        [Fact]
        public void ArticleCategoryTreeThroughTheProcedures()
        {
            ArticleCategory bus = new ArticleCategory();
            int root, child;
            string err;
            // Unlike Article.Add, ArticleCategory.Add hands the new ID back through an out
            // parameter.
            Assert.True(bus.Add(new ArticleCategoryInfo { Category_Name = "新闻" + Tag }, out root, out err), err);
            Assert.True(bus.Add(new ArticleCategoryInfo { Category_Name = "公告" + Tag, Parent_ID = root }, out child, out err), err);
            // The same name is refused even at root level while it exists as a child. The failed
            // call can overwrite child, so the ID is read again by name.
            Assert.False(bus.Add(new ArticleCategoryInfo { Category_Name = "公告" + Tag }, out child, out err));
            child = Convert.ToInt32(bus.GetDataList("Category_Name='公告" + Tag + "'", "Category_ID").Rows[0]["Category_ID"]);

            // The path lists the IDs from the root down, framed and separated by bars; for root 5
            // and child 9 it would be "|5|9|".
            Assert.Equal("|" + root + "|" + child + "|", bus.GetEntity(child).Category_Path);
            // IsLastNode is 0 while the root has a child and becomes 1 once that child is deleted,
            // as checked further down.
            Assert.Equal(0, bus.GetEntity(root).IsLastNode);
            DropDownList ddl = new DropDownList();
            // The text "全部" with value "" becomes item 0, so the root lands at index 1 and the
            // child at index 2.
            bus.GetDropdownList(ddl, bus.GetDataList("Category_ID IN (" + root + "," + child + ")", "Category_ID"), "全部", "");
            // The child's text is indented with full-width spaces and a ├ marker, so this exact
            // string depends on the child's depth.
            Assert.Equal("　　　　├公告" + Tag, ddl.Items[2].Text);

            // An article placed in the child blocks deleting the child, and the child in turn
            // blocks deleting the root.
            Assert.True(new Article().Add(new ArticleInfo { Title = "文" + Tag, Category_ID = child, Create_Date = DateTime.Now }, out err), err);
            Assert.False(bus.Delete(child, out err));
            Assert.False(bus.Delete(root, out err));

            // The article is removed without checking the result; the child delete that follows is
            // what must succeed.
            new Article().Delete(Convert.ToInt32(new Article().GetDataList("Title='文" + Tag + "'", "Article_ID").Rows[0]["Article_ID"]), out err);
            Assert.True(bus.Delete(child, out err), err);
            Assert.Equal(1, bus.GetEntity(root).IsLastNode);
            Assert.True(bus.Delete(root, out err), err);
        }

        [Fact]
        public void AdsSitInZonesThatSitInCategories()
        {
            AdZoneCategory cats = new AdZoneCategory();
            AdZone zones = new AdZone();
            Ad ads = new Ad();
            string err;
            Assert.True(cats.Add(new AdZoneCategoryInfo { Category_Name = "首页" + Tag }, out err), err);
            // A second zone category with the same name is refused.
            Assert.False(cats.Add(new AdZoneCategoryInfo { Category_Name = "首页" + Tag }, out err));
            int catID = Convert.ToInt32(cats.GetDataList("Category_Name='首页" + Tag + "'", "Category_ID").Rows[0]["Category_ID"]);
            Assert.True(zones.Add(new AdZoneInfo { Category_ID = catID, Zone_Name = "横幅" + Tag }, out err), err);
            int zoneID = Convert.ToInt32(zones.GetDataList("Zone_Name='横幅" + Tag + "'", "Zone_ID").Rows[0]["Zone_ID"]);

            Assert.True(ads.Add(new AdInfo { Zone_ID = zoneID, Ad_Name = "一" + Tag, Ad_FilePath = "a" + Tag + ".jpg", Ad_BeginTime = DateTime.Now, Ad_EndTime = DateTime.Now.AddDays(7), Add_Time = DateTime.Now }, out err), err);
            // The second ad has no Ad_FilePath, so its delete has no file to remove.
            Assert.True(ads.Add(new AdInfo { Zone_ID = zoneID, Ad_Name = "二" + Tag, Ad_BeginTime = DateTime.Now, Ad_EndTime = DateTime.Now.AddDays(7), Add_Time = DateTime.Now }, out err), err);
            var rows = ads.GetDataList("Zone_ID=" + zoneID, "Order_Index").Rows;
            // Order_Index is numbered within the zone in the order of adding, starting at 1.
            Assert.Equal(new[] { 1, 2 }, new[] { Convert.ToInt32(rows[0]["Order_Index"]), Convert.ToInt32(rows[1]["Order_Index"]) });
            int ad1 = Convert.ToInt32(rows[0]["Ad_ID"]), ad2 = Convert.ToInt32(rows[1]["Ad_ID"]);
            Assert.Equal(ad1 + 1, ad2);
            Assert.True(ads.UpdateHits(ad1));
            // One UpdateHits call takes Ad_Hits from 0 to 1.
            Assert.Equal(1, ads.GetEntity(ad1).Ad_Hits);

            // A zone that still holds ads cannot be deleted, and the message mentions ads; its
            // category is likewise refused while the zone exists.
            Assert.False(zones.Delete(zoneID, out err));
            Assert.Contains("广告", err);
            Assert.False(cats.Delete(catID, out err));

            // The file carries ad1's Ad_FilePath, so deleting ad1 must remove it.
            string file = MakeFile("/resources/shop/cm/ad", "a" + Tag + ".jpg");
            Assert.True(ads.Delete(ad1, out err), err);
            Assert.False(File.Exists(file));
            // The objects are deleted in reverse order of creation, so that each delete happens
            // after its dependants are gone.
            Assert.True(ads.Delete(ad2, out err), err);
            Assert.True(zones.Delete(zoneID, out err), err);
            Assert.True(cats.Delete(catID, out err), err);
        }

        [Fact]
        public void FriendLinksSitInCategories()
        {
            FriendlinkCategory cats = new FriendlinkCategory();
            FriendlinkItem items = new FriendlinkItem();
            string err;
            Assert.True(cats.Add(new FriendlinkCategoryInfo { Category_Name = "合作" + Tag, LinkType = "1" }, out err), err);
            // A duplicate category name is refused even though LinkType is left at its default.
            Assert.False(cats.Add(new FriendlinkCategoryInfo { Category_Name = "合作" + Tag }, out err));
            int catID = Convert.ToInt32(cats.GetDataList("Category_Name='合作" + Tag + "'", "Category_ID").Rows[0]["Category_ID"]);
            Assert.True(items.Add(new FriendlinkItemInfo { Category_ID = catID, LinkItem_Name = "链接" + Tag, LinkItem_Url = "http://example.com/", Status = "1", Create_Date = DateTime.Now }, out err), err);
            // The category holds only this one item, so filtering by Category_ID finds it.
            int itemID = Convert.ToInt32(items.GetDataList("Category_ID=" + catID, "LinkItem_ID").Rows[0]["LinkItem_ID"]);

            Assert.True(items.UpdateStatus(itemID.ToString(), "2"));
            Assert.Equal("2", items.GetEntity(itemID).Status);
            // A category that still has link items cannot be deleted, and the message names them.
            Assert.False(cats.Delete(catID, out err));
            Assert.Contains("链接项", err);
            Assert.True(items.Delete(itemID, out err), err);
            Assert.True(cats.Delete(catID, out err), err);
        }

        [Fact]
        public void ConvertersGiveThePlainTextWithoutShowColorAndPassNullThrough()
        {
            // The portal status converter gives plain text without colour and wraps text in a grey
            // font tag with colour. A null value comes back as null with or without colour, and
            // both YesNo converters pass null through as well.
            Assert.Equal(new[] { "正常", "<font color='#aaaaaa'>停用</font>", null, null, null, null },
                new[] { PRINENOR.Modules.Portal.Core.Enums.DictDataStatus.Converter.Convert_Value_ToText("1", false), PRINENOR.Modules.Portal.Core.Enums.DictDataStatus.Converter.Convert_Value_ToText("2", true),
                    PRINENOR.Modules.Portal.Core.Enums.DictDataStatus.Converter.Convert_Value_ToText(null), PRINENOR.Modules.Portal.Core.Enums.DictDataStatus.Converter.Convert_Value_ToText(null, true),
                    PRINENOR.Modules.Portal.Core.Enums.YesNo.Converter.Convert_Value_ToText(null), PRINENOR.Modules.Shop.Core.Enums.YesNo.Converter.Convert_Value_ToText(null) });
            // The common converter accepts "1" and also "Enabled", colouring the second green. It
            // returns null for null but "" for an empty string, and the operator type converter
            // maps "1" with no colour.
            Assert.Equal(new[] { "正常", "<font color='green'>正常</font>", null, "", "会员" },
                new[] { PRINENOR.BizComponents.CommonEntities.Enums.DictDataStatusConverter.Convert_Value_ToText("1", false), PRINENOR.BizComponents.CommonEntities.Enums.DictDataStatusConverter.Convert_Value_ToText("Enabled", true),
                    PRINENOR.BizComponents.CommonEntities.Enums.DictDataStatusConverter.Convert_Value_ToText(null), PRINENOR.BizComponents.CommonEntities.Enums.DictDataStatusConverter.Convert_Value_ToText("", true),
                    PRINENOR.BizComponents.CommonEntities.Enums.BasicData.OperatorTypeConverter.Convert_Value_ToText("1", false) });
            // With flag "1" the title formatter returns exactly the flag-"0" result wrapped in a
            // highlight span; both calls use the same text and length 5.
            Assert.Equal("<span class=\"highlight\">" + PRINENOR.Modules.Shop.Core.Helpers.ArticleHelper.ArticleTitle_Format("ABCDEFGHIJ", 5, "0") + "</span>", PRINENOR.Modules.Shop.Core.Helpers.ArticleHelper.ArticleTitle_Format("ABCDEFGHIJ", 5, "1"));
            // The home-page converter maps "1" to a green yes.
            Assert.Equal("<font color='green'>是</font>", PRINENOR.Modules.Shop.Core.Enums.ProductCategory.Converter.IsShowInHomepageConverter.Convert_Value_ToText("1", true));
        }
    }
}
