/*
 * Defines string codes for navigation menu entries, covering whether an entry sits in the top or
 * bottom bar and how its link opens, with GetList helpers and converters to labels. Each converter
 * returns the label for a known code and the input itself for null, empty or unknown codes, so any
 * stored value can be passed through for display.
 */
#region using

using System;
using System.Collections.Generic;


#endregion


namespace PRINENOR.Modules.Shop.Core.Enums
{
    public class NavMenuItem
    {
        #region 导航栏菜单项类型

        public class ItemType
        {
            public const string TopNavItem = "1";
            public const string BottomNavItem = "2";

            /// <summary>
            /// TopNavItem and BottomNavItem are listed, matching the codes the converter labels.
            /// </summary>
            public static List<string> GetList()
            {
                List<string> list = new List<string>();
                list.Add(TopNavItem);
                list.Add(BottomNavItem);
                return list;
            }
        }

        #endregion

        #region 打开方式

        public class OpenType
        {
            public const string OpenInNewWindow = "1";
            public const string OpenInCurrentWindow = "2";

            /// <summary>
            /// These are the same values as the ad and hot-keyword open types, but in a separate
            /// class, so changing one does not change the others.
            /// </summary>
            public static List<string> GetList()
            {
                List<string> list = new List<string>();
                list.Add(OpenInNewWindow);
                list.Add(OpenInCurrentWindow);
                return list;
            }
        }

        #endregion 

        #region 状态转换

        public class Converter
        {
            public class ItemTypeConverter
            {
                /// <summary>
                /// "1" maps to the top-menu label and "2" to the bottom-menu label. These literals
                /// must match ItemType's constants.
                /// </summary>
                public static string Convert_Value_ToText(string value)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    switch (value)
                    {
                        case "1": return "顶部菜单";
                        case "2": return "底部菜单";
                    }
                    return value.ToString();   // 返回原值
                }
            }
            public class OpenTypeConverter
            {
                /// <summary>
                /// Only exact strings match, so " 1" or "01" is returned unchanged.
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
