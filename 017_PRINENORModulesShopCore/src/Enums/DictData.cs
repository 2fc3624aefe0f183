#region using

using System;
using System.Collections.Generic;


#endregion


namespace PRINENOR.Modules.Shop.Core.Enums
{
    #region 字典

    /// <summary>
    /// 字典数据的状态
    /// </summary>
    public class DictDataStatus
    {
        /// <summary>
        /// Codes "1" and "2"; note that "2" means disabled, not "0".
        /// </summary>
        public const string Enabled = "1";
        public const string Disabled = "2";

        public static List<string> GetList()
        {
            List<string> list = new List<string>();
            list.Add(Enabled);
            list.Add(Disabled);
            return list;
        }

        public class Converter
        {
            /// <summary>
            /// A null value is returned as null, like the other converters.
            /// </summary>
            public static string Convert_Value_ToText(string value)
            {
                switch (value)
                {
                    case "1": return "正常";
                    case "2": return "停用";
                }
                return value;   // 返回原值
            }

            /// <summary>
            /// Returns the colored HTML form when showColor is true, otherwise the plain text.
            /// </summary>
            public static string Convert_Value_ToText(string value, bool showColor)
            {
                if (!showColor) return Convert_Value_ToText(value);
                switch (value)
                {
                    case "1": return "<font color='green'>正常</font>";
                    case "2": return "<font color='#aaaaaa'>停用</font>";
                }
                return value;
            }
        }
    }

    /// <summary>
    /// A top-level copy of DictDataStatus.Converter with the same codes and labels; the two must be
    /// kept in agreement.
    /// </summary>
    public class DictDataStatusConverter
    {
        /// <summary>
        /// 状态值转换文本
        /// </summary>
        /// <returns></returns>
        public static string Convert_Value_ToText(string value)
        {
            switch (value)
            {
                case "1": return "正常";
                case "2": return "停用";
            }
            return value;   // 返回原值
        }

        /// <summary>
        /// 状态值转换文本
        /// </summary>
        /// <returns></returns>
        public static string Convert_Value_ToText(string value, bool showColor)
        {
            // Plain text when showColor is false; otherwise HTML.
            if (!showColor) return Convert_Value_ToText(value);
            switch (value)
            {
                case "1": return "<font color='green'>正常</font>";
                case "2": return "<font color='#aaaaaa'>停用</font>";
            }
            return value;
        }
    }
    #endregion
}
