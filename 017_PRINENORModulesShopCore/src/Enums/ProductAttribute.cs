/*
 * Defines the string codes for how a product attribute is used and what kind of value it takes,
 * plus a converter from the value-kind code to a label. Only the value kind has a GetList and a
 * converter.
 */
#region using

using System;
using System.Collections.Generic;


#endregion


namespace PRINENOR.Modules.Shop.Core.Enums
{
    /// <summary>
    /// 商品属性
    /// </summary>
    public class ProductAttribute
    {
        #region 属性应用方式

        public class UsageMode
        {
            public const string Attribute = "1";
            public const string Specification = "2";
        }


        #endregion

        #region 属性的值类型

        public class AttributeValueType
        {
            public const string SingleSelect = "1";
            public const string MultiSelect = "2";
            public const string FreeInputText = "3"; 

            /// <summary>
            /// Returns single-select, multi-select and free input as "1", "2" and "3" in a new list
            /// each call.
            /// </summary>
            public static List<string> GetList()
            {
                List<string> list = new List<string>();
                list.Add(SingleSelect);
                list.Add(MultiSelect);
                list.Add(FreeInputText);
                return list;
            }
        }

        #endregion

        #region 状态转换

        public class Converter
        {
            public class AttributeValueTypeConverter
            {
                /// <summary>
                /// "1" maps to single choice, "2" to multiple choice and "3" to free input. There
                /// is no colored form, and null, empty or other codes are returned unchanged.
                /// </summary>
                public static string Convert_Value_ToText(string value)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    switch (value)
                    {
                        case "1": return "单选";
                        case "2": return "多选";
                        case "3": return "自由输入";
                    }
                    return value.ToString();
                }
            }
        }
        #endregion
    }
}
