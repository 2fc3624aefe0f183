/*
 * Defines the string codes stored for advertisements: display kind, how the link opens and
 * publication state. It also holds converters that turn the open-mode and state codes into labels.
 * Open mode and state each have a GetList that returns a new list in declaration order. The state
 * converter can wrap its label in a colored HTML font tag. Codes are plain strings compared
 * exactly, and unknown codes pass through both converters unchanged.
 */
#region using

using System;
using System.Collections.Generic;


#endregion


namespace PRINENOR.Modules.Shop.Core.Enums
{
    public class Ad
    {
        #region 广告类型

        /// <summary>
        /// The seven kind codes run from "1" to "7". This class offers constants only, with no
        /// GetList and no converter.
        /// </summary>
        public class AdType
        {
            public const string Pic = "1";
            public const string Flash = "2";
            public const string Text = "3"; 
            public const string NewWindow = "4"; 
            public const string Couplet = "5"; 
            public const string PageBackground = "6"; 
            public const string Float = "7"; 
        }

        #endregion

        #region 打开方式

        public class OpenType
        {
            public const string OpenInNewWindow = "1";
            public const string OpenInCurrentWindow = "2";

            public static List<string> GetList()
            {
                List<string> list = new List<string>();
                list.Add(OpenInNewWindow);
                list.Add(OpenInCurrentWindow);
                return list;
            }
        }
        #endregion

        #region 状态

        public class Status
        {
            public const string Draft = "1";
            public const string Released = "2";
            public const string Closed = "3"; 

            /// <summary>
            /// Returns Draft, Released and Closed as "1", "2" and "3" in a list built anew on each
            /// call.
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

        #region 状态转换

        public class Converter
        {
            public class OpenTypeConverter
            {
                /// <summary>
                /// The literal cases "1" and "2" mirror OpenType's constants and must change with
                /// them. Null or empty input is returned as is, and any other code is returned raw.
                /// </summary>
                public static string Convert_Value_ToText(string value)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    switch (value)
                    {
                        case "1": return "新窗口打开";
                        case "2": return "原窗口打开";
                    }
                    return value.ToString();   // 返回原值
                }
            }

            public class StatusConverter
            {
                /// <summary>
                /// The codes 1, 2 and 3 map to the draft, published and closed labels. With
                /// showColor true the label goes inside a font tag, so for example "2" gives the
                /// green published text. Codes outside 1 to 3 are returned without markup in either
                /// mode.
                /// </summary>
                public static string Convert_Value_ToText(string value,bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if(showColor ==true)
                    {
                        switch (value)
                        {
                            case "1": return "<font color='orange'>草稿</font>";
                            case "2": return "<font color='green'>已发布</font>";
                            case "3": return "<font color='#808080'>已关闭</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case "1": return "草稿";
                            case "2": return "已发布";
                            case "3": return "已关闭";
                        }
                    }
                    return value.ToString();
                }
            }

        }
        #endregion
    }
}
