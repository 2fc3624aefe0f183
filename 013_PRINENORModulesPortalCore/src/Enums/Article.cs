/*
 * Defines the article code sets as string constants: four yes/no flags coded "1" and "0", and a
 * three-value status with a GetList helper. Nested converter classes turn a code into display
 * text. The flag converters show a check mark for "1" and nothing for "0", while the status
 * converter gives Chinese labels, optionally wrapped in a coloured HTML font tag. Every converter
 * returns null or empty input unchanged and echoes unknown codes, so callers get a string back for
 * any non-null input.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Portal.Core.Enums
{
    /// <summary>
    /// 文章枚举，描述文章枚举类型
    /// </summary>
    public class Article
    {
        /// <summary>
        /// 是否加亮
        /// </summary>
        public class IsHighlight
        {
            /// <summary>
            /// Flags here use "0" for no, whereas YesNo in Public.cs uses "2", so a value from one
            /// set cannot be checked against the constants of the other.
            /// </summary>
            public const string Yes = "1";
            public const string No = "0";
        }

        /// <summary>
        /// 是否置顶
        /// </summary>
        public class IsSetTop
        {
            public const string Yes = "1";

            public const string No = "0";
        }

        /// <summary>
        /// 是否热点
        /// </summary>
        public class IsHeadline
        {
            public const string Yes = "1";
            public const string No = "0";
        }

        /// <summary>
        /// 是否锁定（不允许评论）
        /// </summary>
        public class IsLocked
        {
            public const string Yes = "1";
            public const string No = "0";
        }

        /// <summary>
        /// 文章状态
        /// </summary>
        public class Status
        {
            /// <summary>
            /// Draft is "1", Released "2" and Closed "3". These are the same codes and labels as
            /// Ad.Status, though the two classes are independent.
            /// </summary>
            public const string Draft = "1";

            public const string Released = "2";

            public const string Closed = "3";

            /// <summary>
            /// 获取表示文章状态的一组值
            /// </summary>
            public static System.Collections.Generic.List<string> GetList()
            {
                // Returns a fresh list in draft, released, closed order each time.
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
            /// <summary>
            /// The four flag converters in this class share one shape and differ only in which
            /// constants they compare against; all of those constants are "1" and "0".
            /// </summary>
            public class IsHeghlightConverter
            {
                /// <summary>
                /// 取得枚举值的显示文本
                /// </summary>
                /// <param name="value">枚举值</param>
                /// <returns>显示文本</returns>
                public static string Convert_Value_ToText(string value)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        return value;
                    }

                    switch (value)
                    {
                        // A "no" shows as an empty string, which is the same output as empty
                        // input, so the display cannot tell "0" from a missing value.
                        case IsHighlight.No:
                            return "";

                        // A "yes" shows as a single check-mark character.
                        case IsHighlight.Yes:
                            return "√";
                    }

                    // Values other than "0" and "1" are echoed, e.g. "2" returns "2".
                    return value.ToString();
                }
            }

            /// <summary>
            /// Same mapping as IsHeghlightConverter, applied to IsSetTop.
            /// </summary>
            public class IsSetTopConverter
            {
                /// <summary>
                /// 取得枚举值的显示文本
                /// </summary>
                /// <param name="value">枚举值</param>
                /// <returns>显示文本</returns>
                public static string Convert_Value_ToText(string value)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        return value;
                    }

                    switch (value)
                    {
                        case IsSetTop.No:
                            return "";

                        case IsSetTop.Yes:
                            return "√";
                    }

                    return value.ToString();
                }
            }

            /// <summary>
            /// Same mapping, applied to IsHeadline codes.
            /// </summary>
            public class IsHeadlineConverter
            {
                /// <summary>
                /// 取得枚举值的显示文本
                /// </summary>
                /// <param name="value">枚举值</param>
                /// <returns>显示文本</returns>
                public static string Convert_Value_ToText(string value)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        return value;
                    }

                    switch (value)
                    {
                        case IsHeadline.No:
                            return "";

                        case IsHeadline.Yes:
                            return "√";
                    }

                    return value.ToString();
                }
            }

            /// <summary>
            /// Same mapping, applied to IsLocked codes.
            /// </summary>
            public class IsLockedConverter
            {
                /// <summary>
                /// 取得枚举值的显示文本
                /// </summary>
                /// <param name="value">枚举值</param>
                /// <returns>显示文本</returns>
                public static string Convert_Value_ToText(string value)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        return value;
                    }

                    switch (value)
                    {
                        case IsLocked.No:
                            return "";

                        case IsLocked.Yes:
                            return "√";
                    }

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
                    // Empty input is checked before showColor, so a font tag is never built around
                    // an empty label.
                    if (string.IsNullOrEmpty(value))
                    {
                        return value;
                    }

                    // With showColor, draft is orange, released is green and closed is grey
                    // (#808080), each wrapped in an HTML font tag.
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
                        // The plain branch returns the same three labels with no markup.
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

                    // An unknown code, e.g. "4", returns "4" from either branch and is not wrapped
                    // in markup.
                    return value.ToString();
                }
            }
        }
    }
}
