/*
 * Serializable data holder for one order. It covers member identity, cost breakdown, payment,
 * shipping address and courier, promotion and coupon, invoice, and refund state, plus three child
 * lists of items, operation logs and payment logs. No property computes anything: amounts are
 * stored exactly as assigned, so the total is not derived from the cost and discount fields.
 * String getters substitute an empty string for null without storing it, list getters create and
 * keep an empty list on first read, and unset numbers and dates read as 0 and DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    /// <summary>
    /// 订单
    /// </summary>
    [Serializable]
    public class OrderInfo
    {
        #region slot

        /// <summary>
        /// As with any [Serializable] class, binary serialization uses these fields, so strings
        /// never assigned and lists never read are written as null.
        /// </summary>
        private int _Order_ID;
        private string _Order_No;
        private string _Order_Type;
        private string _MemberID;
        private string _Member_Name;
        /// <summary>
        /// All money values are decimal, which avoids binary floating-point rounding; none are
        /// clamped, so negative values are kept.
        /// </summary>
        private decimal _Order_Charges;
        private decimal _Product_Costs;
        private decimal _Shipping_Costs;
        private decimal _Payment_Costs;
        private decimal _Other_Costs;
        private decimal _Coupon_Discounts;
        private decimal _Activity_Discounts;
        /// <summary>
        /// Several coded values, such as the transaction type, are strings, so they compare as
        /// text, and an unset one reads as an empty string.
        /// </summary>
        private string _OrderTransaction_Type;
        private string _PayType_Code;
        private string _PayType_Name;
        private string _Payment_Interface_ID;
        /// <summary>
        /// Yes/no state is held in string fields rather than bool; an unset flag reads as an empty
        /// string, which matches no specific value a caller may test for.
        /// </summary>
        private string _Is_Payed;
        /// <summary>
        /// Each state date is separate from its flag: setting Is_Payed does not set Payed_Date, and
        /// the date of an unpaid order stays DateTime.MinValue.
        /// </summary>
        private DateTime _Payed_Date;
        private string _PaymentPlat_Trade_No;
        private string _ShippingWay_ID;
        private string _ShippingWay_Name;
        /// <summary>
        /// A plain int, so only whole units are held; unset, it is 0.
        /// </summary>
        private int _Weight;
        private int _ShippingChargeTemplate_ID;
        private string _ShipTo_Customer_Name;
        private string _ShipTo_Customer_Mobile;
        private string _ShipTo_Customer_Phone;
        private string _ShipTo_Customer_Email;
        /// <summary>
        /// The region ID and the province, city and district code and name pairs are independent
        /// fields; nothing keeps them consistent with each other.
        /// </summary>
        private int _ShipTo_Region_ID;
        private string _ShipTo_Province_Code;
        private string _ShipTo_Province_Name;
        private string _ShipTo_City_Code;
        private string _ShipTo_City_Name;
        private string _ShipTo_District_Code;
        private string _ShipTo_District_Name;
        private string _ShipTo_Address;
        /// <summary>
        /// Courier code, name and tracking number read as empty strings until assigned.
        /// </summary>
        private string _Express_Company_Code;
        private string _Express_Company_Name;
        private string _Express_TrackingNo;
        private string _Is_Shipped;
        private DateTime _Shipped_Date;
        /// <summary>
        /// 0 when no activity is set; Activity_Name is a separate copy, not looked up from the ID.
        /// </summary>
        private int _Activity_ID;
        private string _Activity_Name;
        private string _Coupon_No;
        /// <summary>
        /// Unlike the coupon number, an unset face value reads 0, not empty.
        /// </summary>
        private decimal _Coupon_Face_Value;
        private string _Is_Need_Invoice;
        private string _Invoice_Info;
        private string _Customer_Msg;
        private int _Print_Count;
        /// <summary>
        /// Status and close reason are free text here, with no fixed list of values.
        /// </summary>
        private string _Order_Status;
        private string _Close_Reason;
        private string _Is_Reviewed;
        /// <summary>
        /// Refund progress is tracked by three string flags, Is_Refund_Post, Is_Refund_Approved and
        /// Is_Refunded, plus their dates and amount; this class enforces no order between them.
        /// </summary>
        private string _Is_Refund_Post;
        private DateTime _Refund_Post_Date;
        private string _Refund_No;
        private string _Refund_Type;
        private string _Is_Refund_Approved;
        private string _Is_Refunded;
        private DateTime _Refund_Date;
        private decimal _Refund_Amount;
        private DateTime _Create_Date;
        /// <summary>
        /// Binary serialization of an order also serializes these lists, so their element types
        /// take part in it too.
        /// </summary>
        private List<OrderItemInfo> _Items;
        private List<OrderOprLogInfo> _OprLogs;
        private List<OrderPayLogInfo> _PayLogs;

        #endregion

        #region property

        /// <summary>
        /// 订单ID
        /// </summary>
        public int Order_ID
        {
            get { return _Order_ID; }
            set { _Order_ID = value; }
        }

        /// <summary>
        /// 订单号
        /// </summary>
        public string Order_No
        {
            // Returns string.Empty for a null field without storing it, so the field itself stays
            // null; every string property below follows the same pattern.
            get { if (_Order_No == null) { return string.Empty; } return _Order_No; }
            set { _Order_No = value; }
        }

        /// <summary>
        /// 订单类型（1=普通订单，2=抢购订单）
        /// </summary>
        public string Order_Type
        {
            // Stored as text, so "1" and "2" are distinct from the numbers, and any other string
            // is accepted unchecked.
            get { if (_Order_Type == null) { return string.Empty; } return _Order_Type; }
            set { _Order_Type = value; }
        }

        /// <summary>
        /// 会员编号
        /// </summary>
        public string MemberID
        {
            get { if (_MemberID == null) { return string.Empty; } return _MemberID; }
            set { _MemberID = value; }
        }

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string Member_Name
        {
            get { if (_Member_Name == null) { return string.Empty; } return _Member_Name; }
            set { _Member_Name = value; }
        }

        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal Order_Charges
        {
            // Holds exactly the assigned value; for example, product costs of 100 and shipping of
            // 10 do not make this 110 unless the caller sets it.
            get { return _Order_Charges; }
            set { _Order_Charges = value; }
        }

        /// <summary>
        /// 商品金额
        /// </summary>
        public decimal Product_Costs
        {
            // Set independently of the sum of Items; adding an item does not change it.
            get { return _Product_Costs; }
            set { _Product_Costs = value; }
        }

        /// <summary>
        /// 运费
        /// </summary>
        public decimal Shipping_Costs
        {
            // Stored as given; neither Weight nor ShippingChargeTemplate_ID is used here to work
            // it out.
            get { return _Shipping_Costs; }
            set { _Shipping_Costs = value; }
        }

        /// <summary>
        /// 支付手续费
        /// </summary>
        public decimal Payment_Costs
        {
            get { return _Payment_Costs; }
            set { _Payment_Costs = value; }
        }

        /// <summary>
        /// 其他费用
        /// </summary>
        public decimal Other_Costs
        {
            get { return _Other_Costs; }
            set { _Other_Costs = value; }
        }

        /// <summary>
        /// 优惠券抵扣金额
        /// </summary>
        public decimal Coupon_Discounts
        {
            // A deduction amount kept apart from Coupon_No and Coupon_Face_Value; the class does
            // not check that it stays within the face value.
            get { return _Coupon_Discounts; }
            set { _Coupon_Discounts = value; }
        }

        /// <summary>
        /// 活动优惠金额
        /// </summary>
        public decimal Activity_Discounts
        {
            // Independent of Activity_ID: a non-zero discount can be stored with no activity set,
            // and the reverse.
            get { return _Activity_Discounts; }
            set { _Activity_Discounts = value; }
        }

        /// <summary>
        /// 交易方式（1=先付款再发货，2=货到付款）
        /// </summary>
        public string OrderTransaction_Type
        {
            // Unset, it reads as an empty string, not as either coded value.
            get { if (_OrderTransaction_Type == null) { return string.Empty; } return _OrderTransaction_Type; }
            set { _OrderTransaction_Type = value; }
        }

        /// <summary>
        /// 支付方式代码
        /// </summary>
        public string PayType_Code
        {
            // Code and name are stored separately; the name is not looked up from the code.
            get { if (_PayType_Code == null) { return string.Empty; } return _PayType_Code; }
            set { _PayType_Code = value; }
        }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PayType_Name
        {
            get { if (_PayType_Name == null) { return string.Empty; } return _PayType_Name; }
            set { _PayType_Name = value; }
        }

        /// <summary>
        /// 支付接口ID
        /// </summary>
        public string Payment_Interface_ID
        {
            // A text ID kept apart from PayType_Code; neither is checked against the other.
            get { if (_Payment_Interface_ID == null) { return string.Empty; } return _Payment_Interface_ID; }
            set { _Payment_Interface_ID = value; }
        }

        /// <summary>
        /// 是否已支付
        /// </summary>
        public string Is_Payed
        {
            // A string flag; an unset value reads empty, so a test against one expected value
            // fails for unset orders rather than throwing.
            get { if (_Is_Payed == null) { return string.Empty; } return _Is_Payed; }
            set { _Is_Payed = value; }
        }

        /// <summary>
        /// 支付时间
        /// </summary>
        public DateTime Payed_Date
        {
            get { return _Payed_Date; }
            set { _Payed_Date = value; }
        }

        /// <summary>
        /// 支付平台交易号
        /// </summary>
        public string PaymentPlat_Trade_No
        {
            // Kept as a string, so leading zeros and letters in the platform's trade number
            // survive.
            get { if (_PaymentPlat_Trade_No == null) { return string.Empty; } return _PaymentPlat_Trade_No; }
            set { _PaymentPlat_Trade_No = value; }
        }

        /// <summary>
        /// 配送方式ID
        /// </summary>
        public string ShippingWay_ID
        {
            // A string ID, unlike the int ShippingChargeTemplate_ID below.
            get { if (_ShippingWay_ID == null) { return string.Empty; } return _ShippingWay_ID; }
            set { _ShippingWay_ID = value; }
        }

        /// <summary>
        /// 配送方式名称
        /// </summary>
        public string ShippingWay_Name
        {
            get { if (_ShippingWay_Name == null) { return string.Empty; } return _ShippingWay_Name; }
            set { _ShippingWay_Name = value; }
        }

        /// <summary>
        /// 重量（克）
        /// </summary>
        public int Weight
        {
            // Zero when unset; no total is taken from Items.
            get { return _Weight; }
            set { _Weight = value; }
        }

        /// <summary>
        /// 运费模板ID
        /// </summary>
        public int ShippingChargeTemplate_ID
        {
            // 0 when no template is set; the ID is only stored.
            get { return _ShippingChargeTemplate_ID; }
            set { _ShippingChargeTemplate_ID = value; }
        }

        /// <summary>
        /// 收货人
        /// </summary>
        public string ShipTo_Customer_Name
        {
            get { if (_ShipTo_Customer_Name == null) { return string.Empty; } return _ShipTo_Customer_Name; }
            set { _ShipTo_Customer_Name = value; }
        }

        /// <summary>
        /// 收货人手机
        /// </summary>
        public string ShipTo_Customer_Mobile
        {
            get { if (_ShipTo_Customer_Mobile == null) { return string.Empty; } return _ShipTo_Customer_Mobile; }
            set { _ShipTo_Customer_Mobile = value; }
        }

        /// <summary>
        /// 收货人电话
        /// </summary>
        public string ShipTo_Customer_Phone
        {
            get { if (_ShipTo_Customer_Phone == null) { return string.Empty; } return _ShipTo_Customer_Phone; }
            set { _ShipTo_Customer_Phone = value; }
        }

        /// <summary>
        /// 收货人邮箱
        /// </summary>
        public string ShipTo_Customer_Email
        {
            get { if (_ShipTo_Customer_Email == null) { return string.Empty; } return _ShipTo_Customer_Email; }
            set { _ShipTo_Customer_Email = value; }
        }

        /// <summary>
        /// 收货地区ID
        /// </summary>
        public int ShipTo_Region_ID
        {
            // An int key, while province, city and district below use string codes.
            get { return _ShipTo_Region_ID; }
            set { _ShipTo_Region_ID = value; }
        }

        /// <summary>
        /// 省份代码
        /// </summary>
        public string ShipTo_Province_Code
        {
            get { if (_ShipTo_Province_Code == null) { return string.Empty; } return _ShipTo_Province_Code; }
            set { _ShipTo_Province_Code = value; }
        }

        /// <summary>
        /// 省份名称
        /// </summary>
        public string ShipTo_Province_Name
        {
            get { if (_ShipTo_Province_Name == null) { return string.Empty; } return _ShipTo_Province_Name; }
            set { _ShipTo_Province_Name = value; }
        }

        /// <summary>
        /// 城市代码
        /// </summary>
        public string ShipTo_City_Code
        {
            get { if (_ShipTo_City_Code == null) { return string.Empty; } return _ShipTo_City_Code; }
            set { _ShipTo_City_Code = value; }
        }

        /// <summary>
        /// 城市名称
        /// </summary>
        public string ShipTo_City_Name
        {
            get { if (_ShipTo_City_Name == null) { return string.Empty; } return _ShipTo_City_Name; }
            set { _ShipTo_City_Name = value; }
        }

        /// <summary>
        /// 区县代码
        /// </summary>
        public string ShipTo_District_Code
        {
            get { if (_ShipTo_District_Code == null) { return string.Empty; } return _ShipTo_District_Code; }
            set { _ShipTo_District_Code = value; }
        }

        /// <summary>
        /// 区县名称
        /// </summary>
        public string ShipTo_District_Name
        {
            get { if (_ShipTo_District_Name == null) { return string.Empty; } return _ShipTo_District_Name; }
            set { _ShipTo_District_Name = value; }
        }

        /// <summary>
        /// 收货地址
        /// </summary>
        public string ShipTo_Address
        {
            // Stored on its own; the class does not build it from the province, city and district
            // fields.
            get { if (_ShipTo_Address == null) { return string.Empty; } return _ShipTo_Address; }
            set { _ShipTo_Address = value; }
        }

        /// <summary>
        /// 快递公司代码
        /// </summary>
        public string Express_Company_Code
        {
            get { if (_Express_Company_Code == null) { return string.Empty; } return _Express_Company_Code; }
            set { _Express_Company_Code = value; }
        }

        /// <summary>
        /// 快递公司名称
        /// </summary>
        public string Express_Company_Name
        {
            get { if (_Express_Company_Name == null) { return string.Empty; } return _Express_Company_Name; }
            set { _Express_Company_Name = value; }
        }

        /// <summary>
        /// 快递单号
        /// </summary>
        public string Express_TrackingNo
        {
            // A string, so tracking numbers with letters or leading zeros are kept intact.
            get { if (_Express_TrackingNo == null) { return string.Empty; } return _Express_TrackingNo; }
            set { _Express_TrackingNo = value; }
        }

        /// <summary>
        /// 是否已发货
        /// </summary>
        public string Is_Shipped
        {
            // Independent of Shipped_Date and the courier fields; setting one does not update the
            // others.
            get { if (_Is_Shipped == null) { return string.Empty; } return _Is_Shipped; }
            set { _Is_Shipped = value; }
        }

        /// <summary>
        /// 发货时间
        /// </summary>
        public DateTime Shipped_Date
        {
            get { return _Shipped_Date; }
            set { _Shipped_Date = value; }
        }

        /// <summary>
        /// 活动ID
        /// </summary>
        public int Activity_ID
        {
            get { return _Activity_ID; }
            set { _Activity_ID = value; }
        }

        /// <summary>
        /// 活动名称
        /// </summary>
        public string Activity_Name
        {
            get { if (_Activity_Name == null) { return string.Empty; } return _Activity_Name; }
            set { _Activity_Name = value; }
        }

        /// <summary>
        /// 优惠券号
        /// </summary>
        public string Coupon_No
        {
            // An empty string when no coupon is assigned.
            get { if (_Coupon_No == null) { return string.Empty; } return _Coupon_No; }
            set { _Coupon_No = value; }
        }

        /// <summary>
        /// 优惠券面值
        /// </summary>
        public decimal Coupon_Face_Value
        {
            // Kept even if Coupon_No is empty; the two are not cross-checked.
            get { return _Coupon_Face_Value; }
            set { _Coupon_Face_Value = value; }
        }

        /// <summary>
        /// 是否需要发票
        /// </summary>
        public string Is_Need_Invoice
        {
            // The flag and the invoice text are separate; Invoice_Info may hold text while the
            // flag is unset.
            get { if (_Is_Need_Invoice == null) { return string.Empty; } return _Is_Need_Invoice; }
            set { _Is_Need_Invoice = value; }
        }

        /// <summary>
        /// 发票信息
        /// </summary>
        public string Invoice_Info
        {
            get { if (_Invoice_Info == null) { return string.Empty; } return _Invoice_Info; }
            set { _Invoice_Info = value; }
        }

        /// <summary>
        /// 买家留言
        /// </summary>
        public string Customer_Msg
        {
            get { if (_Customer_Msg == null) { return string.Empty; } return _Customer_Msg; }
            set { _Customer_Msg = value; }
        }

        /// <summary>
        /// 打印次数
        /// </summary>
        public int Print_Count
        {
            // Read and written as is; nothing here counts prints.
            get { return _Print_Count; }
            set { _Print_Count = value; }
        }

        /// <summary>
        /// 订单状态
        /// </summary>
        public string Order_Status
        {
            // Close_Reason below is independent; setting a status does not require a reason.
            get { if (_Order_Status == null) { return string.Empty; } return _Order_Status; }
            set { _Order_Status = value; }
        }

        /// <summary>
        /// 关闭原因
        /// </summary>
        public string Close_Reason
        {
            get { if (_Close_Reason == null) { return string.Empty; } return _Close_Reason; }
            set { _Close_Reason = value; }
        }

        /// <summary>
        /// 是否已评价
        /// </summary>
        public string Is_Reviewed
        {
            get { if (_Is_Reviewed == null) { return string.Empty; } return _Is_Reviewed; }
            set { _Is_Reviewed = value; }
        }

        /// <summary>
        /// 是否已申请退款
        /// </summary>
        public string Is_Refund_Post
        {
            get { if (_Is_Refund_Post == null) { return string.Empty; } return _Is_Refund_Post; }
            set { _Is_Refund_Post = value; }
        }

        /// <summary>
        /// 退款申请时间
        /// </summary>
        public DateTime Refund_Post_Date
        {
            get { return _Refund_Post_Date; }
            set { _Refund_Post_Date = value; }
        }

        /// <summary>
        /// 退款单号
        /// </summary>
        public string Refund_No
        {
            // Text, empty until a refund number is assigned.
            get { if (_Refund_No == null) { return string.Empty; } return _Refund_No; }
            set { _Refund_No = value; }
        }

        /// <summary>
        /// 退款类型
        /// </summary>
        public string Refund_Type
        {
            get { if (_Refund_Type == null) { return string.Empty; } return _Refund_Type; }
            set { _Refund_Type = value; }
        }

        /// <summary>
        /// 退款是否已审核
        /// </summary>
        public string Is_Refund_Approved
        {
            get { if (_Is_Refund_Approved == null) { return string.Empty; } return _Is_Refund_Approved; }
            set { _Is_Refund_Approved = value; }
        }

        /// <summary>
        /// 是否已退款
        /// </summary>
        public string Is_Refunded
        {
            get { if (_Is_Refunded == null) { return string.Empty; } return _Is_Refunded; }
            // Independent of Refund_Amount and Refund_Date; a refunded flag with a zero amount is
            // stored as given.
            set { _Is_Refunded = value; }
        }

        /// <summary>
        /// 退款时间
        /// </summary>
        public DateTime Refund_Date
        {
            get { return _Refund_Date; }
            set { _Refund_Date = value; }
        }

        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal Refund_Amount
        {
            // Not bounded by Order_Charges in this class.
            get { return _Refund_Amount; }
            set { _Refund_Amount = value; }
        }

        /// <summary>
        /// 下单时间
        /// </summary>
        public DateTime Create_Date
        {
            // Not filled in automatically; unset, it reads DateTime.MinValue.
            get { return _Create_Date; }
            set { _Create_Date = value; }
        }

        /// <summary>
        /// 订单明细
        /// </summary>
        public List<OrderItemInfo> Items
        {
            // The first read stores a new empty list, so items can be added straight away and
            // later reads see them.
            get { if (_Items == null) { _Items = new List<OrderItemInfo>(); } return _Items; }
            // Null is accepted; the next read replaces it with a new empty list.
            set { _Items = value; }
        }

        /// <summary>
        /// 订单操作记录
        /// </summary>
        public List<OrderOprLogInfo> OprLogs
        {
            // Same lazy creation as Items; entries stay in the order they were added, with no
            // sorting by time.
            get { if (_OprLogs == null) { _OprLogs = new List<OrderOprLogInfo>(); } return _OprLogs; }
            set { _OprLogs = value; }
        }

        /// <summary>
        /// 订单支付记录
        /// </summary>
        public List<OrderPayLogInfo> PayLogs
        {
            // Same pattern; no link is kept between these entries and Is_Payed or Payed_Date.
            get { if (_PayLogs == null) { _PayLogs = new List<OrderPayLogInfo>(); } return _PayLogs; }
            set { _PayLogs = value; }
        }

        #endregion
    }
}
