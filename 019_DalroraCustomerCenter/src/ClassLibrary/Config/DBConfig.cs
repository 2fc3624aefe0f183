/*
 * Holds database settings as static properties. The connection string is read once from the
 * application configuration's "ConnectionString" entry and cached. The four prefix properties
 * return fixed text, which data-access code puts in front of table, view, function and procedure
 * names.
 */
using System.Configuration;

namespace Dalrora.CustomerCenter.ClassLibrary.Config
{
    /// <summary>
    /// 系统配置类（取自web.config）
    /// </summary>
    public class DBConfig
    {
        private static string _ConnectionString;
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // Null means the value has not been loaded yet. If the config entry is missing,
                // the indexer returns null, reading ConnectionString from it throws, and nothing
                // is cached, so every later access throws too.
                if (_ConnectionString == null)
                {
                    _ConnectionString = ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;
                }

                return _ConnectionString;
            }

        }

        /// <summary>
        /// 系统表前缀
        /// </summary>
        public static string Tb_Prefix
        {
            get
            {
                // All four prefixes return the same literal, so SQL built from any of them uses
                // one shared prefix.
                return "va_";
            }
        }

        /// <summary>
        /// 视图前缀
        /// </summary>
        public static string View_Prefix
        {
            get
            {
                return "va_";
            }
        }


        /// <summary>
        /// 系统存储函数前缀
        /// </summary>
        public static string Function_Prefix
        {
            get
            {
                return "va_";
            }
        }


        /// <summary>
        /// 系统存储过程前缀
        /// </summary>
        public static string Sp_Prefix
        {
            get
            {
                return "va_";
            }
        }
    }
}
