/*
 * Gives the string codes for hot search keywords, covering their data kind and how their link
 * opens, and converts the open-mode code into a label. Only the open mode has a GetList and a
 * converter.
 */
#region using

using System;
using System.Collections.Generic;


#endregion


namespace PRINENOR.Modules.Shop.Core.Enums
{
    /// <summary>
    /// 热搜关键词
    /// </summary>
    public class HotKeywords
    {
        /// <summary>
        ///  关键词——数据类型
        /// </summary>
        public class Keywords_Type
        {
            public const string Product = "1";
        }

        /// <summary>
        /// 关键词——链接打开方式
        /// </summary>
        public class Keywords_LinkOpenType
        {
            public const string OpenInNewWindow = "1";
            public const string OpenInCurrentWindow = "2";

            /// <summary>
            /// Returns a new two-item list on each call, "1" then "2".
            /// </summary>
            public static List<string> GetList()
            {
                List<string> list = new List<string>();
                list.Add(OpenInNewWindow);
                list.Add(OpenInCurrentWindow);
                return list;
            }
        }

        #region 状态转换

        public class Converter
        {
            public class LinkOpenTypeConverter
            {
                /// <summary>
                /// The cases appear as "2" before "1", which has no effect because each case is an
                /// exact string match. Null, empty and unknown codes are returned unchanged.
                /// </summary>
                public static string Convert_Value_ToText(string value)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    switch (value)
                    {
                        case "2": return "原窗口打开";
                        case "1": return "新窗口打开";
                    }
                    return value.ToString();   // 返回原值
                }
            }
        }
        #endregion
    }
}
