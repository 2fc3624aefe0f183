/*
 * Collects the string codes an order record carries (order and payment kinds, yes/no flags, the
 * order state, and refund kind, quantity, state and path) and converts each code into a display
 * label. Every converter follows one path. Null or empty input is returned untouched. A known code
 * picks its label from the plain or colored switch that showColor selects. Any other code is
 * returned as given. Every converter except TransactionTypeConverter uses the constants themselves
 * as case labels, so a value changed in a constant class flows into its converter without further
 * edits.
 */
#region using

using System;
using System.Collections.Generic;


#endregion


namespace PRINENOR.Modules.Shop.Core.Enums
{
    /// <summary>
    /// Acts only as a container: it holds no fields or instances, just the nested code classes and
    /// their converters, all reached statically.
    /// </summary>
    public class Order
    {
        /// <summary>
        /// 订单类型
        /// </summary>
        public class OrderType
        {
            public const string NormalOrder = "1";  // 普通订单
            public const string FlashsaleOrder = "2";   // 抢购订单
        }


        /// <summary>
        /// 交易方式
        /// </summary>
        public class TransactionType
        {
            /// <summary>
            /// The constant names are the Chinese labels themselves, and TransactionTypeConverter
            /// returns those same words. Its cases use the literals "1" and "2", so a change here
            /// must be repeated there.
            /// </summary>
            public const string 先付款再发货 = "1";
            public const string 货到付款 = "2";
        }

        /// <summary>
        /// 是否已支付
        /// </summary>
        public class IsPayed
        {
            /// <summary>
            /// Flags in this file use "1" for yes and "0" for no, unlike YesNo, where no is "2". A
            /// stored "2" passed to a flag converter comes back unchanged.
            /// </summary>
            public const string Yes = "1";
            public const string No = "0";
        }

        /// <summary>
        /// 是否已发货
        /// </summary>
        public class IsShipped
        {
            /// <summary>
            /// The shipped flag uses the same 1/0 encoding as IsPayed, and IsShippedConverter reads
            /// it through these constants.
            /// </summary>
            public const string Yes = "1";
            public const string No = "0";
        }

        /// <summary>
        /// 是否需要发票
        /// </summary>
        public class IsNeedInvoice
        {
            /// <summary>
            /// The invoice flag is "1" for needed and "0" for not needed.
            /// </summary>
            public const string Yes = "1";
            public const string No = "0";
        }

        /// <summary>
        /// 是否已评论
        /// </summary>
        public class IsReviewed
        {
            /// <summary>
            /// The review flag is "1" once the order has a review, otherwise "0".
            /// </summary>
            public const string Yes = "1";
            public const string No = "0";
        }

        /// <summary>
        /// 是否退单
        /// </summary>
        public class IsRefund
        {
            public const string Yes = "1";
            public const string No = "0";
        }

        /// <summary>
        /// This flag uses the same 1/0 encoding as the other flags, and IsRefundPostConverter
        /// labels it with a bare yes or no.
        /// </summary>
        public class IsRefundPost
        {
            public const string Yes = "1";
            public const string No = "0";
        }

        /// <summary>
        /// 退货是否已处理
        /// </summary>
        public class IsRefundApproved
        {
            /// <summary>
            /// This four-way state starts at "1", not "0", so despite its Is prefix it does not
            /// share values with the yes/no flags.
            /// </summary>
            public const string NotProcessed = "1";
            public const string Approved = "2";
            public const string Denied = "3";
            public const string Canceled = "4";
        }

        /// <summary>
        /// 状态
        /// </summary>
        public class Status
        {
            /// <summary>
            /// 待付款
            /// </summary>
            public const string Daifukuan = "103";
            /// <summary>
            /// 待确认
            /// </summary>
            public const string Daiqueren = "107";
            /// <summary>
            /// 配货中
            /// </summary>
            public const string Peihuozhong = "110";
            /// <summary>
            /// 已发货
            /// </summary>
            public const string Yifahuo = "113";
            /// <summary>
            /// 已完成
            /// </summary>
            public const string Yiwancheng = "116";
            /// <summary>
            /// 已关闭
            /// </summary>
            public const string Yiguanbi = "902";
            /// <summary>
            /// 退单中
            /// </summary>
            public const string Tuidanzhong = "201";
            /// <summary>
            /// 退单完成
            /// </summary>
            public const string Tuidanwancheng = "203";


            /// <summary>
            /// Returns the eight state codes in declaration order, which is not numeric order:
            /// closed ("902") comes before the return states "201" and "203". Callers that want
            /// ascending codes must sort the list themselves.
            /// </summary>
            public static List<string> GetList()
            {
                List<string> list = new List<string>();
                list.Add(Daifukuan);
                list.Add(Daiqueren);
                list.Add(Peihuozhong);
                list.Add(Yifahuo);
                list.Add(Yiwancheng);
                list.Add(Yiguanbi);
                list.Add(Tuidanzhong);
                list.Add(Tuidanwancheng);
                return list;
            }
        }

