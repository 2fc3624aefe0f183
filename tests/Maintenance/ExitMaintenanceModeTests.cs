/*
 * Checks leaving maintenance mode: a wrong password keeps run mode 2, while the right one sets
 * mode 1 and ends the console login. The base class restores the earlier run mode after the test.
 */
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using Xunit;

namespace Enterprise.Tests.Maintenance
{
    /// <summary>exit_maintenance_mode.aspx: the password again, then run mode 1 and the session ended.</summary>
    public class ExitMaintenanceModeTests : MaintenanceModeTest
    {
        [Fact]
        public void WrongPasswordKeepsMaintenanceModeRightOneEndsIt()
        {
            using (WebClientSession s = MaintenanceConsole.Login())
            {
                s.Get(MaintenanceConsole.Pages + "exit_maintenance_mode.aspx");
                Assert.Contains("<span id=\"lblNote\">维护密码错误！</span>", s.PostBack(Upms.Fields("txtPassword", "wrong"), "btnSubmit"));
                // The mode is read from the database, and the refused exit left it at 2.
                Assert.Equal("2", MaintenanceConsole.RunMode());

                Assert.Equal("已退出维护模式！", s.PostBack(Upms.Fields("txtPassword", MaintenanceConsole.Password), "btnSubmit"));
                Assert.Equal("1", MaintenanceConsole.RunMode());
                // In mode 1 the console answers with the not-in-maintenance text instead of its
                // menu.
                Assert.Equal(MaintenanceConsole.NotInMaintenanceMode, s.Get(MaintenanceConsole.Pages + "default.aspx"));

                // the maintenance login went with it
                MaintenanceConsole.SetRunMode("2");
                s.Get(MaintenanceConsole.Pages + "default.aspx");
                // Back in mode 2, the same session is sent to the login page.
                Assert.EndsWith("/login.aspx", s.LastUrl.AbsolutePath);
            }
        }
    }
}
