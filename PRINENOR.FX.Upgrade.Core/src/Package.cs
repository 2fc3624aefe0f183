using System.Collections.Generic;

namespace PRINENOR.FX.Upgrade.Core
{
    /// <summary>
    /// 升级包（取自升级包中的升级描述文件config.xml）
    /// </summary>
    public class Package
    {
        /// <summary>
        /// 升级项
        /// </summary>
        public class UpgradeItem
        {
            /// <summary>
            /// 类型：io 文件操作，db 数据库脚本
            /// </summary>
            public string Type { get; set; }

            /// <summary>
            /// 文件操作：override 复制（覆盖），delete 删除
            /// </summary>
            public string Act { get; set; }

            /// <summary>
            /// 复制的源目录（相对于升级包根目录）
            /// </summary>
            public string Src { get; set; }

            /// <summary>
            /// 目标（站点虚拟路径）
            /// </summary>
            public string Target { get; set; }

            /// <summary>
            /// 数据库脚本文件（相对于升级包根目录）
            /// </summary>
            public string ScriptFile { get; set; }
        }

        /// <summary>
        /// 系统代码
        /// </summary>
        public string SystemCode { get; set; }

        /// <summary>
        /// 升级包名称（即升级包文件名，不含扩展名）
        /// </summary>
        public string PackageName { get; set; }

        /// <summary>
        /// 安装前要求的系统版本号
        /// </summary>
        public string InstallRequired_SystemVersion { get; set; }

        /// <summary>
        /// 升级后的系统版本号
        /// </summary>
        public string TargetVersion { get; set; }

        /// <summary>
        /// 升级说明
        /// </summary>
        public string UpgradeDesc { get; set; }

        /// <summary>
        /// 升级项
        /// </summary>
        public List<UpgradeItem> UpgradeItems { get; set; }

        /// <summary>
        /// 安装后转到的自定义处理页面
        /// </summary>
        public string AdvProcess_Page { get; set; }
    }
}
