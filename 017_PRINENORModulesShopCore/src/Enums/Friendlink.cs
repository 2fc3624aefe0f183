/*
 * Holds the three publication-state codes for friend links and a converter from a state code to
 * its label, optionally wrapped in a colored HTML font tag. GetList returns the codes in
 * declaration order, and the converter's literal cases must be kept in step with those constants.
 */
#region using

using System;
using System.Collections.Generic;


#endregion


namespace PRINENOR.Modules.Shop.Core.Enums
{
    public class Friendlink
    {
        public class Status
        {
            public const string Draft = "1";
            public const string Released = "2";
            public const string Closed = "3"; 

            /// <summary>
            /// A new list is built on each call, so the caller owns the result.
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

        #region 状态转换

        public class Converter
        {
            public class StatusConverter
            {
                /// <summary>
                /// Null or empty input is returned as is. A code other than 1, 2 or 3 drops through
                /// whichever switch showColor selects and is returned unchanged, with no markup.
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
