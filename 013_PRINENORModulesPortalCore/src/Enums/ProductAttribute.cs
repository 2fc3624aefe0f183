/*
 * Declares two product attribute code sets as string constants. Only AttributeValueType has a
 * GetList helper and a converter to Chinese labels (single select, multi select, free input);
 * UsageMode consists of constants alone.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Portal.Core.Enums
{
    /// <summary>
    /// 商城-商品属性枚举，描述商城-商品属性枚举类型
    /// </summary>
    public class ProductAttribute
    {
        /// <summary>
        /// 使用方式
        /// </summary>
        public class UsageMode
        {
            /// <summary>
            /// Attribute is "1" and Specification is "2"; nothing in this file lists or labels
            /// them.
            /// </summary>
            public const string Attribute = "1";
            public const string Specification = "2";
        }

        /// <summary>
        /// 配置类型
        /// </summary>
        public class AttributeValueType
        {
            public const string SingleSelect = "1";

            public const string MultiSelect = "2";

            public const string FreeInputText = "3";

            /// <summary>
            /// 获取表示配置类型的一组值
            /// </summary>
            public static System.Collections.Generic.List<string> GetList()
            {
                // Builds a fresh list on each call, in single, multi, free-input order.
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                list.Add(SingleSelect);
                list.Add(MultiSelect);
                list.Add(FreeInputText);
                return list;
            }
        }

        /// <summary>
        /// 枚举值和显示文本之间的转换。在很多情况都会被用到。
        /// </summary>
        public class Converter
        {
            public class AttributeValueTypeConverter
            {
                /// <summary>
                /// 取得枚举值的显示文本
                /// </summary>
                /// <param name="value">枚举值</param>
                /// <returns>显示文本</returns>
                public static string Convert_Value_ToText(string value)
                {
                    // Null or empty input is returned unchanged.
                    if (string.IsNullOrEmpty(value))
                    {
                        return value;
                    }

                    // The three cases cover every AttributeValueType constant, so only codes
                    // outside "1" to "3" reach the fallback.
                    switch (value)
                    {
                        case AttributeValueType.SingleSelect:
                            return "单选";

                        case AttributeValueType.MultiSelect:
                            return "多选";

                        case AttributeValueType.FreeInputText:
                            return "自由输入";
                    }

                    // The fallback echoes the code, e.g. "4" returns "4".
                    return value.ToString();
                }
            }
        }
    }
}
