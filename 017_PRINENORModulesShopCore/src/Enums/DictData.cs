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
            /// There is no null or empty guard here, so a null value reaches value.ToString() and
            /// throws, unlike the other converters.
            /// </summary>
            public static string Convert_Value_ToText(string value)
            {
                switch (value)
                {
                    case "1": return "正常";
                    case "2": return "停用";
                }
                return value.ToString();   // 返回原值
            }

            /// <summary>
            /// showColor is never read; this overload always returns the colored HTML form.
            /// </summary>
            public static string Convert_Value_ToText(string value, bool showColor)
            {
                switch (value)
                {
                    case "1": return "<font color='green'>正常</font>";
                    case "2": return "<font color='#aaaaaa'>停用</font>";
                }
                return value.ToString();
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
            return value.ToString();   // 返回原值
        }

        /// <summary>
        /// 状态值转换文本
        /// </summary>
        /// <returns></returns>
        public static string Convert_Value_ToText(string value, bool showColor)
        {
            // showColor is ignored, so the output is always HTML, and null input throws on
            // ToString.
            switch (value)
            {
                case "1": return "<font color='green'>正常</font>";
                case "2": return "<font color='#aaaaaa'>停用</font>";
            }
            return value.ToString();
        }
    }
    #endregion
}
