/*
 * Holds one product line within a refund: the owning refund's id, a snapshot of the SKU and
 * product, the unit, the unit price, the quantity and the image. It carries a subset of the
 * OrderItemInfo fields, without the brand, amount, discount, weight, activity and review members,
 * and it holds no reference to an order line. Strings read as empty when null, and the numbers
 * read 0 until set.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    /// <summary>
    /// 退款商品
    /// </summary>
    [Serializable]
    public class OrderRefundItemInfo
    {
        #region slot

        private int _RID;
        /// <summary>
        /// Refund_ID holds whatever id the caller assigns. Adding the item to
        /// OrderRefundInfo.Items, a plain List, does not set it.
        /// </summary>
        private int _Refund_ID;
        private string _SKU_ID;
        private string _SKU;
        private string _SKU_Content;
        private string _Product_Category;
        private int _Product_ID;
        private string _Product_Code;
        private string _Product_Name;
        private string _Unit;
        /// <summary>
        /// No line amount is stored here: with Price 19.90 and Quantity 2, a value of 39.80 exists
        /// only if some caller computes it.
        /// </summary>
        private decimal _Price;
        /// <summary>
        /// Quantity is decimal and can be fractional, such as 0.5. Nothing here checks it against
        /// the ordered quantity or against the string Refund_Quantity on the refund record.
        /// </summary>
        private decimal _Quantity;
        private string _Product_Image;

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
        /// 退款单ID
        /// </summary>
        public int Refund_ID
        {
            get { return _Refund_ID; }
            set { _Refund_ID = value; }
        }

        /// <summary>
        /// SKU编号
        /// </summary>
        public string SKU_ID
        {
            // A null field reads as an empty string, so null and empty cannot be told apart
            // through this property.
            get { if (_SKU_ID == null) { return string.Empty; } return _SKU_ID; }
            set { _SKU_ID = value; }
        }

        /// <summary>
        /// SKU
        /// </summary>
        public string SKU
        {
            get { if (_SKU == null) { return string.Empty; } return _SKU; }
            set { _SKU = value; }
        }

        /// <summary>
        /// SKU规格
        /// </summary>
        public string SKU_Content
        {
            get { if (_SKU_Content == null) { return string.Empty; } return _SKU_Content; }
            set { _SKU_Content = value; }
        }

        /// <summary>
        /// 商品分类
        /// </summary>
        public string Product_Category
        {
            get { if (_Product_Category == null) { return string.Empty; } return _Product_Category; }
            set { _Product_Category = value; }
        }

        /// <summary>
        /// 商品ID
        /// </summary>
        public int Product_ID
        {
            get { return _Product_ID; }
            set { _Product_ID = value; }
        }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string Product_Code
        {
            get { if (_Product_Code == null) { return string.Empty; } return _Product_Code; }
            set { _Product_Code = value; }
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string Product_Name
        {
            get { if (_Product_Name == null) { return string.Empty; } return _Product_Name; }
            set { _Product_Name = value; }
        }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { if (_Unit == null) { return string.Empty; } return _Unit; }
            set { _Unit = value; }
        }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value; }
        }

        /// <summary>
        /// 商品图片
        /// </summary>
        public string Product_Image
        {
            get { if (_Product_Image == null) { return string.Empty; } return _Product_Image; }
            set { _Product_Image = value; }
        }

        #endregion
    }
}
