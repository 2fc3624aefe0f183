/*
 * Defines two shared code sets, a data enabled/disabled status and a yes/no choice, each with a
 * GetList helper and a converter to Chinese labels. Both sets use "1" and "2", so No here is "2",
 * unlike the "0" used by the module flag sets. These converters have no null or empty check: a
 * null code matches no case and is returned as null.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Portal.Core.Enums
{
    #region 系统字典参数和系统参数枚举
    /// <summary>
    /// 数据的状态
    /// </summary>
    public class DictDataStatus
    {
        public const string Enabled = "1";

        public const string Disabled = "2";

        /// <summary>
        /// 获取数据状态
        /// </summary>
        public static System.Collections.Generic.List<string> GetList()
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            list.Add(Enabled);
            list.Add(Disabled);
            return list;
        }

        public class Converter
        {
            /// <summary>
            /// 取得枚举值的显示文本
            /// </summary>
            /// <param name="value">枚举值</param>
            /// <returns>显示文本</returns>
            public static string Convert_Value_ToText(string value)
            {
                // An empty string also matches no case and is returned as empty.
                switch (value)
                {
                    case DictDataStatus.Enabled:
                        return "正常";

                    case DictDataStatus.Disabled:
                        return "停用";
                }

                return value;
            }

            /// <summary>
            /// 取得枚举值的显示文本
            /// </summary>
            /// <param name="value">枚举值</param>
            /// <returns>显示文本</returns>
            public static string Convert_Value_ToText(string value, bool showColor)
            {
                // Without colour, this delegates to the one-argument overload, so the plain labels
                // are defined in one place.
                if (!showColor)
                    return Convert_Value_ToText(value);
                // The coloured labels are green for enabled and light grey #aaaaaa for disabled.
                switch (value)
                {
                    case DictDataStatus.Enabled:
                        return "<font color='green'>正常</font>";

                    case DictDataStatus.Disabled:
                        return "<font color='#aaaaaa'>停用</font>";
                }

                // An unknown code is returned raw.
                return value;
            }
        }
    }

    /// <summary>
    /// 是否
    /// </summary>
    public class YesNo
    {
        public const string Yes = "1";

        public const string No = "2";

        /// <summary>
        /// 获取选项
        /// </summary>
        public static System.Collections.Generic.List<string> GetList()
        {
            // Builds a fresh list on each call, Yes then No.
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            list.Add(Yes);
            list.Add(No);
            return list;
        }

        public class Converter
        {
            /// <summary>
            /// 取得枚举值的显示文本
            /// </summary>
            /// <param name="value">枚举值</param>
            /// <returns>显示文本</returns>
            public static string Convert_Value_ToText(string value)
            {
                switch (value)
                {
                    case YesNo.Yes:
                        return "是";

                    case YesNo.No:
                        return "否";
                }

                // Codes other than "1" and "2", e.g. "0", return unchanged, so a module flag's "0"
                // is not shown as no.
                return value;
            }
        }
    }
    #endregion
}
