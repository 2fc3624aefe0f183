/*
 * Holds the stored string codes for article flags and statuses and turns them into display text
 * for lists and reports. The four flag classes each define Yes as "1" and No as "0". Status
 * defines the draft, released and closed codes "1", "2" and "3", and GetList returns them in that
 * order. Every converter returns null or empty input unchanged and passes any unknown code back as
 * stored.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Shop.Core.Enums
{
    /// <summary>
    /// 文章
    /// </summary>
    public class Article
    {
        #region 定义属性下拉框的静态常量变量
        /// <summary>
        /// 加粗高亮 1:Yes 0:No
        /// </summary>
        public class IsHighlight
        {
            /// <summary>
            /// 是
            /// </summary>
            public const string Yes = "1";

            /// <summary>
            /// 否
            /// </summary>
            public const string No = "0";
        }

        /// <summary>
        /// 置顶 1:Yes 0:No
        /// </summary>
        public class IsSetTop
        {
            /// <summary>
            /// 是
            /// </summary>
            public const string Yes = "1";

            /// <summary>
            /// 否
            /// </summary>
            public const string No = "0";
        }

        /// <summary>
        /// 是否头条 1:Yes 0:No
        /// </summary>
        public class IsHeadline
        {
            /// <summary>
            /// 是
            /// </summary>
            public const string Yes = "1";

            /// <summary>
            /// 否
            /// </summary>
            public const string No = "0";
        }
        
        /// <summary>
        /// 是否锁定 1:Yes 0:No
        /// </summary>
        public class IsLocked
        {
            /// <summary>
            /// 是
            /// </summary>
            public const string Yes = "1";

            /// <summary>
            /// 否
            /// </summary>
            public const string No = "0";
        }

        /// <summary>
        /// 文章状态
        /// </summary>
        public class Status
        {
            /// <summary>
            /// 草稿
            /// </summary>
            public const string Draft = "1";
            /// <summary>
            /// 已发布
            /// </summary>
            public const string Released = "2";
            /// <summary>
            /// 已关闭
            /// </summary>
            public const string Closed = "3";

            /// <summary>
            /// Builds a new list on each call, so a caller can change it without affecting later
            /// calls. The order is Draft, Released, Closed.
            /// </summary>
            public static List<string> GetList()
            {
                List<string> list = new List<string>();
                list.Add(Draft);
                list.Add(Released);
                list.Add(Closed);

                return list;
            }
        }
        #endregion

        #region 为了方便报表开发设计一些转换器类方便将属性里不易读的值转换为有意义的值
        /// <summary>
        /// 属性值列表的转换器
        /// </summary>
        public class Converter
        {
            /// <summary>
            /// 加粗高亮转换器
            /// </summary>
            public class IsHeghlightConverter
            {
                /// <summary>
                /// Maps "1" to a check mark and "0" to an empty string, so a grid column shows a
                /// mark only for highlighted articles. Any other value is returned as stored.
                /// </summary>
                public static string Convert_Value_ToText(string value)
                {
                    if (string.IsNullOrEmpty(value))
                        return value;

                    // The case labels are literals equal to IsHighlight.Yes and No, so changing
                    // those constants would not change this switch.
                    switch (value)
                    {
                        case "0":
                            return "";
                        case "1":
                            return "√";
                    }

                    return value.ToString();
                }
            }

            /// <summary>
            /// 置顶转换器
            /// </summary>
            public class IsSetTopConverter
            {
                /// <summary>
                /// Same mapping as the highlight converter, applied to the set-top flag: "1"
                /// becomes a check mark, "0" blank, anything else unchanged.
                /// </summary>
                public static string Convert_Value_ToText(string value)
                {
                    if (string.IsNullOrEmpty(value))
                        return value;

                    switch (value)
                    {
                        case "0":
                            return "";
                        case "1":
                            return "√";
                    }

                    return value.ToString();
                }
            }

            /// <summary>
            /// 是否头条转换器
            /// </summary>
            public class IsHeadlineConverter
            {
                /// <summary>
                /// Same mapping for the headline flag. It uses its own literal "0" and "1" rather
                /// than the IsHeadline constants.
                /// </summary>
                public static string Convert_Value_ToText(string value)
                {
                    if (string.IsNullOrEmpty(value))
                        return value;

                    switch (value)
                    {
                        case "0":
                            return "";
                        case "1":
                            return "√";
                    }

                    return value.ToString();
                }
            }

            /// <summary>
            /// 是否锁定转换器
            /// </summary>
            public class IsLockedConverter
            {
                /// <summary>
                /// Same mapping for the locked flag, so a locked article shows a check mark and an
                /// unlocked one a blank cell.
                /// </summary>
                public static string Convert_Value_ToText(string value)
                {
                    if (string.IsNullOrEmpty(value))
                        return value;

                    switch (value)
                    {
                        case "0":
                            return "";
                        case "1":
                            return "√";
                    }

                    return value.ToString();
                }
            }

            /// <summary>
            /// 文章状态转换器
            /// </summary>
            public class StatusConverter
            {
                /// <summary>
                /// showColor chooses between plain labels and the same labels wrapped in an HTML
                /// font tag: orange for draft, green for released and grey #808080 for closed. The
                /// tagged form shows as colour only where the text is rendered as HTML.
                /// </summary>
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (string.IsNullOrEmpty(value))
                        return value;

                    if (showColor)
                    {
                        switch (value)
                        {
                            // Article.Status members are const strings, which lets them serve as
                            // case labels and keeps this switch in step with the codes.
                            case Article.Status.Draft:
                                return "<font color='orange'>草稿</font>";
                            case Article.Status.Released:
                                return "<font color='green'>已发布</font>";
                            case Article.Status.Closed:
                                return "<font color='#808080'>已关闭</font>";
                        }

                        // An unknown code comes back without any markup, even when showColor is
                        // set.
                        return value.ToString();
                    }
                    else
                    {
                        switch (value)
                        {
                            case Article.Status.Draft:
                                return "草稿";
                            case Article.Status.Released:
                                return "已发布";
                            case Article.Status.Closed:
                                return "已关闭";
                        }

                        // Without colour, unknown codes likewise come back as the raw stored
                        // value.
                        return value.ToString();
                    }
                }
            }
        }
        #endregion
    }
}
