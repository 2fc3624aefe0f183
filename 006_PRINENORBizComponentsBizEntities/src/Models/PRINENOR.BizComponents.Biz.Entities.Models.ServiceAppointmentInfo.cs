/*
 * Carries one service appointment record as a plain data holder, with a private field behind each
 * public property. Every string property reads back an empty string instead of null. The int,
 * decimal and DateTime properties return their raw values, so an unset date reads as
 * DateTime.MinValue. Clone builds an independent copy by reading each property of this instance
 * and assigning it to a new one.
 */
using System;

namespace PRINENOR.BizComponents.Biz.Entities.Models
{
    /// <summary>
    /// Serializable lets field-based serializers copy the object; they work on the private fields,
    /// so a null string field stays null across the round trip even though its property reads as
    /// empty.
    /// </summary>
    [Serializable]
    public class ServiceAppointmentInfo
    {
        /// <summary>
        /// 服务预约单
        /// </summary>
        private int _RID;
        /// <summary>
        /// String fields start as null, and the setters store whatever they are given with no check
        /// on content or length.
        /// </summary>
        private string _Shop_Code;
        private string _Shop_Name;
        private string _CardNo;
        private string _MemberID;
        private string _Member_Name;
        private string _Sex;
        private string _MobileNo;
        /// <summary>
        /// Svr:服务项目，Col:美容
        /// </summary>
        private string _Item_Type;
        /// <summary>
        /// 0 正价 宠酒为正
        /// 1 半价 宠酒为免费
        /// </summary>
        private string _Item_Category;
        private string _Item_Code;
        private string _Item_Name;
        /// <summary>
        /// DateTime fields have no null state: a date that was never assigned holds
        /// DateTime.MinValue, which is how an unset date shows up to callers.
        /// </summary>
        private DateTime _Appointment_Date;
        private string _PayType_Code;
        private string _PayType_Name;
        /// <summary>
        /// Defaults to 0 when not assigned, so a zero amount cannot be told apart from a missing
        /// one.
        /// </summary>
        private decimal _PayAmount;
        private DateTime _Order_Date;
        private string _OrderMan_Code;
        private string _OrderMan_Name;
        /// <summary>
        /// 工号A 手机S1 短讯S2 微网S3
        /// </summary>
        private string _OrderMan_Type;
        private string _Customer_Remark;
        private string _Confirm_Operator_Code;
        private string _Confirm_Operator_Name;
        private string _Is_PromiseKeeped;
        /// <summary>
        /// Status is kept as a string rather than as ServiceAppointment.AppointmentStatus;
        /// AppointmentStatusConverter.Convert_Value_ToText parses such a string, and a value it
        /// cannot read, such as an unknown name, makes that converter throw.
        /// </summary>
        private string _Status;
        /// <summary>
        /// Stays at DateTime.MinValue until assigned; the Cx_ string fields below have no default
        /// other than the empty string their getters return.
        /// </summary>
        private DateTime _Cx_Date;
        private string _Cx_Operator_Code;
        private string _Cx_Operator_Name;
        /// <summary>
        /// 工号A 手机S1  短讯S2 微网S3
        /// </summary>
        private string _Cx_Operator_Type;
        private string _Cx_Reason;

        /// <summary>
        /// 序号
        /// </summary>
        public int RID
        {
            // Value types need no null handling; an RID that was never assigned reads as 0.
            get { return _RID; }
            set { _RID = value; }
        }
        public string Shop_Code
        {
            // Null is mapped to string.Empty on read, so callers can call string methods or
            // compare with "" without a null check; the setter still stores null as given, so the
            // field and the property can differ.
            get { if (_Shop_Code == null)return string.Empty; else return _Shop_Code; }
            set { _Shop_Code = value; }
        }
        public string Shop_Name
        {
            get { if (_Shop_Name == null)return string.Empty; else return _Shop_Name; }
            set { _Shop_Name = value; }
        }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string CardNo
        {
            get { if (_CardNo == null)return string.Empty; else return _CardNo; }
            set { _CardNo = value; }
        }
        /// <summary>
        /// 会员代码
        /// </summary>
        public string MemberID
        {
            get { if (_MemberID == null)return string.Empty; else return _MemberID; }
            set { _MemberID = value; }
        }
        public string Member_Name
        {
            get { if (_Member_Name == null)return string.Empty; else return _Member_Name; }
            set { _Member_Name = value; }
        }
        /// <summary>
        /// U 女, M 男
        /// </summary>
        public string Sex
        {
            get { if (_Sex == null)return string.Empty; else return _Sex; }
            set { _Sex = value; }
        }
        public string MobileNo
        {
            get { if (_MobileNo == null)return string.Empty; else return _MobileNo; }
            set { _MobileNo = value; }
        }
        /// <summary>
        /// Svr:服务项目，Col:美容
        /// </summary>
        public string Item_Type
        {
            get { if (_Item_Type == null)return string.Empty; else return _Item_Type; }
            set { _Item_Type = value; }
        }
        /// <summary>
        /// 0 正价 宠酒为正
        /// 1 半价 宠酒为免费
        /// </summary>
        public string Item_Category
        {
            get { if (_Item_Category == null)return string.Empty; else return _Item_Category; }
            set { _Item_Category = value; }
        }
        public string Item_Code
        {
            get { if (_Item_Code == null)return string.Empty; else return _Item_Code; }
            set { _Item_Code = value; }
        }
        public string Item_Name
        {
            get { if (_Item_Name == null)return string.Empty; else return _Item_Name; }
            set { _Item_Name = value; }
        }

