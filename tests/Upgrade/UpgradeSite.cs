/*
 * Holds the shared paths and helpers of the upgrade tests. Packages live in upgrade/packages/new,
 * working and installed under Env.Root, logs go to upgrade/logs, and the version sits in
 * upgrade.config. Config and Zip build a package in memory, Upload sends it through the upload
 * form, and Post sends act requests to the manager pages. Json pulls one string from a JSON
 * answer, and Clean deletes what a package name left behind.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Enterprise.Tests.Support;
using Xunit;

namespace Enterprise.Tests.Upgrade
{
    /// <summary>Pages, folders and packages of the upgrade manager (011 over PRINENOR.FX.Upgrade.Core).</summary>
    public static class UpgradeSite
    {
        public const string Pages = "011_PRINENORFXUpgradeWeb/src/";
        public static readonly string Folder = Path.Combine(Env.Root, "upgrade");
        public static readonly string NewFolder = Path.Combine(Folder, "packages", "new");
        public static readonly string WorkingFolder = Path.Combine(Folder, "packages", "working");
        public static readonly string InstalledFolder = Path.Combine(Folder, "packages", "installed");
        public static readonly string ConfigFile = Path.Combine(Folder, "upgrade.config");

        public static string SystemVersion()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ConfigFile);
            // The version is the text of the system_version element under the upgrade root.
            return doc.SelectSingleNode("/upgrade/system_version").InnerText;
        }

        /// <summary>The config.xml of a package: its name, the version it needs and the one it makes, its items.</summary>
        public static string Config(string name, string requiredVersion, string targetVersion, string items, string desc = "测试升级")
        {
            // Arguments are joined into the XML without escaping, so names, versions and
            // descriptions must not contain markup characters. items must itself be a run of item
            // elements.
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<package>\n<system_code>ENTERPRISE</system_code>\n<package_name>" + name + "</package_name>\n"
                + "<install_required><system_version>" + requiredVersion + "</system_version></install_required>\n"
                + "<target_version>" + targetVersion + "</target_version>\n<upgrade_desc>" + desc + "</upgrade_desc>\n"
                + "<upgrade_items>" + items + "</upgrade_items>\n<adv_process><page></page></adv_process>\n</package>";
        }

        /// <summary>A zip holding the given files (path inside the zip, text).</summary>
        public static byte[] Zip(IDictionary<string, string> files)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // leaveOpen is true, so disposing the archive writes the zip's central directory
                // while the MemoryStream stays readable for ToArray.
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    foreach (KeyValuePair<string, string> f in files)
                        using (StreamWriter w = new StreamWriter(zip.CreateEntry(f.Key).Open(), new UTF8Encoding(false)))
                            w.Write(f.Value);
                return ms.ToArray();
            }
        }

        /// <summary>Uploads a file through package_upload.aspx (its form posted back as multipart, with the button).</summary>
        public static string Upload(WebClientSession s, string fileName, byte[] content)
        {
            // The page is fetched first so its hidden fields can be copied into the multipart
            // form.
            s.Get(Pages + "package_upload.aspx");
            MultipartFormDataContent form = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> f in WebClientSession.FormFields(s.LastBody))
                form.Add(new StringContent(f.Value), f.Key);
            // The button's name and value are posted so the server handles the upload click.
            form.Add(new StringContent("上传"), "btnUpload");
            ByteArrayContent file = new ByteArrayContent(content);
            file.Headers.TryAddWithoutValidation("Content-Type", "application/octet-stream");
            form.Add(file, "fuFile", fileName);
            // A separate HttpClient shares the session's cookie container, so the same login is
            // used, and it posts to the page just fetched. Both .Result calls block until the
            // answer arrives.
            using (HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = s.Cookies }))
                return client.PostAsync(s.LastUrl, form).Result.Content.ReadAsStringAsync().Result;
        }

        public static string Post(WebClientSession s, string page, string act, params string[] fields)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Fields alternate between name and value; for example, ("packageFile", "a.zip") posts
            // packageFile=a.zip. An odd count throws on the last index, and a repeated name keeps
            // its last value.
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            return s.Post(Pages + page + "?act=" + act, form);
        }

        public static string LogFile(string packageName)
        {
            // For example, "pkg1" gives upgrade/logs/pkg1_log.txt.
            return Path.Combine(Folder, "logs", packageName + "_log.txt");
        }

        /// <summary>Removes what a test's package left in the upgrade folders.</summary>
        public static void Clean(string packageName)
        {
            // File.Delete ignores a missing file, so Clean also works after a test that stopped
            // partway.
            foreach (string file in new[] { Path.Combine(NewFolder, packageName + ".zip"), Path.Combine(InstalledFolder, packageName + ".zip"), LogFile(packageName) })
                File.Delete(file);
            if (Directory.Exists(Path.Combine(WorkingFolder, packageName)))
                Directory.Delete(Path.Combine(WorkingFolder, packageName), true);
        }

        public static string Json(string json, string name)
        {
            // Matches "name":"value" with no space after the colon, accepting backslash escapes
            // inside the value.
            Match m = Regex.Match(json, "\"" + name + "\":\"((?:[^\"\\\\]|\\\\.)*)\"");
            Assert.True(m.Success, "no " + name + " in " + json);
            // Regex.Unescape turns sequences such as \" and \\ back into their characters.
            return Regex.Unescape(m.Groups[1].Value);
        }
    }
}
