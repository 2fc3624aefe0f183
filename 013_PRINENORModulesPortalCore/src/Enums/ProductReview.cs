/*
 * Holds the product review status codes, with a GetList helper and a converter to Chinese labels
 * for pending, open and blocked reviews. Unlike the other status sets, the first code is NewReview
 * rather than Draft. The coloured labels also use black and red in place of orange and grey.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Portal.Core.Enums
{
    /// <summary>
    /// 商品评论状态枚举
    /// </summary>
    public class ProductReview
    {
        /// <summary>
        /// 状态类型
        /// </summary>
        public class Status
        {
            /// <summary>
            /// These codes share "1" to "3" with the other status sets, so a stored code is
            /// meaningful only alongside the kind of record it belongs to.
            /// </summary>
            public const string NewReview = "1";

            public const string Released = "2";

            public const string Closed = "3";

            /// <summary>
            /// 获取表示状态的值
            /// </summary>
            public static System.Collections.Generic.List<string> GetList()
            {
                // Builds a new list on each call, ordered pending, open, blocked.
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                list.Add(NewReview);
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
                    // Null or empty input returns unchanged.
                    if (string.IsNullOrEmpty(value))
                    {
                        return value;
                    }

                    if (showColor)//显示带颜色的文本
                    {
                        // In coloured mode, "1" is black (#000000), "2" green and "3" red
                        // (#FF0000), each inside an HTML font tag.
                        switch (value)
                        {
                            case Status.NewReview:
                                return "<font color='#000000'>待审核</font>";

                            case Status.Released:
                                return "<font color='green'>已开放</font>";

                            case Status.Closed:
                                return "<font color='#FF0000'>已屏蔽</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case Status.NewReview:
                                return "待审核";

                            case Status.Released:
                                return "已开放";

                            case Status.Closed:
                                return "已屏蔽";
                        }
                    }

                    // Unknown codes are echoed without markup, e.g. ("0", true) returns "0".
                    return value.ToString();
                }
            }
        }
    }
}
