/*
 * Holds the friendlink status codes as string constants, with a GetList helper and a converter to
 * Chinese labels. The codes "1" to "3", the labels and the colours match Ad.Status and
 * Article.Status. Each class declares its own copy, however, so a change to one is not picked up
 * by the others.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Portal.Core.Enums
{
    /// <summary>
    /// 友情链接枚举，描述友情链接枚举类型
    /// </summary>
    public class Friendlink
    {
        /// <summary>
        /// 状态类型
        /// </summary>
        public class Status
        {
            public const string Draft = "1";

            public const string Released = "2";

            public const string Closed = "3";

            /// <summary>
            /// 获取表示状态的值
            /// </summary>
            public static System.Collections.Generic.List<string> GetList()
            {
                // Each call returns a new list ordered draft, released, closed.
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                list.Add(Draft);
                list.Add(Released);
                list.Add(Closed);
                return list;
            }
        }

        /// <summary>
        /// 枚举值和显示文本之间的转换。在很多情况都会被用到。
        /// </summary>
        public class Converter
        {
            public class StatusConverter
            {
                /// <summary>
                /// 取得枚举值的显示文本
                /// </summary>
                /// <param name="value">枚举值</param>
                /// <returns>显示文本</returns>
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    // Null or empty input passes through unchanged before any branch is chosen.
                    if (string.IsNullOrEmpty(value))
                    {
                        return value;
                    }

                    // True selects HTML font-tag output; false selects the same labels as plain
                    // text.
                    if (showColor)//显示带颜色的文本
                    {
                        switch (value)
                        {
                            case Status.Draft:
                                return "<font color='orange'>草稿</font>";

                            case Status.Released:
                                return "<font color='green'>已发布</font>";

                            case Status.Closed:
                                return "<font color='#808080'>已关闭</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case Status.Draft:
                                return "草稿";

                            case Status.Released:
                                return "已发布";

                            case Status.Closed:
                                return "已关闭";
                        }
                    }

                    // Unknown codes fall through both switches and come back as given, e.g. ("7",
                    // true) returns "7" with no markup.
                    return value.ToString();
                }
            }
        }
    }
}
