/*
 * Holds one line of a shopping cart as a serializable record. It snapshots the chosen SKU and
 * product details (code, name, unit, image, category, brand, weight) together with the money
 * figures for the line: unit price, quantity, amount, discount, payable amount and discount note.
 * It can also carry the promotion activity the line came from. Cart_ID refers to the owning cart's
 * ID. Every member is a plain get/set property, and each string getter returns string.Empty for
 * null. No amounts are calculated or cross-checked in this class.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    /// <summary>
    /// 购物车商品
    /// </summary>
    [Serializable]
    public class ShoppingCartItemInfo
    {
        #region slot

        private int _RID;
        /// <summary>
        /// Cart_ID holds the owning cart's ID as plain data, and the class never verifies that this
        /// cart exists.
        /// </summary>
        private int _Cart_ID;
        /// <summary>
        /// SKU_ID, SKU and SKU_Content are three separate strings, and nothing here keeps them
        /// consistent with each other or with Product_ID.
        /// </summary>
        private string _SKU_ID;
        private string _SKU;
        private string _SKU_Content;
        private string _Product_Category;
        private int _Brand_ID;
        private int _Product_ID;
        private string _Product_Code;
        private string _Product_Name;
        private string _Unit;
        private decimal _Price;
        /// <summary>
        /// Quantity is decimal rather than int, so fractional quantities such as 1.5 of a unit are
        /// representable.
        /// </summary>
        private decimal _Quantity;
        /// <summary>
        /// Costs, Discounts and Charges are set independently. A caller wanting amount minus
        /// discount equal to payable, for example 100 - 15 = 85, must keep that relation itself,
        /// because these setters do not enforce it.
        /// </summary>
        private decimal _Costs;
        private decimal _Discounts;
        private decimal _Charges;
        private string _Discount_Desc;
        /// <summary>
        /// Weight is in grams as an int. It is stored per line and is not multiplied by Quantity
        /// here.
        /// </summary>
        private int _Weight;
        private string _Product_Image;
        /// <summary>
        /// Activity_ID defaults to 0 when the line is not tied to any activity, and Activity_Type
        /// then reads as string.Empty unless set.
        /// </summary>
        private int _Activity_ID;
        private string _Activity_Type;
        /// <summary>
        /// An unset Add_Date reads as DateTime.MinValue, since DateTime cannot be null.
        /// </summary>
        private DateTime _Add_Date;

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
        /// 购物车ID
        /// </summary>
        public int Cart_ID
        {
            get { return _Cart_ID; }
            set { _Cart_ID = value; }
        }

        /// <summary>
        /// SKU编号
        /// </summary>
        public string SKU_ID
        {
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
        /// 品牌ID
        /// </summary>
        public int Brand_ID
        {
            get { return _Brand_ID; }
            set { _Brand_ID = value; }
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
        /// 金额
        /// </summary>
        public decimal Costs
        {
            get { return _Costs; }
            set { _Costs = value; }
        }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal Discounts
        {
            get { return _Discounts; }
            set { _Discounts = value; }
        }

        /// <summary>
        /// 应付金额
        /// </summary>
        public decimal Charges
        {
            get { return _Charges; }
            set { _Charges = value; }
        }

        /// <summary>
        /// 优惠说明
        /// </summary>
        public string Discount_Desc
        {
            get { if (_Discount_Desc == null) { return string.Empty; } return _Discount_Desc; }
            set { _Discount_Desc = value; }
        }

        /// <summary>
        /// 重量（克）
        /// </summary>
        public int Weight
        {
            get { return _Weight; }
            set { _Weight = value; }
        }

        /// <summary>
        /// 商品图片
        /// </summary>
        public string Product_Image
        {
            get { if (_Product_Image == null) { return string.Empty; } return _Product_Image; }
            set { _Product_Image = value; }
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
        /// 活动类型
        /// </summary>
        public string Activity_Type
        {
            get { if (_Activity_Type == null) { return string.Empty; } return _Activity_Type; }
            set { _Activity_Type = value; }
        }

        /// <summary>
        /// 加入时间
        /// </summary>
        public DateTime Add_Date
        {
            get { return _Add_Date; }
            set { _Add_Date = value; }
        }

        #endregion
    }
}
