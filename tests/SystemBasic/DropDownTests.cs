/*
 * Tests the smart drop-down pages, which answer "count|table|". The private Rows helper fetches a
 * page under DataSrc.DropDown and passes the body to DataSrc.Rows, which turns each table row into
 * its cells joined by '/', for example "code/name". Each test stores rows under unique names and
 * checks which rows the unfiltered list keeps or drops. It then repeats the query with keywords
 * and expects exactly its own rows. A search with no match answers the literal "0||".
 * get_inputcode instead answers plain text.
 */
using System.Collections.Generic;
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using Xunit;

namespace Enterprise.Tests.SystemBasic
{
    /// <summary>The smart drop-down sources of 008: "count|table|" with the rows their filter selects, narrowed by keywords.</summary>
    public class DropDownTests
    {
        /// <summary>
        /// Fetches the page and splits it with DataSrc.Rows; count receives the number that the
        /// page writes before the first '|'.
        /// </summary>
        private static List<string> Rows(WebClientSession s, string page, out int count)
        {
            return DataSrc.Rows(s.Get(DataSrc.DropDown + page), out count);
        }

        [Theory]
        [InlineData("get_employees.aspx")]
        [InlineData("get_extendcolumn_datasource.aspx")]
        public void EmployeesListTheOperatorsShopsWorkingEmployees(string page)
        {
            // The four employees share a unique name prefix and differ in one way each. Only work
            // has status 1, Is_Show "1" and shop '000' (the NewEmployee defaults); left has status
            // 2, hidden has Is_Show "0", and other belongs to shop 001.
            string name = Upms.Unique("员");
            string work = DataSrc.NewEmployee(name + "甲", "1"), left = DataSrc.NewEmployee(name + "乙", "2");
            string hidden = DataSrc.NewEmployee(name + "丙", "1", "0"), other = DataSrc.NewEmployee(name + "丁", "1", "1", "001");
            // The administrator's session is needed because these pages list the employees of the
            // operator's shop.
            using (WebClientSession s = Upms.Admin())
            {
                int count;
                List<string> rows = Rows(s, page, out count);
                Assert.Equal(rows.Count, count);
                Assert.Contains(work + "/" + name + "甲", rows);
                Assert.DoesNotContain(left + "/" + name + "乙", rows);
                Assert.DoesNotContain(hidden + "/" + name + "丙", rows);
                Assert.DoesNotContain(other + "/" + name + "丁", rows);
                // No listed row may carry the code 0000.
                Assert.DoesNotContain(rows, r => r.StartsWith("0000/"));

                // Searching for the full name of the first employee must leave exactly that row,
                // and the page's own count must agree.
                rows = Rows(s, page + "?keywords=" + name + "甲", out count);
                Assert.Equal(new[] { work + "/" + name + "甲" }, rows);
                Assert.Equal(1, count);
            }
        }

        [Fact]
        public void ExpressCompaniesListTheRunningOnes()
        {
            string name = Upms.Unique("快递");
            // UniqueNumber gives numeric codes, because the pages cast these codes to int.
            string on = DataSrc.UniqueNumber(), off = DataSrc.UniqueNumber();
            Upms.Execute("INSERT INTO va_ExpressCompanies(Company_Code,Company_Name,Status) VALUES(@p0,@p1,'1')", on, name + "甲");
            Upms.Execute("INSERT INTO va_ExpressCompanies(Company_Code,Company_Name,Status) VALUES(@p0,@p1,'2')", off, name + "乙");
            using (WebClientSession s = new WebClientSession())
            {
                int count;
                List<string> rows = Rows(s, "get_expresscompanies.aspx", out count);
                Assert.Contains(on + "/" + name + "甲", rows);
                Assert.DoesNotContain(off + "/" + name + "乙", rows);
                Assert.Equal(new[] { on + "/" + name + "甲" }, Rows(s, "get_expresscompanies.aspx?keywords=" + name + "甲", out count));
            }
        }

