using System;
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using Xunit;

namespace Enterprise.Tests.Maintenance
{
    /// <summary>Page paths, the run mode and the password login of the maintenance console (009 over 010's page bases).</summary>
    public static class MaintenanceConsole
    {
        public const string Pages = "009_PRINENORFXMaintenance/src/";
        public const string Password = "maint123";
        public const string NotInMaintenanceMode = "系统未开启维护模式！";

        /// <summary>010's BasePage loads the settings on every request, so a new mode holds from the next request on.</summary>
        public static void SetRunMode(string mode)
        {
            Upms.Execute("UPDATE va_Params SET ConfigValue=@p0 WHERE ConfigKey='SYSTEM_RUN_MODE'", mode);
        }

        public static string RunMode()
        {
            return Convert.ToString(Upms.Scalar("SELECT ConfigValue FROM va_Params WHERE ConfigKey='SYSTEM_RUN_MODE'"));
        }

        /// <summary>A session logged in through login.aspx (the console must be open).</summary>
        public static WebClientSession Login()
        {
            WebClientSession s = new WebClientSession();
            s.Get(Pages + "login.aspx");
            s.PostBack(Upms.Fields("txtPassword", Password), "btnCheckPwd");
            Assert.EndsWith("/" + Pages + "default.aspx", s.LastUrl.AbsolutePath);
            return s;
        }
    }

    /// <summary>Base of the tests that need the console open: run mode 2 while each test runs, the mode before it again after it.</summary>
    public abstract class MaintenanceModeTest : IDisposable
    {
        private readonly string _modeBefore = MaintenanceConsole.RunMode();

        protected MaintenanceModeTest()
        {
            MaintenanceConsole.SetRunMode("2");
        }

        public void Dispose()
        {
            MaintenanceConsole.SetRunMode(_modeBefore);
        }
    }
}