        public DateTime Appointment_Date
        {
            get { return _Appointment_Date; }
            set { _Appointment_Date = value; }
        }
        public string PayType_Code
        {
            get { if (_PayType_Code == null)return string.Empty; else return _PayType_Code; }
            set { _PayType_Code = value; }
        }
        public string PayType_Name
        {
            get { if (_PayType_Name == null)return string.Empty; else return _PayType_Name; }
            set { _PayType_Name = value; }
        }
        public decimal PayAmount
        {
            get { return _PayAmount; }
            set { _PayAmount = value; }
        }
        public DateTime Order_Date
        {
            get { return _Order_Date; }
            set { _Order_Date = value; }
        }
        public string OrderMan_Code
        {
            get { if (_OrderMan_Code == null)return string.Empty; else return _OrderMan_Code; }
            set { _OrderMan_Code = value; }
        }
        public string OrderMan_Name
        {
            get { if (_OrderMan_Name == null)return string.Empty; else return _OrderMan_Name; }
            set { _OrderMan_Name = value; }
        }
        public string OrderMan_Type
        {
            get { if (_OrderMan_Type == null)return string.Empty; else return _OrderMan_Type; }
            set { _OrderMan_Type = value; }
        }
        public string Customer_Remark
        {
            get { if (_Customer_Remark == null)return string.Empty; else return _Customer_Remark; }
            set { _Customer_Remark = value; }
        }
        /// <summary>
        /// 电话确认人
        /// </summary>
        public string Confirm_Operator_Code
        {
            get { if (_Confirm_Operator_Code == null)return string.Empty; else return _Confirm_Operator_Code; }
            set { _Confirm_Operator_Code = value; }
        }
        public string Confirm_Operator_Name
        {
            get { if (_Confirm_Operator_Name == null)return string.Empty; else return _Confirm_Operator_Name; }
            set { _Confirm_Operator_Name = value; }
        }
        /// <summary>
        /// N 未约, Y 已约
        /// </summary>
        public string Is_PromiseKeeped
        {
            get { if (_Is_PromiseKeeped == null)return string.Empty; else return _Is_PromiseKeeped; }
            set { _Is_PromiseKeeped = value; }
        }
        /// <summary>
        /// Like the other string properties, an unset Status reads as an empty string, which
        /// Convert_Value_ToText returns unchanged instead of parsing it.
        /// </summary>
        public string Status
        {
            get { if (_Status == null)return string.Empty; else return _Status; }
            set { _Status = value; }
        }
        public DateTime Cx_Date
        {
            get { return _Cx_Date; }
            set { _Cx_Date = value; }
        }
        public string Cx_Operator_Code
        {
            get { if (_Cx_Operator_Code == null)return string.Empty; else return _Cx_Operator_Code; }
            set { _Cx_Operator_Code = value; }
        }
        public string Cx_Operator_Name
        {
            get { if (_Cx_Operator_Name == null)return string.Empty; else return _Cx_Operator_Name; }
            set { _Cx_Operator_Name = value; }
        }
        public string Cx_Operator_Type
        {
            get { if (_Cx_Operator_Type == null)return string.Empty; else return _Cx_Operator_Type; }
            set { _Cx_Operator_Type = value; }
        }
        public string Cx_Reason
        {
            get { if (_Cx_Reason == null)return string.Empty; else return _Cx_Reason; }
            set { _Cx_Reason = value; }
        }

        /// <summary>
        /// Returns a new instance with each of the 30 fields copied through its property. Every
        /// field is a string or a value type, so the copy shares nothing mutable with the original.
        /// Because the string getters turn null into string.Empty, null fields become empty strings
        /// in the copy, so a clone can differ from the original in that way. A field added to the
        /// class is not copied unless a line is added here.
        /// </summary>
        public ServiceAppointmentInfo Clone()
        {
            // Built with the parameterless constructor, so every field starts at its default
            // before the assignments below.
            ServiceAppointmentInfo info = new ServiceAppointmentInfo();
            info.RID = this.RID;
            info.Shop_Code = this.Shop_Code;
            info.Shop_Name = this.Shop_Name;
            info.CardNo = this.CardNo;
            info.MemberID = this.MemberID;
            info.Member_Name = this.Member_Name;
            info.Sex = this.Sex;
            info.MobileNo = this.MobileNo;
            info.Item_Type = this.Item_Type;
            info.Item_Category = this.Item_Category;
            info.Item_Code = this.Item_Code;
            info.Item_Name = this.Item_Name;
            info.Appointment_Date = this.Appointment_Date;
            info.PayType_Code = this.PayType_Code;
            info.PayType_Name = this.PayType_Name;
            info.PayAmount = this.PayAmount;
            info.Order_Date = this.Order_Date;
            info.OrderMan_Code = this.OrderMan_Code;
            info.OrderMan_Name = this.OrderMan_Name;
            info.OrderMan_Type = this.OrderMan_Type;
            info.Customer_Remark = this.Customer_Remark;
            info.Confirm_Operator_Code = this.Confirm_Operator_Code;
            info.Confirm_Operator_Name = this.Confirm_Operator_Name;
            info.Is_PromiseKeeped = this.Is_PromiseKeeped;
            info.Status = this.Status;
            info.Cx_Date = this.Cx_Date;
            info.Cx_Operator_Code = this.Cx_Operator_Code;
            info.Cx_Operator_Name = this.Cx_Operator_Name;
            info.Cx_Operator_Type = this.Cx_Operator_Type;
            info.Cx_Reason = this.Cx_Reason;
            return info;
        }
    }
}
