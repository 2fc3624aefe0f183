using PRINENOR.FX.Core;

namespace PRINENOR.Modules.Portal.Core.Config
{
    /// <summary>
    /// 数据库配置
    /// </summary>
    public class DBConfig
    {
        /// <summary>
        /// 数据库连接串
        /// </summary>
        private static string _ConnectionString = null;

        /// <summary>
        /// 数据库连接串
        /// </summary>
        public static string ConnectionString
        {
            // Read from the framework-wide DBConfig on every access.
            get { return PRINENOR.FX.Core.Config.DBConfig.ConnectionString; }
        }

        /// <summary>
        /// 获取表名称前缀
        /// </summary>
        public static string Tb_Prefix
        {
            // Prepended to every portal table name, so "ProductTypes" becomes
            // va_Portal_ProductTypes.
            get { return "va_Portal_"; }
        }

        /// <summary>
        /// 获取表名称前缀（会员营销模块的表名前缀）
        /// </summary>
        public static string MIMM_Tb_Prefix
        {
            // Member marketing tables use the shorter "va_" prefix instead.
            get { return "va_"; }
        }

        /// <summary>
        /// View名称前缀
        /// </summary>
        public static string View_Prefix
        {
            // Views, functions and stored procedures share the same prefix as portal tables.
            get { return "va_Portal_"; }
        }

        /// <summary>
        /// Function名称前缀
        /// </summary>
        public static string Function_Prefix
        {
            get { return "va_Portal_"; }
        }

        /// <summary>
        /// Stored Procedure名称前缀
        /// </summary>
        public static string Sp_Prefix
        {
            get { return "va_Portal_"; }
        }
    }
}
