/*
 * Tests the HotKeywords object against the database, using filters on Tag to see only the rows
 * this run made. Add gives keywords consecutive Order_Index values, Update rewrites link and
 * search count, and a second Delete of the same RID fails. Take counts a search of a known word
 * and inserts an unknown word with a count of 1.
 */
using System.Data;
using System.Linq;
using PRINENOR.Modules.Shop.Core.Business.Operation;
using PRINENOR.Modules.Shop.Core.Models.Operation;
using Xunit;

namespace Enterprise.Tests.ShopCore
{
    /// <summary>017 hot search words: kept by the shop in order, counted as members search.</summary>
    public class HotKeywordsTests : ShopTestBase
    {
        private readonly HotKeywords bus;

        // made after the base sets the shop's connection string, which each data object copies when made
        public HotKeywordsTests()
        {
            bus = new HotKeywords();
        }

        [Fact]
        public void KeywordsAreAddedInOrderUpdatedListedAndDeleted()
        {
            string err, f = "Keywords_Content LIKE '%" + Tag + "%'";
            HotKeywordsInfo first = new HotKeywordsInfo { Keywords_Type = "1", Keywords_Content = "手机" + Tag, Keywords_Link = "/search?k=1", Link_OpenType = "1" };
            HotKeywordsInfo second = new HotKeywordsInfo { Keywords_Type = "1", Keywords_Content = "电脑" + Tag, Link_OpenType = "2" };
            Assert.True(bus.Add(first, out err), err);
            Assert.True(bus.Add(second, out err), err);
            HotKeywordsInfo[] list = bus.GetList(f, "Order_Index ASC").ToArray();
            Assert.Equal(new[] { first.Keywords_Content, second.Keywords_Content }, list.Select(k => k.Keywords_Content));
            // Two adds in a row get consecutive Order_Index values.
            Assert.Equal(list[0].Order_Index + 1, list[1].Order_Index);

            HotKeywordsInfo k1 = bus.GetEntity(list[0].RID);
            k1.Keywords_Link = "/search?k=2";
            k1.Keywords_SearchCnt = 7;
            Assert.True(bus.Update(k1, out err), err);
            // Link_OpenType keeps its first value of "1", because the update started from the
            // loaded entity.
            Assert.Equal(new object[] { "/search?k=2", 7, "1" }, new object[] { bus.GetEntity(k1.RID).Keywords_Link, bus.GetEntity(k1.RID).Keywords_SearchCnt, bus.GetEntity(k1.RID).Link_OpenType });

            Assert.True(bus.Delete(k1.RID, out err));
            // The row is already gone, so deleting it again returns false.
            Assert.False(bus.Delete(k1.RID, out err));
            Assert.Equal(1, bus.GetDataListCnt(f));
        }

        [Fact]
        public void TakeCountsASearchAndAddsAnUnknownWord()
        {
            string word = "耳机" + Tag, f = "Keywords_Content='" + word + "'";
            // The first Take of an unknown word inserts it with count 1, an empty link and the
            // type passed in.
            Assert.True(bus.Take(word, "1"));
            DataTable rows = bus.GetDataList(f, null);
            Assert.Equal(new object[] { 1, 1, "", "1" }, new object[] { rows.Rows.Count, rows.Rows[0]["Keywords_SearchCnt"], rows.Rows[0]["Keywords_Link"], rows.Rows[0]["Keywords_Type"] });
            Assert.True(bus.Take(word, "1"));
            Assert.True(bus.Take(word, "1"));
            // Three Takes leave a single row with a count of 3.
            Assert.Equal(3, bus.GetList(f, null).Single().Keywords_SearchCnt);
        }
    }
}
