/*
 * Holds the string codes stored for shop promotions, covering the promotion kind and the on/off
 * state, and turns those codes into display labels. Each code set is a nested class of string
 * constants with a GetList that returns them in declaration order. The Converter classes map a
 * stored code to its label, optionally inside a colored HTML font tag. Codes are compared as exact
 * strings, so the leading zero in the kind codes matters.
 */
#region using

using System;
using System.Collections.Generic;
using System.Diagnostics;


#endregion


namespace PRINENOR.Modules.Shop.Core.Enums
{
    /// <summary>
    /// 活动表
    /// </summary>
    public class Activity
    {
        #region 活动类型

        /// <summary>
        /// Kind codes are two characters with a leading zero, so a stored "1" is not read as "01"
        /// anywhere in this file.
        /// </summary>
        public class ActivityType
        {
            /// <summary>
            /// 满额打折
            /// </summary>
            public const string MEDZ = "01";
            /// <summary>
            /// 满额包邮
            /// </summary>
            public const string MEBY = "02";
            /// <summary>
            /// 满额赠券
            /// </summary>
            public const string MEZQ = "03";
            /// <summary>
            /// 满额赠礼品
            /// </summary>
            public const string MEZLP = "04";
            /// <summary>
            /// 批发打折
            /// </summary>
            public const string PFDZ = "05";
            /// <summary>
            /// 买几增几
            /// </summary>
            public const string MJZJ = "06";

            /// <summary>
            /// A fresh list is built on each call, 01 through 06 in declaration order, so a caller
            /// may change it without touching another caller's copy.
            /// </summary>
            public static List<string> GetList()
            {
                List<string> list = new List<string>();
                list.Add(MEDZ);
                list.Add(MEBY);
                list.Add(MEZQ);
                list.Add(MEZLP);
                list.Add(PFDZ);
                list.Add(MJZJ);
                return list;
            }
        }

        #endregion

        #region 活动状态

        public class ActivityStatus
        {
            public const string Disabled = "0";
            public const string Enabled = "1";

            public static List<string> GetList()
            {
                List<string> list = new List<string>();
                list.Add(Disabled);
                list.Add(Enabled);
                return list;
            }
        }

        #endregion

        #region 状态转换

        public class Converter
        {
            public class ActivityStatusConverter
            {
                /// <summary>
                /// The case labels are literals, not ActivityStatus constants, so any change to
                /// Enabled or Disabled must be repeated in both switches here. Null or empty input
                /// is returned as is, and a code other than 0 or 1 falls out of both switches and
                /// comes back raw, with no markup even when showColor is true.
                /// </summary>
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case "1": return "<font color='green'>已开启</font>";
                            case "0": return "<font color='#aaaaaa'>未开启</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case "1": return "已开启";
                            case "0": return "未开启";
                        }
                    }
                    return value.ToString();   // 返回原值
                }
            }
            public class ActivityTypeConverter
            {
                /// <summary>
                /// For example "05" yields the wholesale-discount label, while "5" matches no case
                /// and is returned unchanged.
                /// </summary>
                public static string Convert_Value_ToText(string value)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    switch (value)
                    {
                        case "01": return "满额打折";
                        case "02": return "满额包邮";
                        case "03": return "满额赠券";
                        case "04": return "满额赠礼品";
                        case "05": return "批发打折";
                        case "06": return "买几增几";
                    }
                    return value.ToString();   // 返回原值
                }
            }
        }
        #endregion
    }
}