        /// <summary>
        /// There are two refund kinds: money only, or goods returned together with money.
        /// </summary>
        public class RefundType
        {
            public const string RefundMoneyOnly = "1";
            public const string RefundMoneyAndProducts = "2";
        }

        /// <summary>
        /// A refund covers either all of the order's items or only part of them.
        /// </summary>
        public class RefundQuantity
        {
            public const string RefundAll = "1";
            public const string RefundPart = "2";
        }

        /// <summary>
        /// Codes are compared as whole strings, so the four-digit "1011" and "1012" never match a
        /// three-digit code, and no "101" exists in the set.
        /// </summary>
        public class RefundStatus
        {
            /// <summary>
            /// 待审核
            /// </summary>
            public const string Daishenhe = "100";
            /// <summary>
            /// 审核通过，等待客户发货
            /// </summary>
            public const string Shenhetongguo_1011 = "1011";
            /// <summary>
            /// 审核通过，等待商家退款
            /// </summary>
            public const string Shenhetongguo_1012 = "1012";
            /// <summary>
            /// 审核拒绝
            /// </summary>
            public const string Shenhejujue = "102";
            /// <summary>
            /// 客户已发货，等待商家收货
            /// </summary>
            public const string Guke_Yifahuo = "103";
            /// <summary>
            /// 商家已收货，等待退款给客户
            /// </summary>
            public const string Yishouhuo_daituikuan = "104";
            /// <summary>
            /// 退款中
            /// </summary>
            public const string Tuikuanzhong = "105";
            /// <summary>
            /// 已完成
            /// </summary>
            public const string Yiwancheng = "106";
            /// <summary>
            /// 退款失败
            /// </summary>
            public const string Tuikuanshibai = "107";
            /// <summary>
            /// 已取消
            /// </summary>
            public const string Yiquxiao = "109";


            /// <summary>
            /// Returns ten codes in declaration order (100, 1011, 1012, 102 through 107, then 109)
            /// in a list rebuilt on every call.
            /// </summary>
            public static List<string> GetList()
            {
                List<string> list = new List<string>();
                list.Add(Daishenhe);
                list.Add(Shenhetongguo_1011);
                list.Add(Shenhetongguo_1012);
                list.Add(Shenhejujue);
                list.Add(Guke_Yifahuo);
                list.Add(Yishouhuo_daituikuan);
                list.Add(Tuikuanzhong);
                list.Add(Yiwancheng);
                list.Add(Tuikuanshibai);
                list.Add(Yiquxiao);
                return list;
            }
        }

        /// <summary>
        /// The path codes are 1, 2 and 9, so a stored "3" is not a path and RefundPathConverter
        /// returns it unchanged.
        /// </summary>
        public class RefundPath
        {
            /// <summary>
            /// 退款至会员账户
            /// </summary>
            public const string ToMemberAccount = "1";
            /// <summary>
            /// 原路退回
            /// </summary>
            public const string Direct = "2";
            /// <summary>
            /// 其它方式
            /// </summary>
            public const string OtherWay = "9";
        }



        #region 状态转换

