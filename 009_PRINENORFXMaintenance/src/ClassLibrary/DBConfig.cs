/*
 * Exposes the core framework's database connection string to the maintenance site through a
 * read-only static property that forwards every read.
 */
namespace PRINENOR.FX.Maintenance.ClassLibrary
{
    /// <summary>
    /// 系统运营相关的数据库操作辅助类。
    /// </summary>
    public class DBConfig
    {
        private static string _ConnectionString;

        public static string ConnectionString 
        {
            get 
            {
                return PRINENOR.FX.Core.Config.DBConfig.ConnectionString;
            }
        }
    }
}
