/*
 * Gives the shared yes/no codes, with no as "2", and a converter from code to label.
 */
#region using

using System;
using System.Collections.Generic;


#endregion


namespace PRINENOR.Modules.Shop.Core.Enums
{
    public class YesNo
    {
        public const string Yes = "1";
        public const string No = "2";

        /// <summary>
        /// Returns "1" then "2" in a new list on each call.
        /// </summary>
        public static List<string> GetList()
        {
            List<string> list = new List<string>();
            list.Add(Yes);
            list.Add(No);
            return list;
        }

        #region 状态转换

        public class Converter
        {
            /// <summary>
            /// Unknown codes and null are returned unchanged.
            /// </summary>
            public static string Convert_Value_ToText(string value)
            {
                // There is no empty-string check: "" matches no case and comes back as "", the
                // same result the other converters give.
                switch (value)
                {
                    case "1": return "是";
                    case "2": return "否";
                }
                return value;   // 返回原值
            }
        }

        #endregion 
    }
}
