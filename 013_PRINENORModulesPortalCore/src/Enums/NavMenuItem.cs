/*
 * Defines the navigation menu item code sets (site type, item type and window-open mode) as string
 * constants, each with a GetList helper that returns a fresh list of its codes. The Converter
 * class holds one converter per set, which maps a code to a Chinese label. The converters pass
 * null or empty input back unchanged and echo any code they do not recognise, so a row with
 * unexpected data still displays its raw value. NavMenuItemInfo stores Site_Type, Item_Type and
 * Open_Type as plain strings, and nothing in that class checks them against these codes.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Portal.Core.Enums
{
    /// <summary>
    /// 菜单项枚举，描述菜单项枚举类型
    /// </summary>
    public class NavMenuItem
    {
        /// <summary>
        /// 菜单项所属站点类型
        /// </summary>
        public class SiteType
        {
            /// <summary>
            /// PC is "1" and Mobile is "2". These values are shared with ItemType and OpenType, so
            /// only the field a code came from tells which set it belongs to.
            /// </summary>
            public const string PC = "1";

            public const string Mobile = "2";

            /// <summary>
            /// 获取表示站点类型的值
            /// </summary>
            public static System.Collections.Generic.List<string> GetList()
            {
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                list.Add(PC);
                list.Add(Mobile);
                return list;
            }
        }

        /// <summary>
        /// 菜单项类型
        /// </summary>
        public class ItemType
        {
            public const string TopNavItem = "1";

            public const string BottomNavItem = "2";

            /// <summary>
            /// 获取表示菜单项类型的值
            /// </summary>
            public static System.Collections.Generic.List<string> GetList()
            {
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                list.Add(TopNavItem);
                list.Add(BottomNavItem);
                return list;
            }
        }

        /// <summary>
        /// 窗口打开类型
        /// </summary>
        public class OpenType
        {
            /// <summary>
            /// These codes are identical to Ad.OpenType but are a separate declaration.
            /// </summary>
            public const string OpenInNewWindow = "1";

            public const string OpenInCurrentWindow = "2";

            /// <summary>
            /// 获取表示窗口打开类型的值
            /// </summary>
            public static System.Collections.Generic.List<string> GetList()
            {
                // The order is new window first, then current window.
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                list.Add(OpenInNewWindow);
                list.Add(OpenInCurrentWindow);
                return list;
            }
        }

        /// <summary>
        /// 枚举值和显示文本之间的转换。在很多情况都会被用到。
        /// </summary>
        public class Converter
        {
            /// <summary>
            /// Maps "1" and "2" to the PC and mobile site labels.
            /// </summary>
            public class SiteTypeConverter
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

                    // String switch cases compare with ordinal equality, so inputs such as " 1" or
                    // "01" do not match and are echoed.
                    switch (value)
                    {
                        case SiteType.PC:
                            return "PC网站";

                        case SiteType.Mobile:
                            return "手机网站";
                    }

                    // Unknown codes are echoed, e.g. "3" returns "3".
                    return value.ToString();
                }
            }

            /// <summary>
            /// Maps "1" to the top-menu label and "2" to the bottom-menu label.
            /// </summary>
            public class ItemTypeConverter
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
                        case ItemType.TopNavItem:
                            return "顶部菜单";

                        case ItemType.BottomNavItem:
                            return "底部菜单";
                    }

                    // This is the echo path for codes outside the two item types.
                    return value.ToString();
                }
            }

            public class OpenTypeConverter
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

                    // Case order does not matter here; the two constants have distinct values, so
                    // at most one case can match.
                    switch (value)
                    {
                        case OpenType.OpenInCurrentWindow:
                            return "原窗口打开";

                        case OpenType.OpenInNewWindow:
                            return "新窗口打开";
                    }

                    return value.ToString();
                }
            }
        }
    }
}
