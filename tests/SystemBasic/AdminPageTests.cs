/*
 * Checks the admin page base over HTTP using WebClientSession and the Upms helpers. Each test uses
 * its own session, so cookies and login state do not carry from one test to another.
 */
using System.Collections.Generic;
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using Xunit;

namespace Enterprise.Tests.SystemBasic
{
    /// <summary>The FX admin page base: UPMS login for anonymous requests, the page privilege check, an admin page that renders.</summary>
    public class AdminPageTests
    {
        [Fact]
        public void AnAnonymousRequestGoesToTheUpmsLoginAndComesBack()
        {
            using (WebClientSession s = new WebClientSession())
            {
                s.Get(DataSrc.DropDown + "get_employees.aspx?keywords=x");
                // The anonymous request was redirected to the login page, and ReturnURL carries
                // the original path and query URL-encoded.
                Assert.Equal("/022_DalroraUPMSWeb/src/Login.aspx", s.LastUrl.AbsolutePath);
                Assert.Contains("ReturnURL=%2f008_PRINENORBizComponentsSystemBasic%2fsrc%2fsmartdropdownlist_datasrc%2fget_employees.aspx%3fkeywords%3dx", s.LastUrl.Query);

                // Posts the login form scraped from the redirected page. The site then redirects
                // back to the original request, whose body for these keywords is "0||".
                string body = s.PostBack(new Dictionary<string, string> { { "txtUserID", "administrator" }, { "txtPassword", Upms.AdminPassword } }, "btnSubmit");
                Assert.EndsWith("/smartdropdownlist_datasrc/get_employees.aspx", s.LastUrl.AbsolutePath);
                Assert.Equal("0||", body);
            }
        }

        [Fact]
        public void AUserWithoutThePagesPrivilegeIsRefused()
        {
            string userID = Upms.NewUser(Upms.NewRole());
            using (WebClientSession s = new WebClientSession())
            {
                Upms.Login(s, userID, "pwd123");
                // The refusal comes back as the page body starting with the message, not as a
                // redirect.
                Assert.StartsWith("权限不足", s.Get(DataSrc.Json + "get_numCaculator.aspx"));
            }
        }

        [Fact]
        public void NumberCalculatorRendersForTheAdministrator()
        {
            using (WebClientSession s = Upms.Admin())
            {
                string body = s.Get(DataSrc.Json + "get_numCaculator.aspx");
                Assert.Equal(System.Net.HttpStatusCode.OK, s.LastStatus);
                // The form posts to itself by relative path, which is what PostBack resolves
                // against the last URL.
                Assert.Contains("<form method=\"post\" action=\"get_numCaculator.aspx\" id=\"Form1\">", body);
                Assert.Contains("数字计算器", body);
            }
        }
    }
}
