/*
 * Groups the ad module's code sets as classes of public string constants, so codes are stored and
 * compared as text such as "1" rather than as C# enum values. Status and OpenType also offer
 * GetList, which builds a list of their codes in declaration order. The nested Converter classes
 * map a code to its Chinese display text. The converters pass null or empty input through
 * unchanged and return any code they do not recognise as its own text, so rendering does not fail
 * on odd data.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Portal.Core.Enums
{
    /// <summary>
    /// 广告枚举，描述广告枚举类型
    /// </summary>
    public class Ad
    {
        /// <summary>
        /// 广告类型
        /// </summary>
        public class AdType
        {
            /// <summary>
            /// Seven ad kinds, coded "1" to "7". Unlike the other sets in this file, this one has
            /// no GetList or converter, so a caller needing every type or its label must supply
            /// that itself.
            /// </summary>
            public const string Pic = "1";

            public const string Flash = "2";

            public const string Text = "3";

            public const string NewWindow = "4";

            public const string Couplet = "5";

            public const string PageBackground = "6";

            public const string Float = "7";
        }

        /// <summary>
        /// 窗口打开类型
        /// </summary>
        public class OpenType
        {
            /// <summary>
            /// These are the same codes as NavMenuItem.OpenType, but declared separately, so
            /// editing one set leaves the other unchanged.
            /// </summary>
            public const string OpenInNewWindow = "1";

            public const string OpenInCurrentWindow = "2";

            /// <summary>
            /// 获取表示窗口打开类型的值
            /// </summary>
            public static System.Collections.Generic.List<string> GetList()
            {
                // A new list is built on each call, so a caller may add to it or sort it without
                // affecting later calls.
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                list.Add(OpenInNewWindow);
                list.Add(OpenInCurrentWindow);
                return list;
            }
        }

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
            public class OpenTypeConverter
            {
                /// <summary>
                /// 取得枚举值的显示文本
                /// </summary>
                /// <param name="value">枚举值</param>
                /// <returns>显示文本</returns>
                public static string Convert_Value_ToText(string value)
                {
                    // Null or empty input is returned as given, so a null code yields null rather
                    // than text.
                    if (string.IsNullOrEmpty(value))
                    {
                        return value;
                    }

                    switch (value)
                    {
                        case OpenType.OpenInCurrentWindow:
                            return "原窗口打开";

                        case OpenType.OpenInNewWindow:
                            return "新窗口打开";
                    }

                    // Any other code comes back as itself, e.g. "3" returns "3".
                    return value.ToString();
                }
            }

            public class StatusConverter
            {
                /// <summary>
                /// 取得枚举值的显示文本
                /// </summary>
                /// <param name="value">枚举值</param>
                /// <returns>显示文本</returns>
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        return value;
                    }

                    // Coloured output wraps the label in an HTML font tag, so it only displays as
                    // intended where that markup is rendered rather than encoded.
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

                    // Only an unknown code reaches this line, and it is returned without a font
                    // tag even when showColor is true, e.g. ("5", true) gives "5".
                    return value.ToString();
                }
            }
        }
    }
}
