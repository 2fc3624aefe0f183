/*
 * Holds the yes/no code for whether a product category appears on the home page and a converter
 * that shows that code as a label, optionally inside a colored font tag.
 */
#region using

using System;


#endregion


namespace PRINENOR.Modules.Shop.Core.Enums
{
    /// <summary>
    /// 商品分类
    /// </summary>
    public class ProductCategory
    {
        /// <summary>
        /// Uses "1" and "0", like the order flags and unlike YesNo, where no is "2".
        /// </summary>
        public class IsShowInHomepage
        {
            public const string Yes = "1";
            public const string No = "0";
        }

        #region 状态转换

        public class Converter
        {
            public class IsShowInHomepageConverter
            {
                /// <summary>
                /// The colored and the plain modes show the same words, 是 and 否.
                /// </summary>
                public static string Convert_Value_ToText(string value,bool showColor)
                {
                    // Null or empty input returns immediately. For example ("0", true) yields
                    // black no text, and ("2", true) returns "2" unchanged.
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case "1": return "<font color='green'>是</font>";
                            case "0": return "<font color='#000000'>否</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case "1": return "是";
                            case "0": return "否";
                        }
                    }
                    return value.ToString();
                }
            }
        }
        #endregion
    }
}
