/*
 * Describes one refund request against an order together with its product lines, images and
 * operation log. The scalar fields cover the request (type, quantity, reason, status and expected
 * amount), the handling notes, the return shipment and the completion (date, actual amount, path
 * and remark). Strings read as empty when null, and dates read DateTime.MinValue until set. The
 * three collections are created lazily by their getters, so callers can add to Items, Images or
 * OprLogs at once. Order_ID and Order_No, like the expected and actual amounts, are stored
 * independently with no cross-check.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    /// <summary>
    /// 退款单
    /// </summary>
    [Serializable]
    public class OrderRefundInfo
    {
        #region slot

        private int _RID;
        private string _Refund_No;
        private int _Order_ID;
        private string _Order_No;
        private string _Refund_Type;
        /// <summary>
        /// Refund_Quantity is a string, unlike the decimal Quantity on OrderRefundItemInfo, so
        /// numeric use needs parsing, and an unset value reads as empty rather than 0.
        /// </summary>
        private string _Refund_Quantity;
        private string _Refund_Reason;
        private string _Refund_Status;
        /// <summary>
        /// Each DateTime here is non-nullable. Shipped_Date and Refund_Finish_Date read
        /// DateTime.MinValue until they are assigned, so compare against MinValue before use.
        /// </summary>
        private DateTime _Refund_Post_Date;
        /// <summary>
        /// Expect_Refund_Amount and Actual_Refund_Amount are separate decimals. For example, 100.00
        /// expected and 80.00 actual are both kept exactly as set, and setting one leaves the other
        /// at 0.
        /// </summary>
        private decimal _Expect_Refund_Amount;
        private string _Process_Desc;
        private string _Express_Company_Name;
        private string _Express_TrackingNo;
        private string _Express_Company_Code;
        /// <summary>
        /// Is_Shipped is a text flag, not a bool, and it is not kept in step with Shipped_Date;
        /// each one is set on its own.
        /// </summary>
        private string _Is_Shipped;
        private DateTime _Shipped_Date;
        private DateTime _Refund_Finish_Date;
        private decimal _Actual_Refund_Amount;
        private string _Refund_Path;
        private string _Refund_Remark;
        /// <summary>
        /// The three list fields stay null until their getter runs or a list is assigned.
        /// Field-based serialization of a fresh object therefore writes null, while property access
        /// yields an empty list.
        /// </summary>
        private List<OrderRefundItemInfo> _Items;
        private List<OrderRefundImageInfo> _Images;
        private List<OrderRefundOprLogInfo> _OprLogs;

        #endregion

        #region property

        /// <summary>
        /// 主键
        /// </summary>
        public int RID
        {
            get { return _RID; }
            set { _RID = value; }
        }

        /// <summary>
        /// 退款单号
        /// </summary>
        public string Refund_No
        {
            get { if (_Refund_No == null) { return string.Empty; } return _Refund_No; }
            set { _Refund_No = value; }
        }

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
            get { if (_Order_No == null) { return string.Empty; } return _Order_No; }
            set { _Order_No = value; }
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
        /// 退货数量
        /// </summary>
        public string Refund_Quantity
        {
            get { if (_Refund_Quantity == null) { return string.Empty; } return _Refund_Quantity; }
            set { _Refund_Quantity = value; }
        }

        /// <summary>
        /// 退款原因
        /// </summary>
        public string Refund_Reason
        {
            get { if (_Refund_Reason == null) { return string.Empty; } return _Refund_Reason; }
            set { _Refund_Reason = value; }
        }

        /// <summary>
        /// 退款状态
        /// </summary>
        public string Refund_Status
        {
            get { if (_Refund_Status == null) { return string.Empty; } return _Refund_Status; }
            set { _Refund_Status = value; }
        }

        /// <summary>
        /// 申请时间
        /// </summary>
        public DateTime Refund_Post_Date
        {
            get { return _Refund_Post_Date; }
            set { _Refund_Post_Date = value; }
        }

        /// <summary>
        /// 申请退款金额
        /// </summary>
        public decimal Expect_Refund_Amount
        {
            get { return _Expect_Refund_Amount; }
            set { _Expect_Refund_Amount = value; }
        }

        /// <summary>
        /// 处理说明
        /// </summary>
        public string Process_Desc
        {
            get { if (_Process_Desc == null) { return string.Empty; } return _Process_Desc; }
            set { _Process_Desc = value; }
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
            get { if (_Express_TrackingNo == null) { return string.Empty; } return _Express_TrackingNo; }
            set { _Express_TrackingNo = value; }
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
        /// 是否已寄回
        /// </summary>
        public string Is_Shipped
        {
            get { if (_Is_Shipped == null) { return string.Empty; } return _Is_Shipped; }
            set { _Is_Shipped = value; }
        }

        /// <summary>
        /// 寄回时间
        /// </summary>
        public DateTime Shipped_Date
        {
            get { return _Shipped_Date; }
            set { _Shipped_Date = value; }
        }

        /// <summary>
        /// 退款完成时间
        /// </summary>
        public DateTime Refund_Finish_Date
        {
            get { return _Refund_Finish_Date; }
            set { _Refund_Finish_Date = value; }
        }

        /// <summary>
        /// 实际退款金额
        /// </summary>
        public decimal Actual_Refund_Amount
        {
            get { return _Actual_Refund_Amount; }
            set { _Actual_Refund_Amount = value; }
        }

        /// <summary>
        /// 退款途径
        /// </summary>
        public string Refund_Path
        {
            get { if (_Refund_Path == null) { return string.Empty; } return _Refund_Path; }
            set { _Refund_Path = value; }
        }

        /// <summary>
        /// 退款备注
        /// </summary>
        public string Refund_Remark
        {
            get { if (_Refund_Remark == null) { return string.Empty; } return _Refund_Remark; }
            set { _Refund_Remark = value; }
        }

        /// <summary>
        /// 退款商品
        /// </summary>
        public List<OrderRefundItemInfo> Items
        {
            // The first read creates and stores an empty list, so the getter never returns null
            // and anything added to the returned list stays on this object. Reading the property
            // therefore changes the object's state.
            get { if (_Items == null) { _Items = new List<OrderRefundItemInfo>(); } return _Items; }
            // Assigning null is accepted, but the next get replaces it with a new empty list, so
            // the null is never visible through the property.
            set { _Items = value; }
        }

        /// <summary>
        /// 退款图片
        /// </summary>
        public List<OrderRefundImageInfo> Images
        {
            get { if (_Images == null) { _Images = new List<OrderRefundImageInfo>(); } return _Images; }
            set { _Images = value; }
        }

        /// <summary>
        /// 退款操作记录
        /// </summary>
        public List<OrderRefundOprLogInfo> OprLogs
        {
            // OprLogs follows the same lazy rule as Items and Images, and the list keeps entries
            // in the order they were added, with no sorting by date.
            get { if (_OprLogs == null) { _OprLogs = new List<OrderRefundOprLogInfo>(); } return _OprLogs; }
            set { _OprLogs = value; }
        }

        #endregion
    }
}
