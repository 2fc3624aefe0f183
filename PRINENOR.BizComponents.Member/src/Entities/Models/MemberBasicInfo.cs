/*
 * Holds one member's full record as a serializable bag of values: identity and contact details,
 * address codes and names, card, introducer and staff references, text flags, dates, and money and
 * points totals. Every string property reads through a backing field and turns null into an empty
 * string. The date and decimal properties are plain auto-properties, so an unset date reads as
 * DateTime.MinValue and an unset amount reads as 0. No setter checks or changes any other member,
 * so the object does nothing to keep related values consistent with each other.
 */
using System;

namespace PRINENOR.BizComponents.Member.Entities.Models
{
    /// <summary>
    /// 会员基本信息
    /// </summary>
    [Serializable]
    public class MemberBasicInfo
    {
        /// <summary>
        /// The string backing fields start as null and keep whatever the setters store, null
        /// included; the [Serializable] runtime serializer works on these fields, so a serialized
        /// copy keeps the nulls that the getters hide.
        /// </summary>
        private string _MemberID;
        private string _MemberName;
        private string _Sex;
        private string _IDCardNo;
        private string _Photo;
        private string _MobileNo;
        private string _WeixinNo;
        private string _Email;
        private string _Province_Code;
        private string _Province_Name;
        private string _City_Code;
        private string _City_Name;
        private string _District_Code;
        private string _District_Name;
        private string _Contact_Address;
        private string _Postal_Code;
        private string _Level_Code;
        private string _CardNo;
        private string _Password;
        private string _Introducer_ID;
        private string _Introducer_Name;
        private string _Operator_Code;
        private string _Operator_Name;
        private string _Salesman_Code;
        private string _Salesman_Name;
        private string _Shop_Code;
        private string _Shop_Name;
        private string _Create_Type;
        private string _Got_MemberCard_Flag;
        private string _ReleaseCard_Operator_Code;
        private string _ReleaseCard_Operator_Name;
        private string _Last_Cosume_ShopID;
        private string _Remark;
        private string _AccountBalance_Verification_Code;
        private string _AccountPoints_Verification_Code;
        private string _Status;

        /// <summary>
        /// 会员编号
        /// </summary>
        public string MemberID
        {
            // An unset or null-assigned ID reads as "", so a member that was never loaded looks
            // the same as one with a blank ID; test for "" rather than null.
            get { return _MemberID ?? string.Empty; }
            set { _MemberID = value; }
        }

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string MemberName
        {
            get { return _MemberName ?? string.Empty; }
            set { _MemberName = value; }
        }

        /// <summary>
        /// 性别
        /// </summary>
        public string Sex
        {
            get { return _Sex ?? string.Empty; }
            set { _Sex = value; }
        }

        /// <summary>
        /// 身份证号
        /// </summary>
        public string IDCardNo
        {
            // Stored as free text with no length or format check, so any checksum or age rule must
            // be applied by the code that sets it.
            get { return _IDCardNo ?? string.Empty; }
            set { _IDCardNo = value; }
        }

        /// <summary>
        /// 照片
        /// </summary>
        public string Photo
        {
            // Only the text given is kept; nothing here loads or checks what it refers to.
            get { return _Photo ?? string.Empty; }
            set { _Photo = value; }
        }

        /// <summary>
        /// 手机号
        /// </summary>
        public string MobileNo
        {
            // No normalization is applied, so "138 0000 0000" and "13800000000" are stored as
            // different values.
            get { return _MobileNo ?? string.Empty; }
            set { _MobileNo = value; }
        }

        /// <summary>
        /// 微信号
        /// </summary>
        public string WeixinNo
        {
            get { return _WeixinNo ?? string.Empty; }
            set { _WeixinNo = value; }
        }

        /// <summary>
        /// 电子邮箱
        /// </summary>
        public string Email
        {
            get { return _Email ?? string.Empty; }
            set { _Email = value; }
        }

        /// <summary>
        /// 省份代码
        /// </summary>
        public string Province_Code
        {
            // Code and name are separate fields, and setting one never updates the other, so the
            // writer must set both from the same region lookup; the same holds for city and
            // district below.
            get { return _Province_Code ?? string.Empty; }
            set { _Province_Code = value; }
        }

        /// <summary>
        /// 省份名称
        /// </summary>
        public string Province_Name
        {
            get { return _Province_Name ?? string.Empty; }
            set { _Province_Name = value; }
        }

