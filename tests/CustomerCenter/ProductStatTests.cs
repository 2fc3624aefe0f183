/*
 * Tests the 020 product-stat endpoints, post_customerinfo.aspx and post_customershops.aspx, by
 * posting form fields and then reading the va_ValnonorMember tables. Register posts the company
 * fields with the Referer of an admin Entry.aspx page and parses the reply ok|RID|1 into the new
 * customer RID, which the shop posts then pass as the customerid query value. Replies are plain
 * text, ok or error, or the rendered page when the Referer, a field or the id is missing. One test
 * logs into the 019 customer centre through CustomerCenterPageTests.Login to find the registered
 * company and its shops there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Enterprise.Tests.Support;
using PRINENOR.Utils;
using Xunit;

namespace Enterprise.Tests.CustomerCenter
{
    /// <summary>020 product-stat collector: the two POST endpoints an installed product's admin entry page calls, and what they gather in 019's pages.</summary>
    public class ProductStatTests
    {
        private const string Dir = "020_DalroraProductStat/src/";
        /// <summary>
        /// Sent as request headers with the registration posts; the tests below show that without
        /// this Referer, or with another admin page as Referer, the endpoint renders its page
        /// instead of registering.
        /// </summary>
        private static readonly Dictionary<string, string> FromEntry = new Dictionary<string, string> { { "Referer", "http://shop.example/Admin/Entry.aspx" } };
        private readonly string cs = Env.ConnectionString;
        private readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        private Dictionary<string, string> Company(string name)
        {
            return new Dictionary<string, string> {
                { "productType", "会员通" }, { "companyName", name },
                { "companyPhone", "0571-7654321" }, { "companySiteUrl", "http://" + tag + ".example/" } };
        }

        private int Register(WebClientSession web, string name)
        {
            // A successful registration answers ok, the new RID and 1; the anchored pattern
            // rejects any other reply, and the assert shows the body when it fails.
            string body = web.Post(Dir + "post_customerinfo.aspx", Company(name), FromEntry);
            Match m = Regex.Match(body, "^ok\\|(\\d+)\\|1$");
            Assert.True(m.Success, body);
            return int.Parse(m.Groups[1].Value);
        }

        private object Scalar(string sql, int id)
        {
            return SQLHelper.ExecuteScalar(cs, CommandType.Text, sql, SQLHelper.MakeInParam("@ID", SqlDbType.Int, id));
        }

        [Fact]
        public void RegistrationStoresTheCustomerOncePerDay()
        {
            string name = "杭州测试公司" + tag;
            using (WebClientSession web = new WebClientSession())
            {
                int rid = Register(web, name);
                // Each stored column must equal the value Company posted.
                Assert.Equal(name, Scalar("SELECT Customer_Name FROM va_ValnonorMember_Customers WHERE RID=@ID", rid));
                Assert.Equal("http://" + tag + ".example/", Scalar("SELECT Customer_SiteUrl FROM va_ValnonorMember_Customers WHERE RID=@ID", rid));
                Assert.Equal("会员通", Scalar("SELECT Product_Type FROM va_ValnonorMember_Customers WHERE RID=@ID", rid));

                // the same company within a day
                Assert.Equal("error", web.Post(Dir + "post_customerinfo.aspx", Company(name), FromEntry));
                // The refused second post left one row, not two.
                Assert.Equal(1, (int)SQLHelper.ExecuteScalar(cs, CommandType.Text, "SELECT COUNT(*) FROM va_ValnonorMember_Customers WHERE Customer_Name=@N",
                    SQLHelper.MakeInParam("@N", SqlDbType.VarChar, name)));
            }
        }

        [Fact]
        public void RegistrationAfterADayReplacesTheCustomerAndItsShops()
        {
            using (WebClientSession web = new WebClientSession())
            {
                string name = "宁波测试公司" + tag;
                int old = Register(web, name);
                // The shop post carries no Referer header and is still answered ok.
                Assert.Equal("ok", web.Post(Dir + "post_customershops.aspx?customerid=" + old,
                    new Dictionary<string, string> { { "shopName", "一店" }, { "shopPhone", "1" }, { "shopAddress", "甲" } }));
                // Moves the customer's Last_Update_Date two days back, past the one-day window, so
                // the next registration of the same name is accepted.
                SQLHelper.ExecuteNonQuery(cs, CommandType.Text, "UPDATE va_ValnonorMember_Customers SET Last_Update_Date=@D WHERE RID=@ID",
                    SQLHelper.MakeInParam("@D", SqlDbType.DateTime, DateTime.Now.AddDays(-2)), SQLHelper.MakeInParam("@ID", SqlDbType.Int, old));

                // The re-registration gets a new RID and deletes the old customer row together
                // with its shops.
                int rid = Register(web, name);
                Assert.NotEqual(old, rid);
                Assert.Equal(0, (int)Scalar("SELECT COUNT(*) FROM va_ValnonorMember_Customers WHERE RID=@ID", old));
                Assert.Equal(0, (int)Scalar("SELECT COUNT(*) FROM va_ValnonorMember_Customers_Shops WHERE Customer_ID=@ID", old));
            }
        }

        [Fact]
        public void RegisteredCompanyIsListedWithItsShopsInTheCustomerCentre()
        {
            string name = "绍兴测试公司" + tag;
            using (WebClientSession web = new WebClientSession())
            {
                int rid = Register(web, name);
                // Several shops go in one post as |-separated lists, where the n-th name, phone
                // and address form one shop.
                Assert.Equal("ok", web.Post(Dir + "post_customershops.aspx?customerid=" + rid, new Dictionary<string, string> {
                    { "shopName", "一店" + tag + "|二店" + tag }, { "shopPhone", "111|222" }, { "shopAddress", "中山路1号|解放路2号" } }));

                // Same session, now logged into 019; the landing page is the customer list, which
                // must show the company and link to its shops page.
                CustomerCenterPageTests.Login(web, CustomerCenterPageTests.Password);
                Assert.Contains(name, web.LastBody);
                Assert.Contains("customer_shops.aspx?customerid=" + rid, web.LastBody);
                string body = web.Get("019_DalroraCustomerCenter/src/customers/customer_shops.aspx?customerid=" + rid);
                // The shop listed second in the post, 二店, must appear above 一店 on the shops page.
                Assert.True(body.IndexOf("二店" + tag) >= 0 && body.IndexOf("二店" + tag) < body.IndexOf("一店" + tag), "newest first");
            }
        }

        [Fact]
        public void RegistrationWithoutRefererOrFieldRendersThePage()
        {
            string name = "温州测试公司" + tag;
            using (WebClientSession web = new WebClientSession())
            {
                // No Referer header: the endpoint renders its page (form1) instead of a plain
                // reply.
                Assert.Contains("id=\"form1\"", web.Post(Dir + "post_customerinfo.aspx", Company(name)));
                // A Referer from an admin page other than the entry page is refused the same way.
                Assert.Contains("id=\"form1\"", web.Post(Dir + "post_customerinfo.aspx", Company(name),
                    new Dictionary<string, string> { { "Referer", "http://shop.example/admin/login.aspx" } }));
                Dictionary<string, string> noSite = Company(name);
                noSite.Remove("companySiteUrl");
                // Without companySiteUrl the post is refused too, even with the entry-page
                // Referer.
                Assert.Contains("id=\"form1\"", web.Post(Dir + "post_customerinfo.aspx", noSite, FromEntry));
            }
            // None of the three refused posts stored a customer.
            Assert.Equal(0, (int)SQLHelper.ExecuteScalar(cs, CommandType.Text, "SELECT COUNT(*) FROM va_ValnonorMember_Customers WHERE Customer_Name=@N",
                SQLHelper.MakeInParam("@N", SqlDbType.VarChar, name)));
        }

        [Fact]
        public void ShopsAreStoredOnePerNameForAKnownCustomer()
        {
            using (WebClientSession web = new WebClientSession())
            {
                int rid = Register(web, "嘉兴测试公司" + tag);
                string body = web.Post(Dir + "post_customershops.aspx?customerid=" + rid, new Dictionary<string, string> {
                    { "shopName", "总店|分店||" }, { "shopPhone", "111|222|333|" }, { "shopAddress", "中山路1号|解放路2号|x|" } });
                Assert.Equal("ok", body);
                DataTable shops = SQLHelper.ExecuteDataset(cs, CommandType.Text,
                    "SELECT Shop_Name,Shop_Phone,Shop_Address FROM va_ValnonorMember_Customers_Shops WHERE Customer_ID=@ID ORDER BY RID",
                    SQLHelper.MakeInParam("@ID", SqlDbType.Int, rid)).Tables[0];
                Assert.Equal(2, shops.Rows.Count);
                // Columns are joined in SELECT order (name, phone, address), and rows read in RID
                // order match the posted order.
                Assert.Equal("总店|111|中山路1号", string.Join("|", shops.Rows[0].ItemArray));
                Assert.Equal("分店|222|解放路2号", string.Join("|", shops.Rows[1].ItemArray));

                // an unknown customer, and no customer id at all
                Assert.Equal("error", web.Post(Dir + "post_customershops.aspx?customerid=" + (rid + 100000),
                    new Dictionary<string, string> { { "shopName", "总店" }, { "shopPhone", "1" }, { "shopAddress", "x" } }));
                // With no customerid in the query the endpoint renders its page, while an unknown
                // id, as above, is answered error.
                Assert.Contains("id=\"form1\"", web.Post(Dir + "post_customershops.aspx",
                    new Dictionary<string, string> { { "shopName", "总店" }, { "shopPhone", "1" }, { "shopAddress", "x" } }));
            }
        }
    }
}
