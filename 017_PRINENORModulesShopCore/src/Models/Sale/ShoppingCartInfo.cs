/*
 * Holds the header row of a shopping cart as a serializable record: its key, the owning member's
 * ID, a customer type string, and its creation time. Its items are kept separately, in
 * ShoppingCartItemInfo records whose Cart_ID refers to a cart ID.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    /// <summary>
    /// 购物车
    /// </summary>
    [Serializable]
    public class ShoppingCartInfo
    {
        #region slot

        private int _RID;
        private string _MemberID;
        private string _Customer_Type;
        private DateTime _Create_Date;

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
        /// 会员编号
        /// </summary>
        public string MemberID
        {
            // Null member IDs read back as string.Empty, so an anonymous or unset owner looks the
            // same as an empty ID.
            get { if (_MemberID == null) { return string.Empty; } return _MemberID; }
            set { _MemberID = value; }
        }

        /// <summary>
        /// 客户类型
        /// </summary>
        public string Customer_Type
        {
            get { if (_Customer_Type == null) { return string.Empty; } return _Customer_Type; }
            set { _Customer_Type = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime Create_Date
        {
            // DateTime is a value type, so a cart whose date was never set reports
            // DateTime.MinValue, not null.
            get { return _Create_Date; }
            set { _Create_Date = value; }
        }

        #endregion
    }
}