        /// <summary>
        /// 城市代码
        /// </summary>
        public string City_Code
        {
            // Nothing ties the city to the province above, so a mismatched pair is stored as
            // given.
            get { return _City_Code ?? string.Empty; }
            set { _City_Code = value; }
        }

        /// <summary>
        /// 城市名称
        /// </summary>
        public string City_Name
        {
            get { return _City_Name ?? string.Empty; }
            set { _City_Name = value; }
        }

        /// <summary>
        /// 区县代码
        /// </summary>
        public string District_Code
        {
            get { return _District_Code ?? string.Empty; }
            set { _District_Code = value; }
        }

        /// <summary>
        /// 区县名称
        /// </summary>
        public string District_Name
        {
            get { return _District_Name ?? string.Empty; }
            set { _District_Name = value; }
        }

        /// <summary>
        /// 联系地址
        /// </summary>
        public string Contact_Address
        {
            get { return _Contact_Address ?? string.Empty; }
            set { _Contact_Address = value; }
        }

        /// <summary>
        /// 邮政编码
        /// </summary>
        public string Postal_Code
        {
            get { return _Postal_Code ?? string.Empty; }
            set { _Postal_Code = value; }
        }

        /// <summary>
        /// 会员级别代码
        /// </summary>
        public string Level_Code
        {
            // An unset level reads as "", which matches no level code, so level-based lookups
            // should treat "" as no level.
            get { return _Level_Code ?? string.Empty; }
            set { _Level_Code = value; }
        }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string CardNo
        {
            // The card number is kept apart from Got_MemberCard_Flag; filling one does not change
            // the other.
            get { return _CardNo ?? string.Empty; }
            set { _CardNo = value; }
        }

        /// <summary>
        /// 登录密码（MD5）
        /// </summary>
        public string Password
        {
            // Returned exactly as stored; this class neither hashes nor compares it, so login code
            // must apply the same transform to the typed password before comparing.
            get { return _Password ?? string.Empty; }
            set { _Password = value; }
        }

        /// <summary>
        /// 介绍人编号
        /// </summary>
        public string Introducer_ID
        {
            // Introducer ID and name are set separately; a name with an empty ID is allowed here.
            get { return _Introducer_ID ?? string.Empty; }
            set { _Introducer_ID = value; }
        }

        /// <summary>
        /// 介绍人姓名
        /// </summary>
        public string Introducer_Name
        {
            get { return _Introducer_Name ?? string.Empty; }
            set { _Introducer_Name = value; }
        }

        /// <summary>
        /// 操作员编码
        /// </summary>
        public string Operator_Code
        {
            // Operator, salesman and shop are each a code and name pair with no link between the
            // two halves, so each pair is filled by its caller.
            get { return _Operator_Code ?? string.Empty; }
            set { _Operator_Code = value; }
        }

        /// <summary>
        /// 操作员姓名
        /// </summary>
        public string Operator_Name
        {
            get { return _Operator_Name ?? string.Empty; }
            set { _Operator_Name = value; }
        }

        /// <summary>
        /// 业务员编码
        /// </summary>
        public string Salesman_Code
        {
            get { return _Salesman_Code ?? string.Empty; }
            set { _Salesman_Code = value; }
        }

        /// <summary>
        /// 业务员姓名
        /// </summary>
        public string Salesman_Name
        {
            get { return _Salesman_Name ?? string.Empty; }
            set { _Salesman_Name = value; }
        }

        /// <summary>
        /// 所属门店代码
        /// </summary>
        public string Shop_Code
        {
            // Left empty when not assigned; code filtering members by shop compares against this
            // exact text.
            get { return _Shop_Code ?? string.Empty; }
            set { _Shop_Code = value; }
        }

        /// <summary>
        /// 所属门店名称
        /// </summary>
        public string Shop_Name
        {
            get { return _Shop_Name ?? string.Empty; }
            set { _Shop_Name = value; }
        }

        /// <summary>
        /// 登记方式
        /// </summary>
        public string Create_Type
        {
            // Kept as text, while Member.CreateType is an int-backed enum; to compare, turn the
            // enum into its number as text first, e.g.
            // ((int)Member.CreateType.Application).ToString() gives "1".
            get { return _Create_Type ?? string.Empty; }
            set { _Create_Type = value; }
        }

