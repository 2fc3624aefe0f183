/*
 * Carries out the steps of installing an upgrade package. ParsePackageInfo reads a package's
 * config.xml into a Package. CopyDir and ExecuteDBScripts apply its file and database items.
 * UpdateConfig records the result in upgrade.config, and GetInstalledUpgradePackages reads those
 * records back. Log appends progress lines to a per-package text file. The methods share no state;
 * the caller sequences them and passes the package name to each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using PRINENOR.FX.Core.Business;

namespace PRINENOR.FX.Upgrade.Core
{
    /// <summary>
    /// 升级包安装器：解析升级描述文件，复制文件，执行数据库脚本，更新upgrade.config，记录安装日志（/upgrade/logs/升级包名称_log.txt）
    /// </summary>
    public class PackageInstaller
    {
        /// <summary>
        /// 解析升级描述文件config.xml
        /// </summary>
        /// <param name="configPath">config.xml的物理路径</param>
        /// <param name="package">解析结果（为null时新建）</param>
        /// <param name="errorInfo">解析失败时的出错信息</param>
        public bool ParsePackageInfo(string configPath, ref Package package, ref string errorInfo)
        {
            // Any failure while loading or reading the XML is turned into a false result with
            // errorInfo set, instead of an exception.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(configPath);
                XmlElement root = doc.DocumentElement;

                // A Package supplied by the caller is reused and its fields are overwritten; only
                // a null reference gets a new instance.
                if (package == null)
                {
                    package = new Package();
                }
                package.SystemCode = NodeText(root, "system_code");
                package.PackageName = NodeText(root, "package_name");
                package.InstallRequired_SystemVersion = NodeText(root, "install_required/system_version");
                package.TargetVersion = NodeText(root, "target_version");
                package.UpgradeDesc = NodeText(root, "upgrade_desc");
                package.AdvProcess_Page = NodeText(root, "adv_process/page");

                package.UpgradeItems = new List<Package.UpgradeItem>();
                // A fresh list is built on every parse, so items from an earlier parse into the
                // same Package are not kept. Items are added in document order.
                foreach (XmlElement item in root.SelectNodes("upgrade_items/item"))
                {
                    Package.UpgradeItem ui = new Package.UpgradeItem();
                    // GetAttribute returns an empty string for an absent attribute. For example, a
                    // db item has empty Act and Src, and an io item has an empty ScriptFile.
                    ui.Type = item.GetAttribute("type");
                    ui.Act = item.GetAttribute("act");
                    ui.Src = item.GetAttribute("src");
                    ui.Target = item.GetAttribute("target");
                    ui.ScriptFile = item.GetAttribute("script_file");
                    package.UpgradeItems.Add(ui);
                }
                return true;
            }
            catch (Exception ex)
            {
                errorInfo = "解析升级描述文件(" + configPath + ")失败：" + ex.Message;
                // The package may already be partly filled when this is returned, so callers
                // should ignore it on false.
                return false;
            }
        }

        /// <summary>
        /// Returns the trimmed text of the first node matching an XPath relative to the root, or an
        /// empty string when there is no match, so an absent optional element such as
        /// adv_process/page reads as empty.
        /// </summary>
        private static string NodeText(XmlElement root, string xpath)
        {
            XmlNode node = root.SelectSingleNode(xpath);
            return node == null ? string.Empty : node.InnerText.Trim();
        }

        /// <summary>
        /// 取已安装的升级包列表（按安装先后）
        /// </summary>
        public List<InstalledPackage> GetInstalledUpgradePackages()
        {
            // Entries come back in document order, which is the order UpdateConfig appended them,
            // so the last entry is the most recent install.
            List<InstalledPackage> list = new List<InstalledPackage>();
            XmlDocument doc = new XmlDocument();
            doc.Load(UpgradeConfig.GetConfigFilePath());
            foreach (XmlElement p in doc.SelectNodes("/upgrade/installed_packages/package"))
            {
                InstalledPackage ip = new InstalledPackage();
                ip.PackageName = p.GetAttribute("name");
                ip.TargetVersion = p.GetAttribute("target_version");
                ip.InstallDate = p.GetAttribute("install_date");
                // The upgrade description is stored as the element's text, matching how
                // UpdateConfig writes it.
                ip.UpgradeDesc = p.InnerText;
                list.Add(ip);
            }
            return list;
        }

        /// <summary>
        /// 写安装日志（追加一行，带时间）
        /// </summary>
        public void Log(string packageName, string msg)
        {
            // MapPath needs a current HTTP request, so Log can only be called while one is being
            // handled.
            string folder = HttpContext.Current.Server.MapPath("/upgrade/logs/");
            Directory.CreateDirectory(folder);
            // Each package gets its own file named after the package, and each message is prefixed
            // with a timestamp in the same format UpdateConfig stores as install_date.
            File.AppendAllText(folder + packageName + "_log.txt", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg + Environment.NewLine, Encoding.UTF8);
        }

        /// <summary>
        /// 复制目录（含子目录）到目标目录，同名文件覆盖
        /// </summary>
        public void CopyDir(string srcPath, string targetPath)
        {
            // A missing source throws instead of being skipped, so a package item with a wrong src
            // stops the caller's install.
            DirectoryInfo src = new DirectoryInfo(srcPath);
            if (!src.Exists)
            {
                throw new DirectoryNotFoundException("源目录不存在：" + srcPath);
            }
            Directory.CreateDirectory(targetPath);
            foreach (FileInfo file in src.GetFiles())
            {
                // The second argument true overwrites existing files. Files in the target that are
                // not in the source are left in place.
                file.CopyTo(Path.Combine(targetPath, file.Name), true);
            }
            foreach (DirectoryInfo dir in src.GetDirectories())
            {
                // Recursion mirrors the source tree. For example, src/a/b.txt is copied to
                // target/a/b.txt, and target/a is created on the way.
                CopyDir(dir.FullName, Path.Combine(targetPath, dir.Name));
            }
        }

        /// <summary>
        /// 执行数据库脚本文件（UTF-8，以单独一行的GO分段，逐段执行）
        /// </summary>
        public void ExecuteDBScripts(string scriptFile, string packageName, PackageInstaller logger)
        {
            // Splits the script on lines holding only GO, in any case and with surrounding
            // whitespace. For example, "A\nGO\nB" yields two batches, "A\n" and "\nB".
            string[] batches = Regex.Split(File.ReadAllText(scriptFile, Encoding.UTF8), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            int n = 0;
            foreach (string batch in batches)
            {
                // Whitespace-only pieces, such as the one left after a trailing GO, are skipped
                // and do not advance the batch counter.
                if (batch.Trim().Length == 0)
                {
                    continue;
                }
                n++;
                // Progress goes through the logger argument, not this instance, and is written
                // before each batch runs, so a failing batch's number is the last one in the log.
                logger.Log(packageName, "执行第" + n + "段脚本……");
                // Batches run one at a time in file order. If one throws, the exception propagates
                // and the later batches do not run.
                DBUtils.ExecuteNonQuery(batch);
            }
        }

        /// <summary>
        /// 更新upgrade.config：当前系统版本号改为升级后的版本，并记录已安装的升级包
        /// </summary>
        public void UpdateConfig(string packageName, string targetVersion, DateTime installDate, string upgradeDesc)
        {
            string path = UpgradeConfig.GetConfigFilePath();
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            // Requires upgrade.config to already contain /upgrade/system_version and
            // /upgrade/installed_packages. The current version is overwritten, while the
            // installed-package record below is appended.
            doc.SelectSingleNode("/upgrade/system_version").InnerText = targetVersion;

            XmlElement p = doc.CreateElement("package");
            p.SetAttribute("name", packageName);
            p.SetAttribute("target_version", targetVersion);
            p.SetAttribute("install_date", installDate.ToString("yyyy-MM-dd HH:mm:ss"));
            p.InnerText = upgradeDesc;
            doc.SelectSingleNode("/upgrade/installed_packages").AppendChild(p);
            // Nothing is written to disk until this save, so a failure earlier in the method
            // leaves the file unchanged.
            doc.Save(path);
        }
    }
}
