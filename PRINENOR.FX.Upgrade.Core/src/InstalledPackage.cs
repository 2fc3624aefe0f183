namespace PRINENOR.FX.Upgrade.Core
{
    /// <summary>
    /// 已安装的升级包（记录于upgrade.config）
    /// </summary>
    public class InstalledPackage
    {
        /// <summary>
        /// 升级包名称
        /// </summary>
        public string PackageName { get; set; }

        /// <summary>
        /// 升级后的系统版本号
        /// </summary>
        public string TargetVersion { get; set; }

        /// <summary>
        /// 安装时间
        /// </summary>
        public string InstallDate { get; set; }

        /// <summary>
        /// 升级说明
        /// </summary>
        public string UpgradeDesc { get; set; }
    }
}
