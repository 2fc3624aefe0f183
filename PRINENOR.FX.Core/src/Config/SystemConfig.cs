/*
 * Loads business parameters from the va_Params key/value table into a SystemConfig object, and
 * offers direct reads and updates of single keys. Load creates a new SystemConfig and calls
 * BizConfig.Load. BizConfig.Load reads the whole table once through GetConfigItemDataList, then
 * picks each known key out of that in-memory table with GetConfigValue. BizConfig.Load reports
 * failure through a bool and an error message, and SystemConfig.Load turns that into an exception.
 * BizConfig2 exposes the va_Params2 table in the same raw form but has no typed properties.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRINENOR.Utils;

namespace PRINENOR.FX.Core.Config
{
    /// <summary>
    /// 核心系统配置
    /// </summary>
    public class SystemConfig
    {
        /// <summary>
        /// 业务参数
        /// </summary>
        public SystemConfig.BizConfig BizConfigInfo { get; set; }

        /// <summary>
        /// 加载配置数据（加载失败时抛出异常）
        /// </summary>
        public static void Load(ref SystemConfig configInfo)
        {
            // The ref argument is replaced before loading. Even when Load throws, the caller's
            // variable already points at a new SystemConfig whose BizConfigInfo is null.
            configInfo = new SystemConfig();

            string errorMsg = null;

            //加载业务参数
            BizConfig configBiz;
            if (BizConfig.Load(out configBiz, out errorMsg))
            {
                configInfo.BizConfigInfo = configBiz;
            }
            else
            {
                // By this point the original failure has been reduced to its message text in
                // errorMsg.
                throw new Exception("加载SystemConfig.BizConfig失败：" + errorMsg);
            }
        }

        /// <summary>
        /// 从DataTable对象中返回参数的值
        /// </summary>
        /// <param name="dtbConfigData">存储着所有参数的DataTable对象</param>
        /// <param name="key">参数的Key</param>
        private static string GetConfigValue(DataTable dtbConfigData, string key)
        {
            // Select returns every row with that key. If va_Params holds a key more than once,
            // only the first row's value is used.
            DataRow[] rows = dtbConfigData.Select("ConfigKey='" + key + "'");
            if (rows.Length == 0)
            {
                // A missing key makes BizConfig.Load return false and SystemConfig.Load throw, so
                // every key listed in ConfigKey must exist in va_Params.
                throw new Exception("未能找到参数“" + key + "”！");
            }
            // A DBNull ConfigValue becomes "" here instead of an error, so a boolean key with a
            // null value reads as false.
            return rows[0]["ConfigValue"].ToString();
        }

        /// <summary>
        /// 取得参数表的所有参数
        /// </summary>
        private static DataTable GetConfigItemDataList(string tableName)
        {
            try
            {
                string strSQL = "SELECT * from " + tableName;
                // Only the first result table is used, and callers read its ConfigKey and
                // ConfigValue columns.
                return SQLHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, strSQL).Tables[0];
            }
            catch (Exception exp)
            {
                // When this is reached through BizConfig.Load, the prefixed message ends up in its
                // errorMsg.
                throw new Exception("Config.SystemConfig.GetConfigItemDataList(...):" + exp.Message);
            }
        }

        /// <summary>
        /// 业务参数（与业务逻辑有关的参数，存于“业务参数数据表”va_Params）
        /// </summary>
        public class BizConfig
        {
            #region "ConfigKey" class

            /// <summary>
            /// 参数Key
            /// </summary>
            public class ConfigKey
            {
                //系统运行模式（1 正常运行；2、3、4 维护模式）
                public const string SYSTEM_RUN_MODE = "SYSTEM_RUN_MODE";
                //门户网站是否开启
                public const string PORTAL_ENABLED = "PORTAL_ENABLED";
                //会员中心是否开启
                public const string MYCENTER_ENABLED = "MYCENTER_ENABLED";
                //是否开放会员注册
                public const string MEMBER_REG_ENABLED = "MEMBER_REG_ENABLED";
                //短信接口ID
                public const string SMS_INTERFACE_ID = "SMS_INTERFACE_ID";
            }

            #endregion

            #region "Properties"

            /// <summary>
            /// The defaults are "" and false, but Load assigns all five fields before returning
            /// true. A BizConfig from a successful Load never shows these defaults.
            /// </summary>
            private string _System_Run_Mode = string.Empty;
            private bool _Portal_Enabled;
            private bool _MyCenter_Enabled;
            private bool _Member_Reg_Enabled;
            private string _SMS_Interface_ID = string.Empty;

            /// <summary>
            /// 系统运行模式
            /// </summary>
            public string System_Run_Mode
            {
                // The properties have no setters; new values appear only when Load builds a new
                // instance. UpdateConfigItemToDB does not refresh an instance already loaded.
                get { return this._System_Run_Mode; }
            }

            /// <summary>
            /// 门户网站是否开启
            /// </summary>
            public bool Portal_Enabled
            {
                get { return this._Portal_Enabled; }
            }

            /// <summary>
            /// 会员中心是否开启
            /// </summary>
            public bool MyCenter_Enabled
            {
                get { return this._MyCenter_Enabled; }
            }

            /// <summary>
            /// 是否开放会员注册
            /// </summary>
            public bool Member_Reg_Enabled
            {
                get { return this._Member_Reg_Enabled; }
            }

            /// <summary>
            /// 短信接口ID
            /// </summary>
            public string SMS_Interface_ID
            {
                get { return this._SMS_Interface_ID; }
            }

            #endregion

            /// <summary>
            /// 加载配置数据
            /// </summary>
            public static bool Load(out SystemConfig.BizConfig config, out string errorMsg)
            {
                // Both out values are defined on every path. On failure, config is not reset to
                // null: it keeps the partly filled instance created below, so callers must rely on
                // the return value.
                config = null;
                errorMsg = null;

                try
                {
                    config = new SystemConfig.BizConfig();
                    // The whole table is fetched once and each key is then found in memory,
                    // instead of running one query per key.
                    DataTable dtbConfigData = BizConfig.GetConfigItemDataList();

                    // The run mode is kept as raw text; "1" means normal running, per the key
                    // constants.
                    config._System_Run_Mode = GetConfigValue(dtbConfigData, ConfigKey.SYSTEM_RUN_MODE);
                    // Only the exact text "1" counts as true; "0", "true", " 1" and "" all give
                    // false.
                    config._Portal_Enabled = GetConfigValue(dtbConfigData, ConfigKey.PORTAL_ENABLED) == "1";
                    config._MyCenter_Enabled = GetConfigValue(dtbConfigData, ConfigKey.MYCENTER_ENABLED) == "1";
                    config._Member_Reg_Enabled = GetConfigValue(dtbConfigData, ConfigKey.MEMBER_REG_ENABLED) == "1";
                    config._SMS_Interface_ID = GetConfigValue(dtbConfigData, ConfigKey.SMS_INTERFACE_ID);

                    return true;
                }
                catch (Exception exp)
                {
                    // Only the message is kept; the exception type and stack trace are dropped.
                    errorMsg = exp.Message;
                    return false;
                }
            }

            /// <summary>
            /// 更新指定的配置项到数据库中（参数不存在时返回false）
            /// </summary>
            ///<param name="configKey">配置Key</param>
            ///<param name="configValue">配置值</param>
            public static bool UpdateConfigItemToDB(string configKey, string configValue)
            {
                try
                {
                    // Key and value travel as parameters, and the row is chosen by matching
                    // ConfigKey.
                    string strSQL = "UPDATE va_Params SET ConfigValue=@ConfigValue WHERE ConfigKey=@ConfigKey";
                    SqlParameter[] prams = {
                                             SQLHelper.MakeInParam("@ConfigValue", SqlDbType.VarChar, configValue),
                                             SQLHelper.MakeInParam("@ConfigKey", SqlDbType.VarChar, configKey)
                                           };
                    // True means at least one row changed. An unknown key therefore gives false
                    // rather than an error.
                    return SQLHelper.ExecuteNonQuery(DBConfig.ConnectionString, CommandType.Text, strSQL, prams) > 0;
                }
                catch (Exception exp)
                {
                    throw new Exception("Config.SystemConfig.UpdateConfigItemToDB(...):" + exp.Message);
                }
            }

            /// <summary>
            /// 获取指定配置项的值（参数不存在或值为空时抛出异常）
            /// </summary>
            ///<param name="configKey">配置Key</param>
            public static string GetConfigItemValueFromDB(string configKey)
            {
                try
                {
                    // Reads one value straight from the database, bypassing any BizConfig already
                    // loaded, so it sees updates made since then.
                    string strSQL = "SELECT ConfigValue from va_Params WHERE ConfigKey=@ConfigKey";
                    object configValue = SQLHelper.ExecuteScalar(DBConfig.ConnectionString, CommandType.Text, strSQL, SQLHelper.MakeInParam("@ConfigKey", SqlDbType.VarChar, configKey));
                    // A missing value, a database null and an empty string are rejected alike, so
                    // this method never returns "".
                    if (configValue == null || configValue == DBNull.Value || configValue.ToString() == "")
                    {
                        // The handler below catches this and rethrows it, so callers see it with
                        // the method path in front.
                        throw new Exception("未能找到参数“" + configKey + "”的值！");
                    }
                    return configValue.ToString();
                }
                catch (Exception exp)
                {
                    throw new Exception("Config.SystemConfig.GetConfigItemValueFromDB(...):" + exp.Message);
                }
            }

            /// <summary>
            /// 取得所有参数（列ConfigKey、ConfigValue）
            /// </summary>
            public static DataTable GetConfigItemDataList()
            {
                // Load and outside callers share this single read of va_Params.
                return SystemConfig.GetConfigItemDataList("va_Params");
            }
        }

        /// <summary>
        /// 业务参数（与业务逻辑有关的长文本参数，存于“业务参数2数据表”va_Params2）
        /// </summary>
        public class BizConfig2
        {
            /// <summary>
            /// 取得所有参数（列ConfigKey、ConfigValue）
            /// </summary>
            public static DataTable GetConfigItemDataList()
            {
                // This is the same read against va_Params2. There is no typed Load for these keys,
                // so callers pick values out of the returned table themselves.
                return SystemConfig.GetConfigItemDataList("va_Params2");
            }
        }
    }
}
