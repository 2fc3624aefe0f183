/*
 * Describes one payment method the shop offers: its code, display name, transaction type, sort
 * position and status. It has no numeric key; the string fields read as empty when null, and
 * Order_Index reads 0 until set.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    /// <summary>
    /// 商城支付方式
    /// </summary>
    [Serializable]
    public class PaymentInfo
    {
        #region slot

        private string _PayType_Code;
        private string _PayType_Name;
        private string _Transaction_Type;
        /// <summary>
        /// Order_Index defaults to 0, so methods that were never given a position share the same
        /// sort value, and their relative order then depends on whatever sorts them.
        /// </summary>
        private int _Order_Index;
        /// <summary>
        /// Status is text, and an unset status reads as empty, which will not match any specific
        /// status code a caller compares against.
        /// </summary>
        private string _Status;

        #endregion

        #region property

        /// <summary>
        /// 支付方式代码
        /// </summary>
        public string PayType_Code
        {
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
        /// 交易方式
        /// </summary>
        public string Transaction_Type
        {
            get { if (_Transaction_Type == null) { return string.Empty; } return _Transaction_Type; }
            set { _Transaction_Type = value; }
        }

        /// <summary>
        /// 排序
        /// </summary>
        public int Order_Index
        {
            get { return _Order_Index; }
            set { _Order_Index = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status
        {
            get { if (_Status == null) { return string.Empty; } return _Status; }
            set { _Status = value; }
        }

        #endregion
    }
}
