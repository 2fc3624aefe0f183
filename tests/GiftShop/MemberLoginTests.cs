/*
 * Follows a visitor from a member page to the member login and back. A wrong password or an
 * unknown member ID keeps the visitor on the login page. The right one returns to the page first
 * asked for, and a direct login with no page to return to lands on the portal.
 */
using System.Collections.Generic;
using Enterprise.Tests.Support;
using Xunit;

namespace Enterprise.Tests.GiftShop
{
    /// <summary>The member login that member pages send a visitor to, and the current-member control.</summary>
    public class MemberLoginTests
    {
        [Fact]
        public void AMemberPageSendsAVisitorToTheLoginAndOpensAfterIt()
        {
            // The member is stored but not logged in.
            string memberID = GiftShopSite.NewMember();
            using (WebClientSession s = new WebClientSession())
            {
                Assert.Contains("<a href=\"/mycenter/login.aspx?ReturnURL=", s.Get(GiftShopSite.Pages + "gift_list.aspx"));
                // Login opens settle.aspx, checks the move to the login page and posts the wrong
                // password.
                GiftShopSite.Login(s, memberID, "wrong", "settle.aspx");
                Assert.Equal(GiftShopSite.LoginPage, s.LastUrl.AbsolutePath);
                Assert.Contains("会员编号或密码错误！", s.LastBody);
                // An unknown member ID gets the same message as a wrong password.
                s.PostBack(new Dictionary<string, string> { { "txtMemberID", memberID + "X" }, { "txtPassword", GiftShopSite.Password } }, "btnSubmit");
                Assert.Contains("会员编号或密码错误！", s.LastBody);

                s.PostBack(new Dictionary<string, string> { { "txtMemberID", memberID }, { "txtPassword", GiftShopSite.Password } }, "btnSubmit");
                Assert.Equal("/" + GiftShopSite.Pages + "settle.aspx", s.LastUrl.AbsolutePath);
                Assert.Contains("兑换礼品", s.LastBody);
                Assert.Contains("共 0 种礼品", s.Get(GiftShopSite.Pages + "shoppingcart.aspx"));
                // The current-member control shows the ID and the name NewMember stored.
                Assert.Contains("会员：" + memberID + " 会员" + memberID, s.Get(GiftShopSite.Pages + "gift_list.aspx"));
            }
            using (WebClientSession s = new WebClientSession())
            {
                s.Get(GiftShopSite.LoginPage);
                s.PostBack(new Dictionary<string, string> { { "txtMemberID", memberID }, { "txtPassword", GiftShopSite.Password } }, "btnSubmit");
                // Logged in without a ReturnURL, the member lands on the portal.
                Assert.Equal("/portal/default.aspx", s.LastUrl.AbsolutePath);
            }
        }
    }
}
