/*
 * Reads the "ConnectionString" entry from the application configuration and caches it.
 */
using System.Configuration;

namespace PRINENOR.FX.Core.Config
{
    /// <summary>
    /// 数据库配置（取自web.config）
    /// </summary>
    public static class DBConfig
    {
        private static string _ConnectionString;

        /// <summary>
        /// 数据库连接字符串（为空表示系统尚未安装）
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // The lookup runs once and is then kept. A missing entry caches "" rather than
                // null, so it is not repeated, and later configuration changes go unseen while
                // this static value lives.
                if (_ConnectionString == null)
                {
                    ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["ConnectionString"];
                    _ConnectionString = setting == null ? "" : setting.ConnectionString;
                }

                return _ConnectionString;
            }
        }
    }
}
