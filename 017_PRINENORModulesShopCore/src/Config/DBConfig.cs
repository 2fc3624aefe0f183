/*
 * Central source of the database connection string and of the name prefixes that shop SQL puts
 * before table, view, function and stored procedure names.
 */
using PRINENOR.FX.Core.Config;


namespace PRINENOR.Modules.Shop.Core.Config
{
    /// <summary>
    /// 数据库连接配置
    /// </summary>
    public class DBConfig
    {
        private static string _ConnectionString;

        #region 数据库配置相关
        /// <summary>
        /// 数据库连接字符串。
        /// </summary>
        public static string ConnectionString
        {
            // Read from the framework-wide configuration on each access, so the shop uses the same
            // database connection as the framework.
            get { return PRINENOR.FX.Core.Config.DBConfig.ConnectionString; }
        }
        /// <summary>
        /// 数据库表名前缀
        /// </summary>
        public static string Tb_Prefix
        {
            get { return "va_Shop_"; }
        }
        /// <summary>
        /// 积木模块和系统模块。与商城数据库共用的数据表的表名前缀
        /// </summary>
        public static string MIMM_Tb_Prefix
        {
            // Differs from Tb_Prefix: a table named Products would resolve to va_Products here but
            // to va_Shop_Products through Tb_Prefix.
            get { return "va_"; }
        }
        /// <summary>
        /// 数据库视图名前缀
        /// </summary>
        public static string View_Prefix
        {
            get { return "va_Shop_"; }
        }

        /// <summary>
        /// 数据库函数名前缀
        /// </summary>
        public static string Function_Prefix
        {
            get { return "va_Shop_"; }
        }
        /// <summary>
        /// 数据库存储过程名前缀
        /// </summary>
        public static string Sp_Prefix
        {
            get { return "va_Shop_"; }
        }
        #endregion
    }
}
