/*
 * Tests the upgrade manager by building packages in memory, uploading them and calling each page's
 * act requests. It then checks the answers, the files under Env.Root/upgrade, database rows and
 * the version in upgrade.config. Package and PlainZip build the zips, and PlainZip's single item
 * is a delete of a path named after the package. Each test names its packages with Upms.Unique and
 * wraps its steps in try/finally. That way Clean and any restore of the config file or database
 * run even when an assertion fails, because these changes outlive the test.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Enterprise.Tests.Support;
using Enterprise.Tests.UPMS;
using Xunit;

namespace Enterprise.Tests.Upgrade
{
    /// <summary>The upgrade manager's jobs: upload, the new-package list and delete, extract and check, install, the installed list.</summary>
    public class UpgradeTests
    {
        private static Dictionary<string, string> Package(string config, params string[] files)
        {
            // config.xml is always an entry, and the other arguments alternate between a path
            // inside the zip and its text.
            Dictionary<string, string> d = new Dictionary<string, string> { { "config.xml", config } };
            for (int i = 0; i < files.Length; i += 2)
                d[files[i]] = files[i + 1];
            return d;
        }

        private static byte[] PlainZip(string name, string requiredVersion = "1.0.0")
        {
            // The target version is fixed at 9.9.9; only the required version varies.
            return UpgradeSite.Zip(Package(UpgradeSite.Config(name, requiredVersion, "9.9.9", "<item type=\"io\" act=\"delete\" target=\"/upgrade/none_" + name + "\" />")));
        }

        [Fact]
        public void UploadRefusesANonZipTheListShowsAZipAndDeleteRemovesIt()
        {
            string name = Upms.Unique("pkg");
            using (WebClientSession s = Upms.Admin())
                try
                {
                    // A .txt upload gets the format alert and is not stored in the new folder.
                    Assert.Contains("alert(\"升级包格式错误，扩展名应为.zip\");", UpgradeSite.Upload(s, name + ".txt", Encoding.UTF8.GetBytes("x")));
                    Assert.False(File.Exists(Path.Combine(UpgradeSite.NewFolder, name + ".txt")));

                    // A zip upload reports success with a link to install that package.
                    Assert.Contains("上传成功, <a href='package_install.aspx?package=" + name + ".zip'>点此开始安装</a>！", UpgradeSite.Upload(s, name + ".zip", PlainZip(name)));
                    Assert.Contains("<td>" + name + ".zip</td>", s.Get(UpgradeSite.Pages + "new_packages.aspx"));

                    // A file name that climbs out of the package folder is refused as invalid, and
                    // only a plain package name is deleted.
                    Assert.Equal("参数[packageFile]的值无效！", UpgradeSite.Post(s, "new_packages.aspx", "delPackage", "packageFile", "../upgrade.config"));
                    Assert.Equal("ok", UpgradeSite.Post(s, "new_packages.aspx", "delPackage", "packageFile", name + ".zip"));
                    Assert.DoesNotContain(name, s.Get(UpgradeSite.Pages + "new_packages.aspx"));
                    Assert.False(File.Exists(Path.Combine(UpgradeSite.NewFolder, name + ".zip")));
                }
                finally
                {
                    UpgradeSite.Clean(name);
                }
        }

        [Fact]
        public void ExtractReadsThePackageDescriptionAndChecksIt()
        {
            // Four names, one for a good package and one for each extract failure, all cleaned in
            // the finally block.
            string name = Upms.Unique("pkg"), renamed = Upms.Unique("pkg"), noDesc = Upms.Unique("pkg"), noConfig = Upms.Unique("pkg");
            using (WebClientSession s = Upms.Admin())
                try
                {
                    UpgradeSite.Upload(s, name + ".zip", PlainZip(name, "1.2.3"));
                    // The extract answer echoes the config values, including the required version
                    // 1.2.3 given above.
                    string body = UpgradeSite.Post(s, "package_install.aspx", "extract", "packageFile", name + ".zip", "parseType", "0");
                    Assert.Contains("{\"result\":\"ok\"", body);
                    Assert.Equal(name, UpgradeSite.Json(body, "PackageName"));
                    Assert.Equal("1.2.3", UpgradeSite.Json(body, "InstallRequired_SystemVersion"));
                    Assert.Equal("9.9.9", UpgradeSite.Json(body, "TargetVersion"));
                    Assert.Equal("delete", UpgradeSite.Json(body, "Act"));
                    // Extracting unpacks the package into working/<name>.
                    Assert.True(File.Exists(Path.Combine(UpgradeSite.WorkingFolder, name, "config.xml")));

                    // This zip is uploaded as renamed but its config names the package name, so
                    // extract asks for the file to be renamed.
                    UpgradeSite.Upload(s, renamed + ".zip", PlainZip(name));
                    Assert.Equal("升级文件名不符合标准，请更改为 " + name + ".zip 后重新上传安装！",
                        UpgradeSite.Json(UpgradeSite.Post(s, "package_install.aspx", "extract", "packageFile", renamed + ".zip", "parseType", "0"), "errorMsg"));

                    // An empty description argument gives an empty upgrade_desc, which extract
                    // refuses.
                    UpgradeSite.Upload(s, noDesc + ".zip", UpgradeSite.Zip(Package(UpgradeSite.Config(noDesc, "1.0.0", "9.9.9", "<item type=\"db\" script_file=\"a.sql\" />", ""))));
                    Assert.Equal("升级描述文件中upgrade_desc值为空！",
                        UpgradeSite.Json(UpgradeSite.Post(s, "package_install.aspx", "extract", "packageFile", noDesc + ".zip", "parseType", "0"), "errorMsg"));

                    // A zip without config.xml is refused.
                    UpgradeSite.Upload(s, noConfig + ".zip", UpgradeSite.Zip(new Dictionary<string, string> { { "readme.txt", "x" } }));
                    Assert.Equal("缺少升级描述文件config.xml！",
                        UpgradeSite.Json(UpgradeSite.Post(s, "package_install.aspx", "extract", "packageFile", noConfig + ".zip", "parseType", "0"), "errorMsg"));
                }
                finally
                {
                    foreach (string n in new[] { name, renamed, noDesc, noConfig })
                        UpgradeSite.Clean(n);
                }
        }

        [Fact]
        public void InstallCopiesFilesRunsTheScriptRaisesTheVersionAndListsThePackage()
        {
            // The key ties the database row to this package so the finally block can delete it.
            string name = Upms.Unique("pkg"), key = "UPGRADE_" + name, target = "/upgrade/test_" + name + "/";
            // configBefore is restored in the finally block. newVersion extends the current
            // version; for example, "1.0.0" and "pkg7" give "1.0.0.pkg7".
            string configBefore = File.ReadAllText(UpgradeSite.ConfigFile), version = UpgradeSite.SystemVersion(), newVersion = version + "." + name;
            // The io item copies the package's files folder to the target, and the db item runs
            // the script.
            string items = "<item type=\"io\" act=\"override\" src=\"files\" target=\"" + target + "\" /><item type=\"db\" script_file=\"sql/upgrade.sql\" />";
            // The script is two GO-separated batches. It inserts 1 and then updates to 2, so a
            // final value of 2 shows both ran in order.
            byte[] zip = UpgradeSite.Zip(Package(UpgradeSite.Config(name, version, newVersion, items), "files/readme.txt", "升级内容", "files/sub/a.txt", "a",
                "sql/upgrade.sql", "INSERT INTO va_Params2(ConfigKey,ConfigValue) VALUES('" + key + "','1')\nGO\nUPDATE va_Params2 SET ConfigValue='2' WHERE ConfigKey='" + key + "'\nGO\n"));
            using (WebClientSession s = Upms.Admin())
                try
                {
                    UpgradeSite.Upload(s, name + ".zip", zip);
                    // The install page carries the package name in the hidden field hfPackageFile,
                    // which install posts back.
                    Assert.Equal(name + ".zip", WebClientSession.FormFields(s.Get(UpgradeSite.Pages + "package_install.aspx?package=" + name + ".zip"))["hfPackageFile"]);
                    Assert.Equal("{\"result\":\"ok\"}", UpgradeSite.Post(s, "package_install.aspx", "install", "hfPackageFile", name + ".zip"));

                    // The target /upgrade/test_<name>/ lands under Env.Root with the sub folder
                    // kept.
                    Assert.Equal("升级内容", File.ReadAllText(Path.Combine(Env.Root, "upgrade", "test_" + name, "readme.txt")));
                    Assert.Equal("a", File.ReadAllText(Path.Combine(Env.Root, "upgrade", "test_" + name, "sub", "a.txt")));
                    Assert.Equal("2", Upms.Scalar("SELECT ConfigValue FROM va_Params2 WHERE ConfigKey=@p0", key));
                    // A successful install raises the version, moves the zip from new to
                    // installed, and removes the working folder.
                    Assert.Equal(newVersion, UpgradeSite.SystemVersion());
                    Assert.True(File.Exists(Path.Combine(UpgradeSite.InstalledFolder, name + ".zip")));
                    Assert.False(File.Exists(Path.Combine(UpgradeSite.NewFolder, name + ".zip")));
                    Assert.False(Directory.Exists(Path.Combine(UpgradeSite.WorkingFolder, name)));
                    string log = File.ReadAllText(UpgradeSite.LogFile(name));
                    Assert.Contains("数据库脚本执行成功。", log);
                    Assert.Contains("系统配置文件(upgrade.config)更新成功！", log);

                    Assert.Contains("<td>" + name + "</td><td>" + newVersion + "</td>", s.Get(UpgradeSite.Pages + "installed_packages.aspx"));
                    string info = UpgradeSite.Post(s, "installed_packages.aspx", "getPackageInfo", "packageName", name);
                    Assert.Contains("{\"result\":\"ok\"", info);
                    Assert.Equal("测试升级", UpgradeSite.Json(info, "UpgradeDesc"));
                    // An unknown package name gets this exact error JSON.
                    Assert.Equal("{\"result\":\"error\", \"errorMsg\":\"未找到给定名称的升级包信息\"}", UpgradeSite.Post(s, "installed_packages.aspx", "getPackageInfo", "packageName", "nope" + name));
                    // getUpgradeLog returns the log file's text unchanged.
                    Assert.Equal(log, UpgradeSite.Post(s, "installed_packages.aspx", "getUpgradeLog", "packageName", name));
                    Assert.EndsWith("不存在！", UpgradeSite.Post(s, "installed_packages.aspx", "getUpgradeLog", "packageName", "nope" + name));

                    // the same package once more (now for the new version) is refused
                    UpgradeSite.Upload(s, name + ".zip", UpgradeSite.Zip(Package(UpgradeSite.Config(name, newVersion, newVersion + ".1", items))));
                    Assert.Equal("该升级包已经安装过，不能重复安装！", UpgradeSite.Json(UpgradeSite.Post(s, "package_install.aspx", "install", "hfPackageFile", name + ".zip"), "errorMsg"));
                }
                finally
                {
                    // Restoring the saved text returns the system version to its value before the
                    // test.
                    File.WriteAllText(UpgradeSite.ConfigFile, configBefore);
                    if (Directory.Exists(Path.Combine(Env.Root, "upgrade", "test_" + name)))
                        Directory.Delete(Path.Combine(Env.Root, "upgrade", "test_" + name), true);
                    Upms.Execute("DELETE FROM va_Params2 WHERE ConfigKey=@p0", key);
                    UpgradeSite.Clean(name);
                }
        }

        [Fact]
        public void InstallRefusesAPackageForAnotherVersionAndAMissingFile()
        {
            string name = Upms.Unique("pkg"), noScript = Upms.Unique("pkg"), version = UpgradeSite.SystemVersion();
            using (WebClientSession s = Upms.Admin())
                try
                {
                    // Opening the install page for a package that was never uploaded answers with
                    // a missing-file message.
                    Assert.StartsWith("升级包文件(", s.Get(UpgradeSite.Pages + "package_install.aspx?package=" + name + ".zip"));

                    // The required version "0.0." plus the unique name cannot equal the current
                    // version, so install refuses it. The version and the zip in the new folder
                    // stay unchanged.
                    UpgradeSite.Upload(s, name + ".zip", PlainZip(name, "0.0." + name));
                    Assert.Equal("该升级包要求当前系统的版本号必须为 0.0." + name + " ！",
                        UpgradeSite.Json(UpgradeSite.Post(s, "package_install.aspx", "install", "hfPackageFile", name + ".zip"), "errorMsg"));
                    Assert.Equal(version, UpgradeSite.SystemVersion());
                    Assert.True(File.Exists(Path.Combine(UpgradeSite.NewFolder, name + ".zip")));

                    // an error that names a path keeps the answer valid JSON
                    UpgradeSite.Upload(s, noScript + ".zip", UpgradeSite.Zip(Package(UpgradeSite.Config(noScript, version, version + ".1", "<item type=\"db\" script_file=\"sql/none.sql\" />"))));
                    string body = UpgradeSite.Post(s, "package_install.aspx", "install", "hfPackageFile", noScript + ".zip");
                    // Accepts only valid JSON escapes, so backslashes in a path in the message
                    // must arrive escaped.
                    Assert.Matches("^\\{\"result\":\"error\",\"errorMsg\":\"(?:[^\"\\\\]|\\\\[\"\\\\/bfnrtu])*\"\\}$", body);
                    // After Json unescapes it, the message ends with the missing script's Windows
                    // path.
                    Assert.EndsWith("\\sql\\none.sql", UpgradeSite.Json(body, "errorMsg"));
                }
                finally
                {
                    UpgradeSite.Clean(name);
                    UpgradeSite.Clean(noScript);
                }
        }
    }
}
