/*
 * Checks the run-mode gate of the maintenance console, its password login, the menu and logout.
 * MaintenanceModeTest sets mode 2 for each test and restores the earlier mode in Dispose, so a
 * test that switches to mode 1 leaves nothing behind.
 */
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using Xunit;

namespace Enterprise.Tests.Maintenance
{
    /// <summary>The run-mode gate of 010's BasePage, the password login, the menu and logout.</summary>
    public class RunModeAndLoginTests : MaintenanceModeTest
    {
        [Fact]
        public void InRunModeOneEveryConsolePageAnswersNotInMaintenanceMode()
        {
            // This sets mode 1 after the base constructor set mode 2; the new mode holds from the
            // next request on.
            MaintenanceConsole.SetRunMode("1");
            // Even the login page is closed in mode 1.
            using (WebClientSession s = new WebClientSession())
                foreach (string page in new[] { "login", "default", "logout", "exit_maintenance_mode", "clear_cache", "sqlcmd_execute", "fsmanage" })
                    Assert.Equal(MaintenanceConsole.NotInMaintenanceMode, s.Get(MaintenanceConsole.Pages + page + ".aspx"));
        }

        [Fact]
        public void WrongPasswordIsRefusedAndTheMenuStaysClosed()
        {
            using (WebClientSession s = new WebClientSession())
            {
                s.Get(MaintenanceConsole.Pages + "default.aspx");
                // A session that hasn't logged in is sent to the login page.
                Assert.EndsWith("/login.aspx", s.LastUrl.AbsolutePath);
                Assert.Contains("<span id=\"lblNote\">维护密码错误！</span>", s.PostBack(Upms.Fields("txtPassword", "wrong"), "btnCheckPwd"));
                s.Get(MaintenanceConsole.Pages + "sqlcmd_execute.aspx");
                // A refused password leaves the session logged out, so other console pages still
                // redirect to the login page.
                Assert.EndsWith("/login.aspx", s.LastUrl.AbsolutePath);
            }
        }

        [Fact]
        public void LoginOpensTheMenuAndLogoutClosesIt()
        {
            using (WebClientSession s = MaintenanceConsole.Login())
            {
                Assert.Contains("<a href=\"sqlcmd_execute.aspx\">", s.LastBody);
                Assert.Contains("<a href=\"exit_maintenance_mode.aspx\">", s.LastBody);
                // Logout answers with a link back to the login page.
                Assert.Equal("已退出登录！<a href='login.aspx'>点此登录</a>", s.Get(MaintenanceConsole.Pages + "logout.aspx"));
                s.Get(MaintenanceConsole.Pages + "default.aspx");
                // After logout the menu redirects to the login page again.
                Assert.EndsWith("/login.aspx", s.LastUrl.AbsolutePath);
            }
        }
    }
}