        /// <summary>
        /// Each nested converter takes a code and showColor. In every converter here the words are
        /// the same in both modes, and only the surrounding font tag differs.
        /// </summary>
        public class Converter
        {
            /// <summary>
            /// 交易方式
            /// </summary>
            public class TransactionTypeConverter
            {
                /// <summary>
                /// This converter uses literal cases rather than TransactionType's constants. For
                /// example ("2", true) gives the green cash-on-delivery label, while ("3", true)
                /// returns "3" with no markup.
                /// </summary>
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case "1": return "<font color='#000000'>先付款再发货</font>";
                            case "2": return "<font color='green'>货到付款</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case "1": return "先付款再发货";
                            case "2": return "货到付款";
                        }
                    }
                    return value.ToString();
                }
            }

            /// <summary>
            /// 状态
            /// </summary>
            public class StatusConverter
            {
                /// <summary>
                /// The case labels are the Status constants, which C# requires to be distinct
                /// within one switch, so giving two states the same code would stop this method
                /// from compiling. In colored mode, grey marks awaiting payment, returned and
                /// closed, and orange marks both in preparation and returning. Awaiting
                /// confirmation is red, shipped is blue and completed is green.
                /// </summary>
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case Status.Daifukuan: return "<font color='#aaaaaa'>待付款</font>";
                            case Status.Daiqueren: return "<font color='red'>待确认</font>";
                            case Status.Peihuozhong: return "<font color='orange'>配货中</font>";
                            case Status.Yifahuo: return "<font color='blue'>已发货</font>";
                            case Status.Yiwancheng: return "<font color='green'>已完成</font>";
                            case Status.Tuidanzhong: return "<font color='orange'>退单中</font>";
                            case Status.Tuidanwancheng: return "<font color='#aaaaaa'>已退单</font>";
                            case Status.Yiguanbi: return "<font color='#aaaaaa'>已关闭</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case Status.Daifukuan: return "待付款";
                            case Status.Daiqueren: return "待确认";
                            case Status.Peihuozhong: return "配货中";
                            case Status.Yifahuo: return "已发货";
                            case Status.Yiwancheng: return "已完成";
                            case Status.Tuidanzhong: return "退单中";
                            case Status.Tuidanwancheng: return "已退单";
                            case Status.Yiguanbi: return "已关闭";
                        }
                    }
                    // This line is reached only for a code none of the eight cases match, such as
                    // "104", and the input string is returned as is.
                    return value.ToString();
                }
            }

            /// <summary>
            /// 是否已支付
            /// </summary>
            public class IsPayedConverter
            {
                /// <summary>
                /// ("1", true) gives green paid text and ("0", true) gives black unpaid text. Any
                /// other value, such as the "2" that YesNo uses for no, is returned unchanged.
                /// </summary>
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case IsPayed.Yes: return "<font color='green'>已支付</font>";
                            case IsPayed.No: return "<font color='#000000'>未支付</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case IsPayed.Yes: return "已支付";
                            case IsPayed.No: return "未支付";
                        }
                    }
                    return value.ToString();
                }
            }

            /// <summary>
            /// Shows shipped in green and not shipped in black. Null, empty and unknown codes pass
            /// through unchanged.
            /// </summary>
            public class IsShippedConverter
            {
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case IsShipped.Yes: return "<font color='green'>已发货</font>";
                            case IsShipped.No: return "<font color='#000000'>未发货</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case IsShipped.Yes: return "已发货";
                            case IsShipped.No: return "未发货";
                        }
                    }
                    return value.ToString();
                }
            }

            /// <summary>
            /// Shows reviewed in green and not reviewed in black, with the same pass-through for
            /// null, empty and unknown codes.
            /// </summary>
            public class IsReviewedConverter
            {
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case IsReviewed.Yes: return "<font color='green'>已评论</font>";
                            case IsReviewed.No: return "<font color='#000000'>未评论</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case IsReviewed.Yes: return "已评论";
                            case IsReviewed.No: return "未评论";
                        }
                    }
                    return value.ToString();
                }
            }

            /// <summary>
            /// Shows an invoice as needed in orange and not needed in black in colored mode.
            /// </summary>
            public class IsNeedInvoiceConverter
            {
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case IsNeedInvoice.Yes: return "<font color='orange'>需要</font>";
                            case IsNeedInvoice.No: return "<font color='#000000'>不需要</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case IsNeedInvoice.Yes: return "需要";
                            case IsNeedInvoice.No: return "不需要";
                        }
                    }
                    return value.ToString();
                }
            }
            /// <summary>
            /// Gives a bare yes or no label, orange for "1" and black for "0".
            /// </summary>
            public class IsRefundPostConverter
            {
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case IsRefundPost.Yes: return "<font color='orange'>是</font>";
                            case IsRefundPost.No: return "<font color='#000000'>否</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case IsRefundPost.Yes: return "是";
                            case IsRefundPost.No: return "否";
                        }
                    }
                    return value.ToString();
                }
            }
            /// <summary>
            /// The codes start at "1", so feeding a 1/0 flag here would read "1" as not processed
            /// and return "0" unchanged. Approved is green, denied red and canceled grey.
            /// </summary>
            public class IsRefundApprovedConverter
            {
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case IsRefundApproved.NotProcessed: return "<font color='#000000'>待审核</font>";
                            case IsRefundApproved.Approved: return "<font color='green'>已同意</font>";
                            case IsRefundApproved.Denied: return "<font color='red'>被拒绝</font>";
                            case IsRefundApproved.Canceled: return "<font color='#aaaaaa'>已取消</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case IsRefundApproved.NotProcessed: return "待审核";
                            case IsRefundApproved.Approved: return "已同意";
                            case IsRefundApproved.Denied: return "被拒绝";
                            case IsRefundApproved.Canceled: return "已取消";
                        }
                    }
                    return value.ToString();
                }
            }
            /// <summary>
            /// Shows returned in orange and not returned in black, and follows the same
            /// fall-through rules as the other flags.
            /// </summary>
            public class IsRefundConverter
            {
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case IsRefund.Yes: return "<font color='orange'>已退单</font>";
                            case IsRefund.No: return "<font color='#000000'>未退单</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case IsRefund.Yes: return "已退单";
                            case IsRefund.No: return "未退单";
                        }
                    }
                    return value.ToString();
                }
            }

            /// <summary>
            /// Covers all ten RefundStatus codes in both switches. For example ("1012", true) gives
            /// green approved, awaiting-merchant-refund text, while ("101", true) matches no case
            /// and returns "101". In the colored form, rejection as well as failure is red,
            /// customer-shipped is blue, the two waiting and in-progress states are orange, and
            /// canceled is grey.
            /// </summary>
            public class RefundStatusConverter
            {
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        // 约定规则：红背景色-退款失败，   绿背景色-审核通过或退款成功，
                        switch (value)
                        {
                            case RefundStatus.Daishenhe: return "<font color='#000000'>待审核</font>";
                            case RefundStatus.Shenhetongguo_1011: return "<font color='green'>审核通过，等待客户发货</font>";
                            case RefundStatus.Shenhetongguo_1012: return "<font color='green'>审核通过，等待商家退款</font>";
                            case RefundStatus.Shenhejujue: return "<font color='red'>审核拒绝</font>";
                            case RefundStatus.Guke_Yifahuo: return "<font color='blue'>客户已发货，等待商家收货</font>";
                            case RefundStatus.Yishouhuo_daituikuan: return "<font color='orange'>商家已收货，等待退款给客户</font>";
                            case RefundStatus.Tuikuanzhong: return "<font color='orange'>退款申请已提交</font>";
                            case RefundStatus.Yiwancheng: return "<font color='green'>退款完成</font>";
                            case RefundStatus.Tuikuanshibai: return "<font color='red'>退款失败</font>";
                            case RefundStatus.Yiquxiao: return "<font color='#aaaaaa'>已取消</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case RefundStatus.Daishenhe: return "待审核";
                            case RefundStatus.Shenhetongguo_1011: return "审核通过，等待客户发货";
                            case RefundStatus.Shenhetongguo_1012: return "审核通过，等待商家退款";
                            case RefundStatus.Shenhejujue: return "审核拒绝";
                            case RefundStatus.Guke_Yifahuo: return "客户已发货，等待商家收货";
                            case RefundStatus.Yishouhuo_daituikuan: return "商家已收货，等待退款给客户";
                            case RefundStatus.Tuikuanzhong: return "退款申请已提交";
                            case RefundStatus.Yiwancheng: return "退款完成";
                            case RefundStatus.Tuikuanshibai: return "退款失败";
                            case RefundStatus.Yiquxiao: return "已取消";
                        }
                    }
                    return value.ToString();
                }
            }

            /// <summary>
            /// "1" shows as a full refund in black and "2" as a partial refund in orange. Other
            /// codes are returned raw.
            /// </summary>
            public class RefundQuantityConverter
            {
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case RefundQuantity.RefundAll: return "<font color='#000000'>全退</font>";
                            case RefundQuantity.RefundPart: return "<font color='orange'>退部分</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case RefundQuantity.RefundAll: return "全退";
                            case RefundQuantity.RefundPart: return "退部分";
                        }
                    }
                    return value.ToString();
                }
            }
            /// <summary>
            /// Both labels use the same black in the colored form, so color does not tell
            /// money-only from goods-and-money apart; only the text does.
            /// </summary>
            public class RefundTypeConverter
            {
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case RefundType.RefundMoneyOnly: return "<font color='#000000'>仅退款</font>";
                            case RefundType.RefundMoneyAndProducts: return "<font color='#000000'>退货退款</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case RefundType.RefundMoneyOnly: return "仅退款";
                            case RefundType.RefundMoneyAndProducts: return "退货退款";
                        }
                    }
                    return value.ToString();
                }
            }
            /// <summary>
            /// All three paths render in black, and only the text differs. "9" maps to the
            /// other-way label, and any other code, for example "3", is returned unchanged.
            /// </summary>
            public class RefundPathConverter
            {
                public static string Convert_Value_ToText(string value, bool showColor)
                {
                    if (String.IsNullOrEmpty(value))
                        return value;

                    if (showColor == true)
                    {
                        switch (value)
                        {
                            case RefundPath.ToMemberAccount: return "<font color='#000000'>退款至会员账户</font>";
                            case RefundPath.Direct: return "<font color='#000000'>原路退回</font>";
                            case RefundPath.OtherWay: return "<font color='#000000'>其它退款方式</font>";
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case RefundPath.ToMemberAccount: return "退款至会员账户";
                            case RefundPath.Direct: return "原路退回";
                            case RefundPath.OtherWay: return "其它退款方式";
                        }
                    }
                    return value.ToString();
                }
            }
        }
        #endregion
    }
}
