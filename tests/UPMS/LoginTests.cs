/*
 * Checks the login flow. Upms.Login opens a protected page, asserts the redirect to Login.aspx,
 * then posts the user ID and password. A good login returns to the page first asked for, and the
 * session stays logged in for later pages. A wrong password, an unknown user and a frozen user are
 * each refused with a message.
 */
using Enterprise.Tests.Support;
using Xunit;

namespace Enterprise.Tests.UPMS
{
    /// <summary>The login page that Passport.Login() sends to, and the page check of BasePage.</summary>
    public class LoginTests
    {
        [Fact]
        public void PageOpenedWithoutLoginGoesToLoginAndReturnsAfterIt()
        {
            using (WebClientSession s = new WebClientSession())
            {
                // After the posted login, the session must end on the page first asked for, not on
                // the login page.
                string body = Upms.Login(s, "administrator", Upms.AdminPassword, "RoleEditList.aspx");
                Assert.EndsWith("/" + Upms.Pages + "RoleEditList.aspx", s.LastUrl.AbsolutePath);
                Assert.Contains("角色管理", body);
                // the login is kept (cookie ticket) for the next page
                Assert.Contains("添加模块", s.Get(Upms.Pages + "ModuleEdit.aspx"));
            }
        }

        [Fact]
        public void WrongPasswordUnknownUserAndFrozenUserAreRefused()
        {
            string userID = Upms.NewUser(Upms.NewRole());
            using (WebClientSession s = new WebClientSession())
            {
                Assert.Contains("用户名或密码错误！", Upms.Login(s, "administrator", "wrong"));
                Assert.Contains("用户名或密码错误！", Upms.Login(s, Upms.Unique("nobody"), "pwd123"));
                // NewUser creates users in State 1. Setting State to 2 makes the correct password
                // get the frozen message instead of a login.
                Upms.Execute("UPDATE ys_UPMS_Users SET [State]=2 WHERE UserID=@p0", userID);
                Assert.Contains("该帐号已被冻结或关闭！", Upms.Login(s, userID, "pwd123"));
                // A protected page still redirects to Login.aspx, which shows that none of the
                // three attempts left the session logged in.
                s.Get(Upms.Pages + "RoleEditList.aspx");
                Assert.EndsWith("Login.aspx", s.LastUrl.AbsolutePath);
            }
        }
    }
}