        /// <summary>
        /// 是否已领卡
        /// </summary>
        public string Got_MemberCard_Flag
        {
            // Text flag; the Member.GotCardFlag.No value converted the same way gives "0", and an
            // unset flag reads as "", which is neither.
            get { return _Got_MemberCard_Flag ?? string.Empty; }
            set { _Got_MemberCard_Flag = value; }
        }

        /// <summary>
        /// 发卡操作员编码
        /// </summary>
        public string ReleaseCard_Operator_Code
        {
            // Release-card operator fields are separate from Operator_Code, so the staff member
            // who issued the card can differ from the one who last edited the record.
            get { return _ReleaseCard_Operator_Code ?? string.Empty; }
            set { _ReleaseCard_Operator_Code = value; }
        }

        /// <summary>
        /// 发卡操作员姓名
        /// </summary>
        public string ReleaseCard_Operator_Name
        {
            get { return _ReleaseCard_Operator_Name ?? string.Empty; }
            set { _ReleaseCard_Operator_Name = value; }
        }

        /// <summary>
        /// 最近消费门店
        /// </summary>
        public string Last_Cosume_ShopID
        {
            // Kept as given, with no link to the Last_Consume_Date property.
            get { return _Last_Cosume_ShopID ?? string.Empty; }
            set { _Last_Cosume_ShopID = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _Remark ?? string.Empty; }
            set { _Remark = value; }
        }

        /// <summary>
        /// 账户余额校验码
        /// </summary>
        public string AccountBalance_Verification_Code
        {
            // Stored as an opaque string with no link to Account_Balance; changing the balance
            // here leaves this value untouched, so any code that updates one must update the
            // other.
            get { return _AccountBalance_Verification_Code ?? string.Empty; }
            set { _AccountBalance_Verification_Code = value; }
        }

        /// <summary>
        /// 账户积分校验码
        /// </summary>
        public string AccountPoints_Verification_Code
        {
            // Same as the balance code: Account_Points can change without this value changing, so
            // both are set together by the writer.
            get { return _AccountPoints_Verification_Code ?? string.Empty; }
            set { _AccountPoints_Verification_Code = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status
        {
            // Text status; MemberStatus.Normal as text is "1", and an unset status reads as "",
            // which matches no enum value.
            get { return _Status ?? string.Empty; }
            set { _Status = value; }
        }

        /// <summary>
        /// 出生日期
        /// </summary>
        public DateTime BirthDate { get; set; }

        /// <summary>
        /// 登记日期
        /// </summary>
        public DateTime Create_Date { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime Operate_Date { get; set; }

        /// <summary>
        /// 领卡日期
        /// </summary>
        public DateTime Got_MemberCard_Date { get; set; }

        /// <summary>
        /// 最近充值日期
        /// </summary>
        public DateTime Last_Charge_Date { get; set; }

        /// <summary>
        /// 最近消费日期
        /// </summary>
        public DateTime Last_Consume_Date { get; set; }

        /// <summary>
        /// 最近登录日期
        /// </summary>
        public DateTime Last_Login_Date { get; set; }

        /// <summary>
        /// 会籍到期日期
        /// </summary>
        public DateTime Membership_ExpirationDate { get; set; }

        /// <summary>
        /// 账户余额
        /// </summary>
        public decimal Account_Balance { get; set; }

        /// <summary>
        /// 账户积分
        /// </summary>
        public decimal Account_Points { get; set; }

        /// <summary>
        /// 累计充值金额
        /// </summary>
        public decimal Total_Charge_Amount { get; set; }

        /// <summary>
        /// 累计提现金额
        /// </summary>
        public decimal Total_Withdraw_Amount { get; set; }

        /// <summary>
        /// 累计消费金额
        /// </summary>
        public decimal Total_Consume_Amount { get; set; }

        /// <summary>
        /// 累计计次卡充值金额
        /// </summary>
        public decimal Total_PointCardCharge_Amount { get; set; }

        /// <summary>
        /// 累计计次卡消费金额
        /// </summary>
        public decimal Total_PointCardConsume_Amount { get; set; }

        /// <summary>
        /// 累计受赠金额
        /// </summary>
        public decimal Total_BeDonated_Amount { get; set; }

        /// <summary>
        /// 累计受赠消费金额
        /// </summary>
        public decimal Total_DonatedConsume_Amount { get; set; }
    }
}