        [Fact]
        public void MemberLevelsListTheRunningOnesInNumericOrder()
        {
            string name = Upms.Unique("级"), offName = Upms.Unique("停");
            // numeric order puts the 7-digit "9..." before the 9-digit "1..." (text order would not)
            string high = "1" + DataSrc.UniqueNumber().Substring(1), low = "9" + DataSrc.UniqueNumber().Substring(3), off = DataSrc.UniqueNumber();
            // Worked example: if UniqueNumber returns 482615379, high becomes 182615379. If it
            // returns 731904522, low becomes "9" + "904522" = 9904522. Ascending by number then
            // puts 9904522 first.
            Upms.Execute("INSERT INTO va_MemberLevelDict(Level_Code,Level_Name,Status) VALUES(@p0,@p1,'1')", high, name + "高");
            Upms.Execute("INSERT INTO va_MemberLevelDict(Level_Code,Level_Name,Status) VALUES(@p0,@p1,'1')", low, name + "低");
            // The stopped level gets a different name prefix, so the keyword search below never
            // reaches it, whatever the status filter does.
            Upms.Execute("INSERT INTO va_MemberLevelDict(Level_Code,Level_Name,Status) VALUES(@p0,@p1,'2')", off, offName);
            using (WebClientSession s = new WebClientSession())
            {
                int count;
                List<string> rows = Rows(s, "get_memberlevels.aspx", out count);
                Assert.True(rows.IndexOf(low + "/" + name + "低") < rows.IndexOf(high + "/" + name + "高"));
                Assert.DoesNotContain(off + "/" + offName, rows);
                // The keyword name matches both running levels. They must come back low before
                // high, with a count of 2.
                Assert.Equal(new[] { low + "/" + name + "低", high + "/" + name + "高" }, Rows(s, "get_memberlevels.aspx?keywords=" + name, out count));
                Assert.Equal(2, count);
            }
        }

        [Fact]
        public void ShopsAreFoundByNameOrCode()
        {
            string code = Upms.Unique("S"), name = Upms.Unique("店");
            // The shop is stored with Status '2', and the keyword searches below still expect to
            // find it, so this list is not narrowed to status 1.
            Upms.Execute("INSERT INTO va_Shops(Shop_Code,Shop_Name,Status) VALUES(@p0,@p1,'2')", code, name);
            using (WebClientSession s = new WebClientSession())
            {
                int count;
                // The seeded head shop, with code 000, must be in the unfiltered list.
                Assert.Contains("000/总部", Rows(s, "get_shops.aspx", out count));
                Assert.Equal(new[] { code + "/" + name }, Rows(s, "get_shops.aspx?keywords=" + name, out count));
                Assert.Equal(new[] { code + "/" + name }, Rows(s, "get_shops.aspx?keywords=" + code, out count));
                // Adding quotes and an OR clause to the keywords must give an empty result, not
                // every shop.
                Assert.Equal("0||", s.Get(DataSrc.DropDown + "get_shops.aspx?keywords=" + name + "%27%20OR%20%271%27=%271"));
            }
        }

        [Fact]
        public void UnitsAreFoundByNameOrInputCodeAndNumbered()
        {
            string name = Upms.Unique("单位"), input = Upms.Unique("DW");
            Upms.Execute("INSERT INTO va_Units(Unit_Name,Input_Code) VALUES(@p0,@p1)", name + "甲", input + "A");
            Upms.Execute("INSERT INTO va_Units(Unit_Name,Input_Code) VALUES(@p0,@p1)", name + "乙", input + "B");
            using (WebClientSession s = new WebClientSession())
            {
                int count;
                // The first cell is a running number, not a stored code. It restarts for each
                // answer, so the single match of the next query is numbered 1 even though it was
                // second here.
                Assert.Equal(new[] { "1/" + name + "甲", "2/" + name + "乙" }, Rows(s, "get_units.aspx?keywords=" + name, out count));
                Assert.Equal(new[] { "1/" + name + "乙" }, Rows(s, "get_units.aspx?keywords=" + input + "B", out count));
                // A search with no match gives a zero count and an empty table.
                Assert.Equal("0||", s.Get(DataSrc.DropDown + "get_units.aspx?keywords=" + name + "丙"));
            }
        }

        [Fact]
        public void InputCodeIsTheUpperCasePinyinInitials()
        {
            using (WebClientSession s = new WebClientSession())
            {
                // Chinese characters become their upper-case pinyin initials, Latin letters are
                // upper-cased and digits are kept. In "洗发水 2" the space is dropped, which gives
                // "XFS2".
                Assert.Equal("ZW", s.Get(DataSrc.DropDown + "get_inputcode.aspx?keywords=中文"));
                Assert.Equal("XFS2", s.Get(DataSrc.DropDown + "get_inputcode.aspx?keywords=洗发水 2"));
                Assert.Equal("ABZ", s.Get(DataSrc.DropDown + "get_inputcode.aspx?keywords=ab张"));
            }
        }
    }
}
