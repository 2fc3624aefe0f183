/*
 * Provides static settings for the data layer. The connection string, system name and version are
 * read from application settings through AppSettingsHelper each time they are accessed, while the
 * four name prefixes are fixed literals.
 */
using System;
using System.Web;
using VA.Utils;

namespace Dalrora.CustomerCenter.ClassLibrary.Config
{
    #region DB基础设定

    /// <summary>
    /// DB基础设定
    /// </summary>
    public class DBConfig
    {
        #region 连接字符串的取得

        /// <summary>
        /// 连接字符串(主库)
        /// </summary>
        public static string ConnectionString
        {
            // Nothing is cached; each get performs a new settings lookup. DAOBase copies this
            // value once at construction.
            get
            {
                string connStr = AppSettingsHelper.GetVaToString("ConnectionString");
                return connStr;
            }
        }

        #endregion

        #region 前缀的取得

        /// <summary>
        /// 数据库Table前缀。
        /// </summary>
        public static string Tb_Prefix
        {
            get
            {
                // The DAOs hardcode table names beginning with "va_" rather than building them
                // from this value, so changing it does not alter those queries.
                return "va_";
            }
        }

        /// <summary>
        /// 数据库View前缀。
        /// </summary>
        public static string View_Prefix
        {
            get
            {
                return "V_";
            }
        }

        /// <summary>
        /// 数据库Function前缀。
        /// </summary>
        public static string Function_Prefix
        {
            get
            {
                return "Fn_";
            }
        }

        /// <summary>
        /// 数据库Sp前缀。
        /// </summary>
        public static string Sp_Prefix
        {
            get
            {
                return "Sp_";
            }
        }

        #endregion
    }

    #endregion

    #region 系统信息

    /// <summary>
    /// 系统信息。
    /// </summary>
    public class SystemInfo
    {
        #region 系统名称

        /// <summary>
        /// 系统名称。
        /// </summary>
        public static string SystemName
        {
            get
            {
                // A fresh settings lookup on every access.
                string systemName = AppSettingsHelper.GetVaToString("SystemName");
                return systemName;
            }
        }

        #endregion

        #region 版本信息

        /// <summary>
        /// 版本信息。
        /// </summary>
        public static string Version
        {
            get
            {
                // Read like SystemName, with no caching.
                string version = AppSettingsHelper.GetVaToString("Version");
                return version;
            }
        }

        #endregion
    }

    #endregion
}
