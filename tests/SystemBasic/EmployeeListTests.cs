/*
 * Tests get_employee_list, whose grid comes through an ASP.NET client callback rather than the
 * page HTML. A test opens the page as administrator and calls Search, which clicks btnSearch and
 * returns the URL it lands on, together with that page's form fields. CallBack posts those fields
 * back to that URL with a callback command and returns one page of rows. The list must be reopened
 * with s.Get before each new search, so that the postback is made from the list's form.
 */
using System.Collections.Generic;
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using Xunit;

namespace Enterprise.Tests.SystemBasic
{
    /// <summary>get_employee_list: the operator's shop's employees, searched by keywords and status, paged through the client callback.</summary>
    public class EmployeeListTests
    {
        /// <summary>
        /// Every URL that is used, including the one after a search, carries a pagesize query value
        /// that fixes the rows per callback page.
        /// </summary>
        private const string Page = DataSrc.Json + "get_employee_list.aspx";

        /// <summary>Runs the page's client callback doCallBack(arg) with the page's form fields and returns its result (after "n|").</summary>
        private static string CallBack(WebClientSession s, string page, Dictionary<string, string> form, string arg)
        {
            // "__Page" routes the callback to the page itself, and the parameter is the command,
            // such as "CompletePageTo||1" or "PageTo||2". Both keys are written into the caller's
            // dictionary, so one form can be reused for several callbacks.
            form["__CALLBACKID"] = "__Page";
            form["__CALLBACKPARAM"] = arg;
            string body = s.Post(page, form);
            // The callback body starts with a prefix that ends at the first '|', and only the text
            // after it is returned. With no '|' at all, IndexOf gives -1 and the whole body comes
            // back.
            return body.Substring(body.IndexOf('|') + 1);
        }

        /// <summary>Clicks btnSearch with the keywords and status; returns the list page it redirects to (its path and form).</summary>
        private static string Search(WebClientSession s, string keywords, string status, out Dictionary<string, string> form)
        {
            // The postback is made from the page fetched last, so the caller must have the list
            // open.
            s.PostBack(new Dictionary<string, string> { { "txtKeyWords", keywords }, { "ddlEmployeeStatus", status } }, "btnSearch");
            // The fields are read from the page reached after the click, because the callbacks
            // must post that page's form.
            form = WebClientSession.FormFields(s.LastBody);
            return s.LastUrl.PathAndQuery;
        }

        [Fact]
        public void SearchFindsTheShopsEmployeesByKeywordsAndStatusPageByPage()
        {
            string name = Upms.Unique("员");
            string first = DataSrc.NewEmployee(name + "甲", "1"), second = DataSrc.NewEmployee(name + "乙", "1");
            string firstName = name + "甲", secondName = name + "乙";
            string left = DataSrc.NewEmployee(name + "丙", "2"), hidden = DataSrc.NewEmployee(name + "丁", "1", "0");
            string other = DataSrc.NewEmployee(name + "戊", "1", "1", "001");
            // Swaps the two working employees, with their names, so that first holds the lower
            // numeric code. The assertions below expect the lower code on page 1 and the higher on
            // page 2.
            if (int.Parse(first) > int.Parse(second)) { string t = first; first = second; second = t; t = firstName; firstName = secondName; secondName = t; }
            using (WebClientSession s = Upms.Admin())
            {
                // A page size of 1 splits the two working matches across two callback pages.
                s.Get(Page + "?pagesize=1");
                // The status drop-down opens with value 1 (在职) selected, matching the working-only
                // first list.
                Assert.Contains("<option selected=\"selected\" value=\"1\">在职</option>", s.LastBody);

                // 查询：关键词 + 状态“在职”，每页1行
                Dictionary<string, string> form;
                string url = Search(s, name, "1", out form);
                Assert.Contains("issearch=1", url);
                Assert.Contains("pagesize=1", url);
                // "CompletePageTo||1" returns the first page with its pager. The total of 2
                // records and 2 pages shows that the left, hidden and other-shop employees are
                // excluded.
                string page1 = CallBack(s, url, form, "CompletePageTo||1");
                Assert.Contains("<td>" + first + "</td><td>" + firstName + "</td>", page1);
                Assert.DoesNotContain(second, page1);
                Assert.Contains("doCallBack('PageTo||2')", page1);
                Assert.Contains("共2条记录，2页", page1);

                string page2 = CallBack(s, url, form, "PageTo||2");
                Assert.Contains("<td>" + second + "</td><td>" + secondName + "</td><td></td><td>在职</td>", page2);
                Assert.DoesNotContain(first, page2);
                // Across both pages, the hidden employee and the employee of shop 001 never
                // appear.
                Assert.DoesNotContain(hidden, page1 + page2);
                Assert.DoesNotContain(other, page1 + page2);

                // 状态“离职”
                s.Get(url);
                // The Get just before this reloads the list, so this search posts back a fresh
                // form.
                url = Search(s, name, "2", out form);
                string leftPage = CallBack(s, url, form, "CompletePageTo||1");
                Assert.Contains("<td>" + left + "</td><td>" + name + "丙</td><td></td><td>离职</td>", leftPage);
                Assert.DoesNotContain(first, leftPage);

                s.Get(url);
                // An empty status means any status. The name plus "无" matches no employee, so the
                // callback returns the no-records message.
                url = Search(s, name + "无", "", out form);
                Assert.Contains("没有找到符合查询条件的记录", CallBack(s, url, form, "CompletePageTo||1"));
            }
        }

        [Fact]
        public void TheFirstListShowsWorkingEmployeesOnlyAndOtherActsNeedIDs()
        {
            string name = Upms.Unique("员");
            string work = DataSrc.NewEmployee(name + "甲", "1"), left = DataSrc.NewEmployee(name + "乙", "2");
            using (WebClientSession s = Upms.Admin())
            {
                // A page size of 1000 lets the new working employee land on the first page even
                // among many other rows.
                s.Get(Page + "?pagesize=1000");
                Dictionary<string, string> form = WebClientSession.FormFields(s.LastBody);
                string list = CallBack(s, Page + "?pagesize=1000", form, "CompletePageTo||1");
                Assert.Contains("<td>" + work + "</td>", list);
                Assert.DoesNotContain("<td>" + left + "</td>", list);
                // The employee with code 0000 is kept out of the list.
                Assert.DoesNotContain("<td>0000</td>", list);

                // A delete command with an empty id list is refused. The callback answers with an
                // "ERROR|" prefix and a message naming the ids parameter.
                Assert.Equal("ERROR|参数[ids]的长度为0!", CallBack(s, Page + "?pagesize=1000", form, "Del|$shop|1"));
            }
        }
    }
}
