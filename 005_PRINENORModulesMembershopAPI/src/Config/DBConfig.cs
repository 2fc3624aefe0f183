/*
 * Supplies the module's database connection string by reading it from the core framework
 * configuration on every access, and fixed name prefixes for tables, views, functions and stored
 * procedures, which all return the same literal.
 */
using PRINENOR.FX.Core.Config;

namespace PRINENOR.Modules.Membershop.API.Config
{
    public class DBConfig
    {
        private static string _ConnectionString;
        //数据库链接串
        public static string ConnectionString
        {
            get
            {
                // Forwards to the core framework's DBConfig instead of storing a value here, so a
                // change there is seen on the next read.
                return PRINENOR.FX.Core.Config.DBConfig.ConnectionString;
            }
        }

        //数据表前缀
        public static string Tb_Prefix
        {
            get
            {
                return "va_";
            }
        }


        ////数据视图前缀
        public static string View_Prefix
        {
            get
            {
                return "va_";
            }
        }

        //函数前缀
        public static string Function_Prefix
        {
            get
            {
                return "va_";
            }
        }


        //存储过程前缀
        public static string Sp_Prefix
        {
            get
            {
                return "va_";
            }
        }
    }
}
