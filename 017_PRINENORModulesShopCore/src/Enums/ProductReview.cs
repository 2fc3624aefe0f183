/*
 * Defines the moderation-state codes for product reviews and a converter from state to label,
 * either plain or in a colored font tag. GetList returns the three codes in declaration order.
 */
#region using

using System;
using System.Collections.Generic;


#endregion


namespace PRINENOR.Modules.Shop.Core.Enums
{
    public class ProductReview
    {
        #region 状态

        public class Status
        {
            public const string NewReview = "1";
            public const string Released = "2";
            public const string Closed = "3";

            /// <summary>
            /// Builds a new list on each call, so callers may change it freely.
            /// </summary>
            public static List<string> GetList()
            {
                List<string> list = new List<string>();
                list.Add(NewReview);
                list.Add(Released);
                list.Add(Closed);
                return list;
            }
        }

        #endregion

        #region 状态转换

        public class Converter
        {
            public class StatusConverter
            {
                /// <summary>
                /// "1" maps to awaiting review in black, "2" to open in green and "3" to blocked in
                /// red. The literals must match Status's constants. Null, empty and other codes are
                /// returned as given, without markup.
                /// </summary>
                public static string Convert_Value_ToText(string value,bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case "1": return "<font color='#000000'>待审核</font>";
                            case "2": return "<font color='green'>已开放</font>";
                            case "3": return "<font color='#FF0000'>已屏蔽</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case "1": return "待审核";
                            case "2": return "已开放";
                            case "3": return "已屏蔽";
                        }
                    }
                    return value.ToString();
                }
            }
        }
        #endregion
    }
}
