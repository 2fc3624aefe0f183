/*
 * Resolves the fixed site-relative locations used by online upgrade into physical paths and reads
 * the current system version from upgrade.config. Every method calls MapPath on the current
 * request, so all of them need an active HTTP context. PackageInstaller uses GetConfigFilePath to
 * read and rewrite the same file that GetCurSystemInfo reads.
 */
using System.Web;
using System.Xml;

namespace PRINENOR.FX.Upgrade.Core
{
    /// <summary>
    /// 在线升级配置：升级包目录（站点下 /upgrade/packages/ 的 new、working、installed）及系统配置文件 /upgrade/upgrade.config
    /// </summary>
    public class UpgradeConfig
    {
        /// <summary>
        /// 当前系统信息
        /// </summary>
        public class SystemInfo
        {
            /// <summary>
            /// 当前系统版本号
            /// </summary>
            public string SystemVersion { get; set; }
        }

        /// <summary>
        /// 新上传（待安装）升级包所在的物理目录
        /// </summary>
        public static string GetNewPackagePhyFolder()
        {
            // The leading slash makes the path relative to the site root, not to the requesting
            // page.
            return HttpContext.Current.Server.MapPath("/upgrade/packages/new");
        }

        /// <summary>
        /// 升级包解压后的工作目录（其下每个升级包一个子目录）
        /// </summary>
        public static string GetInstallWorkingPhyFolder()
        {
            return HttpContext.Current.Server.MapPath("/upgrade/packages/working");
        }

        /// <summary>
        /// 已安装升级包所在的物理目录
        /// </summary>
        public static string GetInstalledPackagePhyFolder()
        {
            return HttpContext.Current.Server.MapPath("/upgrade/packages/installed");
        }

        /// <summary>
        /// 系统配置文件upgrade.config的物理路径
        /// </summary>
        public static string GetConfigFilePath()
        {
            return HttpContext.Current.Server.MapPath("/upgrade/upgrade.config");
        }

        /// <summary>
        /// 读取upgrade.config中的当前系统信息
        /// </summary>
        public static SystemInfo GetCurSystemInfo()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(GetConfigFilePath());
            SystemInfo info = new SystemInfo();
            // Throws if the system_version element is missing. The text is trimmed, so surrounding
            // whitespace in the file does not affect version comparisons.
            info.SystemVersion = doc.SelectSingleNode("/upgrade/system_version").InnerText.Trim();
            return info;
        }
    }
}
