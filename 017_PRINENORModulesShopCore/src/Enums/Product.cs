using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Shop.Core.Enums
{
    /// <summary>
    /// 产品
    /// </summary>
    public class Product
    {
        #region 定义属性下拉框的静态常量变量
        /// <summary>
        /// 是否支持评论 1:Yes 0:No
        /// </summary>
        public class IsSupportComment
        {
            /// <summary>
            /// 是
            /// </summary>
            public const string Yes = "1";

            /// <summary>
            /// 否
            /// </summary>
            public const string No = "0";
        }

        /// <summary>
        /// 是否有SKU 1:Yes 0:No
        /// </summary>
        public class IsHasSKU
        {
            /// <summary>
            /// 是
            /// </summary>
            public const string Yes = "1";

            /// <summary>
            /// 否
            /// </summary>
            public const string No = "0";
        }

        /// <summary>
        /// 是否新品 1:Yes 0:No
        /// </summary>
        public class IsNew
        {
            /// <summary>
            /// 是
            /// </summary>
            public const string Yes = "1";

            /// <summary>
            /// 否
            /// </summary>
            public const string No = "0";
        }

        /// <summary>
        /// 是否热销 1:Yes 0:No
        /// </summary>
        public class IsHot
        {
            /// <summary>
            /// 是
            /// </summary>
            public const string Yes = "1";

            /// <summary>
            /// 否
            /// </summary>
            public const string No = "0";
        }

        /// <summary>
        /// 是否促销 1:Yes 0:No
        /// </summary>
        public class IsPromotional
        {
            /// <summary>
            /// 是
            /// </summary>
            public const string Yes = "1";

            /// <summary>
            /// 否
            /// </summary>
            public const string No = "0";
        }

        /// <summary>
        /// 是否推荐 1:Yes 0:No
        /// </summary>
        public class IsCommend
        {
            /// <summary>
            /// 是
            /// </summary>
            public const string Yes = "1";

            /// <summary>
            /// 否
            /// </summary>
            public const string No = "0";
        }
             
        /// <summary>
        /// 产品状态
        /// </summary>
        public class Status
        {
            /// <summary>
            /// 草稿
            /// </summary>
            public const string Draft = "1";
            /// <summary>
            /// 已发布
            /// </summary>
            public const string Released = "2";
            /// <summary>
            /// 已关闭
            /// </summary>
            public const string Closed = "3";

            /// <summary>
            /// A new list is built on each call, in the order Draft, Released, Closed. Callers can
            /// change it without affecting other callers.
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

        #region 为了方便报表开发设计一些转换器类方便将属性里不易读的值转换为有意义的值
        /// <summary>
        /// 属性值列表的转换器
        /// </summary>
        public class Converter
        {
            /// <summary>
            /// 产品状态转换器
            /// </summary>
            public class StatusConverter
            {
                /// <summary>
                /// The codes are the same as in Article.Status, but the texts here are listing
                /// states: "1" is 未上架, "2" is 已上架 and "3" is 已下架.
                /// </summary>
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (string.IsNullOrEmpty(value))
                        return value;

                    if (showColor)
                    {
                        switch (value)
                        {
                            case Product.Status.Draft:
                                return "<font color='orange'>未上架</font>";
                            case Product.Status.Released:
                                return "<font color='green'>已上架</font>";
                            case Product.Status.Closed:
                                return "<font color='#808080'>已下架</font>";
                        }

                        // An unknown code is returned unchanged, without markup, even when
                        // showColor is true.
                        return value.ToString();
                    }
                    else
                    {
                        switch (value)
                        {
                            case Product.Status.Draft:
                                return "未上架";
                            case Product.Status.Released:
                                return "已上架";
                            case Product.Status.Closed:
                                return "已下架";
                        }

                        // An unknown code is returned unchanged.
                        return value.ToString();
                    }
                }
            }
        }
        #endregion
    }
}
