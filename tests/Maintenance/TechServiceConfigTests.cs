/*
 * Checks the maintenance console's technical-service settings page against the va_Params rows
 * behind it. The _saved initialiser reads all five keys before the test body runs. Tests then
 * change those rows directly or through the page's act= posts, and Dispose writes every saved
 * value back. xUnit builds a fresh instance for each test, so the snapshot and its restore wrap
 * every test on its own. The date range is stored TripleDes-encrypted and is compared after
 * decryption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using PRINENOR.Utils;
using Xunit;

namespace Enterprise.Tests.Maintenance
{
    /// <summary>system_techservice_config.aspx: the stored service period and messages, saving the four keys,
    /// and its own (second-level, MD5) password. Each test puts the keys it touches back.</summary>
    public class TechServiceConfigTests : IDisposable
    {
        private const string Page = MaintenanceConsole.Pages + "system_techservice_config.aspx";
        /// <summary>
        /// Four of these are the settings the save writes. The fifth, the page password, is kept
        /// here so that the password change is undone too.
        /// </summary>
        private static readonly string[] Keys = { "TECHNICALSERVICE_DATE_RANGE", "TECHNICALSERVICE_EXPIRING_NOTEMSG", "TECHNICALSERVICE_EXPIRED_NOTEMSG", "TECHNICALSERVICE_EXPIRED_SYSTEMLIMIT", "TECHNICALSERVICE_CONFIG_PWD" };
        /// <summary>
        /// This runs when the instance is built, which is before the test method and before any
        /// change it makes.
        /// </summary>
        private readonly Dictionary<string, string> _saved = Keys.ToDictionary(k => k, Value);

        private static string Value(string key)
        {
            // Convert.ToString turns a null or DBNull result into an empty string, so a missing
            // key is snapshotted as empty. SetValue's UPDATE then matches no row for that key.
            return Convert.ToString(Upms.Scalar("SELECT ConfigValue FROM va_Params WHERE ConfigKey=@p0", key));
        }

        private static void SetValue(string key, string value)
        {
            Upms.Execute("UPDATE va_Params SET ConfigValue=@p0 WHERE ConfigKey=@p1", value, key);
        }

        public void Dispose()
        {
            // Every key is written back, including keys the test never changed. That does no harm,
            // because each value written is the one read at construction.
            foreach (KeyValuePair<string, string> k in _saved)
                SetValue(k.Key, k.Value);
        }

        [Fact]
        public void PageShowsTheStoredPeriodMessagesAndLimit()
        {
            string msg = Upms.Unique("即将到期");
            // The range is stored as begin~end encrypted with TripleDes. The page must decrypt it
            // and split it into its two date boxes.
            SetValue("TECHNICALSERVICE_DATE_RANGE", SecurityHelper.Encrypt("2030-02-03~2031-04-05", CryptProvider.TripleDes));
            SetValue("TECHNICALSERVICE_EXPIRING_NOTEMSG", msg);
            SetValue("TECHNICALSERVICE_EXPIRED_SYSTEMLIMIT", "2");
            // This is a bare session with no maintenance login, unlike the SQL command tests.
            using (WebClientSession s = new WebClientSession())
            {
                // FormFields reads the initial values out of the returned HTML, so each assertion
                // checks what the page filled in.
                Dictionary<string, string> form = WebClientSession.FormFields(s.Get(Page));
                Assert.Equal("2030-02-03", form["txtBeginDate"]);
                Assert.Equal("2031-04-05", form["txtEndDate"]);
                Assert.Equal(msg, form["txtExpiringNoteMsg"]);
                Assert.Equal("2", form["ddlSystemLimit"]);
            }
        }

        [Fact]
        public void SaveWritesTheFourKeysAndRefusesBadDates()
        {
            using (WebClientSession s = new WebClientSession())
            {
                // Each save posts all five form fields to ?act=save and returns the plain response
                // body, which is either ok or an error text.
                Func<string, string, string> save = (begin, end) => s.Post(Page + "?act=save", Upms.Fields(
                    "txtBeginDate", begin, "txtEndDate", end, "txtExpiringNoteMsg", "快到期了", "txtExpiredNoteMsg", "已到期", "ddlSystemLimit", "0"));

                Assert.Equal("“起始日期”格式错误.", save("not a date", "2031-01-01"));
                Assert.Equal("“起始日期”不能晚于“截至日期”.", save("2031-01-01", "2030-01-01"));
                // The stored range still equals the snapshot after both refusals, so neither a bad
                // begin date nor a reversed range wrote anything.
                Assert.Equal(_saved["TECHNICALSERVICE_DATE_RANGE"], Value("TECHNICALSERVICE_DATE_RANGE"));

                Assert.Equal("ok", save("2030-01-01", "2031-01-01"));
                // The accepted save stores 2030-01-01~2031-01-01 encrypted. Decrypting it gives
                // back exactly the begin~end text that was posted.
                Assert.Equal("2030-01-01~2031-01-01", SecurityHelper.Decrypt(Value("TECHNICALSERVICE_DATE_RANGE"), CryptProvider.TripleDes));
                Assert.Equal("快到期了", Value("TECHNICALSERVICE_EXPIRING_NOTEMSG"));
                Assert.Equal("已到期", Value("TECHNICALSERVICE_EXPIRED_NOTEMSG"));
                Assert.Equal("0", Value("TECHNICALSERVICE_EXPIRED_SYSTEMLIMIT"));
            }
        }

        [Fact]
        public void PasswordIsVerifiedAndChangedOnlyWithTheOldOne()
        {
            string newPassword = Upms.Unique("p");
            using (WebClientSession s = new WebClientSession())
            {
                Func<string, string> verify = pwd => s.Post(Page + "?act=verifyPassword", Upms.Fields("password", pwd));
                Func<string, string, string, string> change = (oldPwd, pwd, pwd2) => s.Post(Page + "?act=changePassword",
                    Upms.Fields("oldPassword", oldPwd, "newPassword", pwd, "newPassword2", pwd2));

                // The test expects the page password to be tech123 at the start. Verify answers
                // either ok or the wrong-password text.
                Assert.Equal("ok", verify("tech123"));
                Assert.Equal("密码错误！", verify("wrong"));

                // Each refused change leaves tech123 in place, which is why the later calls still
                // pass it as the old password.
                Assert.Equal("新密码不能为空！", change("tech123", "", ""));
                Assert.Equal("旧密码错误！", change("wrong", newPassword, newPassword));
                Assert.Equal("两次输入的新密码不一致！", change("tech123", newPassword, newPassword + "x"));
                Assert.Equal("ok", change("tech123", newPassword, newPassword));
                // After the change the new password verifies and the old one is refused. Dispose
                // then writes the saved TECHNICALSERVICE_CONFIG_PWD back.
                Assert.Equal("ok", verify(newPassword));
                Assert.Equal("密码错误！", verify("tech123"));
            }
        }
    }
}
