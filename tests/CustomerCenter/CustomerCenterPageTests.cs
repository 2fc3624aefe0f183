/*
 * Drives the 019 customer-centre pages over HTTP with WebClientSession and checks their effect in
 * the database through SQLHelper. Customers and shops are inserted directly into the va_ZenraLix
 * tables, with a per-instance tag in names and URLs so that page bodies can be searched for them.
 * Login is internal static so that ProductStatTests can log in the same way, and later requests in
 * a session rely on the login it leaves behind. The news-feed test uses a plain HttpClient and
 * checks the CORS header and the JSON body.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Text.RegularExpressions;
using Enterprise.Tests.Support;
using PRINENOR.Utils;
using Xunit;

namespace Enterprise.Tests.CustomerCenter
{
    /// <summary>019 customer centre pages over HTTP: login, customer list with delete, the news feed (its shops page: ProductStatTests).</summary>
    public class CustomerCenterPageTests
    {
        private const string Dir = "019_DalroraCustomerCenter/src/";
        internal const string Password = "<login-password>"; // the literal in customers/login.aspx.cs
        private readonly string cs = Env.ConnectionString;
        /// <summary>
        /// Eight hex characters from a fresh Guid; xUnit creates a new instance for each test, so
        /// each test gets its own tag.
        /// </summary>
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        private int AddCustomer(string name)
        {
            // Inserts and selects SCOPE_IDENTITY() in one batch; SQL Server returns that value as
            // a numeric, hence Convert.ToInt32 rather than a cast.
            object id = SQLHelper.ExecuteScalar(cs, CommandType.Text,
                "INSERT INTO va_ZenraLix_Customers(Product_Type,Customer_Name,Customer_Phone,Customer_SiteUrl,Register_Date,Last_Update_Date)VALUES(@Product_Type,@Customer_Name,@Customer_Phone,@Customer_SiteUrl,@Register_Date,@Last_Update_Date);SELECT SCOPE_IDENTITY() AS ID",
                SQLHelper.MakeInParam("@Product_Type", SqlDbType.VarChar, "会员通"),
                SQLHelper.MakeInParam("@Customer_Name", SqlDbType.VarChar, name),
                SQLHelper.MakeInParam("@Customer_Phone", SqlDbType.VarChar, "0571-1234567"),
                SQLHelper.MakeInParam("@Customer_SiteUrl", SqlDbType.VarChar, "http://" + tag + ".example/"),
                SQLHelper.MakeInParam("@Register_Date", SqlDbType.DateTime, DateTime.Now),
                SQLHelper.MakeInParam("@Last_Update_Date", SqlDbType.DateTime, DateTime.Now));
            return Convert.ToInt32(id);
        }

        private void AddShop(int customerID, string name)
        {
            SQLHelper.ExecuteNonQuery(cs, CommandType.Text,
                "INSERT INTO va_ZenraLix_CustomerShops(Customer_ID,Shop_Name,Shop_Phone,Shop_Address)VALUES(@Customer_ID,@Shop_Name,@Shop_Phone,@Shop_Address)",
                SQLHelper.MakeInParam("@Customer_ID", SqlDbType.Int, customerID),
                SQLHelper.MakeInParam("@Shop_Name", SqlDbType.VarChar, name),
                SQLHelper.MakeInParam("@Shop_Phone", SqlDbType.VarChar, "88886666"),
                SQLHelper.MakeInParam("@Shop_Address", SqlDbType.VarChar, "西湖路1号"));
        }

        private int Count(string sql, int id)
        {
            // COUNT(*) comes back as int, so a direct cast works here, unlike the identity value
            // above.
            return (int)SQLHelper.ExecuteScalar(cs, CommandType.Text, sql, SQLHelper.MakeInParam("@ID", SqlDbType.Int, id));
        }

        internal static void Login(WebClientSession web, string password)
        {
            // Loads the login page first, then posts the password field back with btnLogin as the
            // pressed button.
            web.Get(Dir + "customers/login.aspx");
            web.PostBack(new Dictionary<string, string> { { "txtPassword", password } }, "btnLogin");
        }

        [Fact]
        public void LoginChecksThePasswordAndTheListNeedsIt()
        {
            using (WebClientSession web = new WebClientSession())
            {
                // Without a login the list page sends the browser to the login page; LastUrl is
                // checked for the address that was finally reached.
                web.Get(Dir + "customers/customer_editlist.aspx");
                Assert.EndsWith("/customers/login.aspx", web.LastUrl.AbsolutePath);

                Login(web, "wrong");
                Assert.Contains("密码错误！", web.LastBody);
                Assert.EndsWith("/customers/login.aspx", web.LastUrl.AbsolutePath);

                // A right password leads on to the customer list, the page that was first asked
                // for.
                Login(web, Password);
                Assert.EndsWith("/customers/customer_editlist.aspx", web.LastUrl.AbsolutePath);
                Assert.Contains("myDataGrid", web.LastBody);
            }
        }

        [Fact]
        public void ListShowsNewestFirstAndDeleteRemovesTheCustomerAndItsShops()
        {
            string older = "老客户" + tag, newer = "新客户" + tag;
            // newer is inserted second, so the list's newest-first order must show it above older.
            int olderID = AddCustomer(older), newerID = AddCustomer(newer);
            AddShop(olderID, "门店A" + tag);
            AddShop(olderID, "门店B" + tag);
            AddShop(newerID, "门店C" + tag);

            using (WebClientSession web = new WebClientSession())
            {
                Login(web, Password);
                string body = web.LastBody;
                // Both names must appear in the body, and newer must come before older.
                Assert.True(body.IndexOf(newer) >= 0 && body.IndexOf(newer) < body.IndexOf(older), "newest first");
                Assert.Contains("customer_shops.aspx?customerid=" + olderID, body);

                // the delete button of the older customer's row (column 0)
                Match row = Regex.Match(body, "<tr[^>]*>(?:(?!</tr>).)*?" + older + ".*?</tr>", RegexOptions.Singleline);
                // Within that row, takes the name attribute of the submit input whose value is 删除;
                // the pattern expects type, name and value to appear in that order inside the tag.
                string button = Regex.Match(row.Value, "<input[^>]*type=\"submit\"[^>]*name=\"([^\"]+)\"[^>]*value=\"删除\"").Groups[1].Value;
                // The row's delete button carries a client-side confirm prompt.
                Assert.Contains("return confirm(", row.Value);
                // Posts back with no fields beyond the chosen button.
                web.PostBack(new Dictionary<string, string>(), button);

                Assert.DoesNotContain(older, web.LastBody);
                Assert.Contains(newer, web.LastBody);
            }
            // Deleting the customer also removed both of its shops, while the newer customer's one
            // shop stays.
            Assert.Equal(0, Count("SELECT COUNT(*) FROM va_ZenraLix_Customers WHERE RID=@ID", olderID));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM va_ZenraLix_CustomerShops WHERE Customer_ID=@ID", olderID));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM va_ZenraLix_CustomerShops WHERE Customer_ID=@ID", newerID));
        }

        [Fact]
        public void NewsFeedIsJsonForAnyOrigin()
        {
            using (HttpClient http = new HttpClient())
            {
                HttpResponseMessage news = http.GetAsync(Env.SiteUrl + Dir + "news/yst/news_json.aspx").Result;
                // GetValues throws when the header is absent, so this also asserts that it is
                // present; the joined value must be exactly *.
                Assert.Equal("*", string.Join(",", news.Headers.GetValues("Access-Control-Allow-Origin")));
                string json = news.Content.ReadAsStringAsync().Result.Trim();
                // Expects exactly one article, with ID 1 and this title; AddDate is only checked
                // to be a non-empty string.
                Assert.Matches("^\\[\\{\"ArticleID\":1,\"Title\":\"鹰双会员通v5.5单店旗舰版即将发布，敬请期待~\",\"AddDate\":\"[^\"]+\"\\}\\]$", json);
            }
        }
    }
}
