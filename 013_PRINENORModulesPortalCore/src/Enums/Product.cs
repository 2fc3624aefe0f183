/*
 * Defines the product code sets as string constants: five yes/no flags coded "1" and "0", and a
 * three-value status with a GetList helper. Only the status set has a converter. It maps codes to
 * Chinese wording for not yet online, online and offline, rather than the draft/released wording
 * of the other modules, optionally coloured with an HTML font tag. Null or empty input and unknown
 * codes come back unchanged.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Portal.Core.Enums
{
    /// <summary>
    /// 商品枚举，描述商品枚举类型
    /// </summary>
    public class Product
    {
        /// <summary>
        /// 是否支持评论
        /// </summary>
        public class IsSupportComment
        {
            /// <summary>
            /// As with the article flags, No is "0" rather than the "2" used by YesNo. None of the
            /// five flag sets has a GetList or a converter.
            /// </summary>
            public const string Yes = "1";

            public const string No = "0";
        }

        /// <summary>
        /// 是否有SKU属性
        /// </summary>
        public class IsHasSKU
        {
            public const string Yes = "1";
            public const string No = "0";
        }

        /// <summary>
        /// 是否新品
        /// </summary>
        public class IsNew
        {
            public const string Yes = "1";

            public const string No = "0";
        }

        /// <summary>
        /// 是否热点
        /// </summary>
        public class IsHot
        {
            public const string Yes = "1";
            public const string No = "0";
        }

        /// <summary>
        /// 是否推荐
        /// </summary>
        public class IsCommend
        {
            public const string Yes = "1";
            public const string No = "0";
        }

        /// <summary>
        /// 商品状态
        /// </summary>
        public class Status
        {
            /// <summary>
            /// The codes match the other status sets ("1" to "3"), but the labels read as not yet
            /// online, online and offline.
            /// </summary>
            public const string Draft = "1";

            public const string Released = "2";

            public const string Closed = "3";

            /// <summary>
            /// 获取表示商品状态的一组值
            /// </summary>
            public static System.Collections.Generic.List<string> GetList()
            {
                // Builds a new list on each call, ordered draft, released, closed.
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
                    // Null and empty input return before the colour choice is made.
                    if (string.IsNullOrEmpty(value))
                    {
                        return value;
                    }

                    // The colours follow the shared scheme: orange for "1", green for "2" and grey
                    // #808080 for "3".
                    if (showColor)//显示带颜色的文本
                    {
                        switch (value)
                        {
                            case Status.Draft:
                                return "<font color='orange'>未上线</font>";

                            case Status.Released:
                                return "<font color='green'>已上线</font>";

                            case Status.Closed:
                                return "<font color='#808080'>已下线</font>";
                        }
                    }
                    else
                    {
                        // The plain branch returns the same three labels without markup.
                        switch (value)
                        {
                            case Status.Draft:
                                return "未上线";

                            case Status.Released:
                                return "已上线";

                            case Status.Closed:
                                return "已下线";
                        }
                    }

                    // Unrecognised codes, e.g. "0", are echoed without markup whatever showColor
                    // is.
                    return value.ToString();
                }
            }
        }
    }
}
