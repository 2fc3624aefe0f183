/*
 * Serializable data holder for one promotion: its dates, threshold amount, gift and coupon
 * details, status, and three child lists of rules and products. It has no behaviour beyond
 * getters. String getters return an empty string in place of null without storing it. List getters
 * create and keep an empty list the first time they are read, so callers can add items without a
 * null check. Value-type fields default to 0 or DateTime.MinValue when never set.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Shop.Core.Models.Operation.Promotion
{
    /// <summary>
    /// 促销活动
    /// </summary>
    [Serializable]
    public class ActivityInfo
    {
        #region slot

        /// <summary>
        /// Binary serialization of this [Serializable] class writes these fields rather than the
        /// properties, so a list never read or a string never set is serialized as null.
        /// </summary>
        private int _Activity_ID;
        private string _Activity_Name;
        private string _Activity_Type;
        /// <summary>
        /// No check ties the two dates together; a begin date later than the end date is stored as
        /// given.
        /// </summary>
        private DateTime _Activity_Begin_Date;
        private DateTime _Activity_End_Date;
        /// <summary>
        /// Stored as given, with no sign or range check; unset, it reads 0.
        /// </summary>
        private decimal _Limit_Min_Order_Amount;
        private string _BeDonate_Coupon_No;
        private string _BeDonate_Coupon_Name;
        /// <summary>
        /// Left at 0 when no gift is set; the class does not check it against BeDonate_Gift_Name.
        /// </summary>
        private int _BeDonate_Gift_ID;
        private string _BeDonate_Gift_Name;
        private string _Activity_Desc;
        private string _Remark;
        private DateTime _Create_Date;
        private string _Create_Operator_Code;
        private string _Create_Operator_Name;
        private string _Activity_Status;
        /// <summary>
        /// The element types are also [Serializable], which lets the whole activity, with its rules
        /// and products, go through binary serialization together.
        /// </summary>
        private List<ActivityMEDZRuleInfo> _MEDZRules;
        private List<ActivityPFDZRuleInfo> _PFDZRules;
        private List<ActivityProductInfo> _Products;

        #endregion

        #region property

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
            // Reads never write back: after a null assignment the field stays null, and each get
            // returns string.Empty.
            get { if (_Activity_Name == null) { return string.Empty; } return _Activity_Name; }
            set { _Activity_Name = value; }
        }

        /// <summary>
        /// 活动类型
        /// </summary>
        public string Activity_Type
        {
            get { if (_Activity_Type == null) { return string.Empty; } return _Activity_Type; }
            set { _Activity_Type = value; }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime Activity_Begin_Date
        {
            // An unset date reads as DateTime.MinValue rather than null, so callers cannot tell an
            // unset date from that value.
            get { return _Activity_Begin_Date; }
            set { _Activity_Begin_Date = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime Activity_End_Date
        {
            get { return _Activity_End_Date; }
            set { _Activity_End_Date = value; }
        }

        /// <summary>
        /// 最低订单金额
        /// </summary>
        public decimal Limit_Min_Order_Amount
        {
            get { return _Limit_Min_Order_Amount; }
            set { _Limit_Min_Order_Amount = value; }
        }

        /// <summary>
        /// 赠送优惠券号
        /// </summary>
        public string BeDonate_Coupon_No
        {
            get { if (_BeDonate_Coupon_No == null) { return string.Empty; } return _BeDonate_Coupon_No; }
            set { _BeDonate_Coupon_No = value; }
        }

        /// <summary>
        /// 赠送优惠券名称
        /// </summary>
        public string BeDonate_Coupon_Name
        {
            get { if (_BeDonate_Coupon_Name == null) { return string.Empty; } return _BeDonate_Coupon_Name; }
            set { _BeDonate_Coupon_Name = value; }
        }

        /// <summary>
        /// 赠品ID
        /// </summary>
        public int BeDonate_Gift_ID
        {
            get { return _BeDonate_Gift_ID; }
            set { _BeDonate_Gift_ID = value; }
        }

        /// <summary>
        /// 赠品名称
        /// </summary>
        public string BeDonate_Gift_Name
        {
            get { if (_BeDonate_Gift_Name == null) { return string.Empty; } return _BeDonate_Gift_Name; }
            set { _BeDonate_Gift_Name = value; }
        }

        /// <summary>
        /// 活动说明
        /// </summary>
        public string Activity_Desc
        {
            get { if (_Activity_Desc == null) { return string.Empty; } return _Activity_Desc; }
            set { _Activity_Desc = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { if (_Remark == null) { return string.Empty; } return _Remark; }
            set { _Remark = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime Create_Date
        {
            get { return _Create_Date; }
            set { _Create_Date = value; }
        }

        /// <summary>
        /// 创建人编码
        /// </summary>
        public string Create_Operator_Code
        {
            get { if (_Create_Operator_Code == null) { return string.Empty; } return _Create_Operator_Code; }
            set { _Create_Operator_Code = value; }
        }

        /// <summary>
        /// 创建人姓名
        /// </summary>
        public string Create_Operator_Name
        {
            get { if (_Create_Operator_Name == null) { return string.Empty; } return _Create_Operator_Name; }
            set { _Create_Operator_Name = value; }
        }

        /// <summary>
        /// 活动状态
        /// </summary>
        public string Activity_Status
        {
            // Free text with no fixed set of values in this class; an unset status reads as an
            // empty string.
            get { if (_Activity_Status == null) { return string.Empty; } return _Activity_Status; }
            set { _Activity_Status = value; }
        }

        /// <summary>
        /// 满额打折规则
        /// </summary>
        public List<ActivityMEDZRuleInfo> MEDZRules
        {
            // The first read stores a new empty list, so repeated reads return the same instance,
            // and calling Add on it changes the activity.
            get { if (_MEDZRules == null) { _MEDZRules = new List<ActivityMEDZRuleInfo>(); } return _MEDZRules; }
            // Assigning null is allowed; the next read replaces it with a fresh empty list.
            set { _MEDZRules = value; }
        }

        /// <summary>
        /// 批发打折规则
        /// </summary>
        public List<ActivityPFDZRuleInfo> PFDZRules
        {
            get { if (_PFDZRules == null) { _PFDZRules = new List<ActivityPFDZRuleInfo>(); } return _PFDZRules; }
            set { _PFDZRules = value; }
        }

        /// <summary>
        /// 参与活动的商品
        /// </summary>
        public List<ActivityProductInfo> Products
        {
            // Same lazy pattern as MEDZRules; each ActivityProductInfo carries its own
            // Activity_ID, which this setter does not sync with this activity.
            get { if (_Products == null) { _Products = new List<ActivityProductInfo>(); } return _Products; }
            set { _Products = value; }
        }

        #endregion
    }
}
