/*
 * Checks the console's cache clearing through its effect on the FX admin page. That page keeps
 * working on its cached settings while the SMS_INTERFACE_ID key is hidden, until the global box
 * drops the cache and the page has to load the settings again. The file also checks that
 * fsmanage.aspx moves on to the file manager page and shows the app key and the web path.
 */
using System.Net;
using System.Text.RegularExpressions;
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using Xunit;

namespace Enterprise.Tests.Maintenance
{
    /// <summary>clear_cache.aspx (the global box drops SYSTEM_BIZCONFIG, which the FX admin page base caches) and the
    /// hand-off of fsmanage.aspx to the file manager (stand-in page fs/Default.aspx).</summary>
    public class ClearCacheAndFsManageTests : MaintenanceModeTest
    {
        private const string FxPage = "011_PRINENORFXUpgradeWeb/src/upgrade.aspx";

        /// <summary>While a settings key is renamed, loading the settings fails: a page that still answers uses the cached copy.</summary>
        private static void HideSettingsKey(bool hide)
        {
            // A true argument renames SMS_INTERFACE_ID to the hidden key, and false renames it
            // back. Renaming back when nothing is hidden matches no row and changes nothing.
            Upms.Execute("UPDATE va_Params SET ConfigKey=@p0 WHERE ConfigKey=@p1", hide ? "SMS_INTERFACE_ID_HIDDEN" : "SMS_INTERFACE_ID", hide ? "SMS_INTERFACE_ID" : "SMS_INTERFACE_ID_HIDDEN");
        }

        [Fact]
        public void GlobalBoxDropsTheCachedSystemConfigTheOtherBoxesLeaveIt()
        {
            using (WebClientSession admin = Upms.Admin())
            using (WebClientSession s = MaintenanceConsole.Login())
            {
                try
                {
                    // The first load leaves the settings in the cache.
                    admin.Get(FxPage);
                    Assert.Equal(HttpStatusCode.OK, admin.LastStatus);

                    s.Get(MaintenanceConsole.Pages + "clear_cache.aspx");
                    Assert.Contains("<span id=\"lblNote\">缓存已清除！</span>", s.PostBack(Upms.Fields("ckbPortal", "on", "ckbShop", "on"), "btnSubmit"));
                    HideSettingsKey(true);
                    admin.Get(FxPage);
                    // The portal and shop boxes leave the cached settings in place, so the page
                    // answers OK even though the key is gone.
                    Assert.Equal(HttpStatusCode.OK, admin.LastStatus);
                    HideSettingsKey(false);

                    Assert.Contains("<span id=\"lblNote\">缓存已清除！</span>", s.PostBack(Upms.Fields("ckbGlobal", "on"), "btnSubmit"));
                    HideSettingsKey(true);
                    // After the global box clears the cache, the page loads the settings again,
                    // misses the key and fails with status 500.
                    Assert.Contains("未能找到参数“SMS_INTERFACE_ID”", admin.Get(FxPage));
                    Assert.Equal(HttpStatusCode.InternalServerError, admin.LastStatus);
                }
                finally
                {
                    // Restores the key even when an assert fails, so later tests still find it.
                    HideSettingsKey(false);
                }
                admin.Get(FxPage);
                Assert.Equal(HttpStatusCode.OK, admin.LastStatus);
            }
        }

        private static string Cell(string html, string id)
        {
            // Groups[1] of a failed match is empty, so a missing cell gives an empty string.
            return WebUtility.HtmlDecode(Regex.Match(html, "<td id=\"" + id + "\">([^<]*)</td>").Groups[1].Value);
        }

        [Fact]
        public void FileManagerOpensOnTheSiteFolder()
        {
            using (WebClientSession s = MaintenanceConsole.Login())
            {
                string body = s.Get(MaintenanceConsole.Pages + "fsmanage.aspx");
                Assert.EndsWith("/" + MaintenanceConsole.Pages + "fs/Default.aspx", s.LastUrl.AbsolutePath);
                Assert.Equal("dalrora_com", Cell(body, "appKey"));
                // Trailing slashes are trimmed on both sides, so a difference in them alone
                // doesn't fail the check.
                Assert.Equal(Env.Root.TrimEnd('/'), Cell(body, "webPath").TrimEnd('/'));
            }
        }
    }
}
