/*
 * Records which value a product has for one attribute. It pairs Product_ID, Attribute_ID and
 * Value_ID with an attribute name and value text kept alongside them. Null strings read as
 * string.Empty. ProductInfo.Clone calls Clone once for each entry of ProductInfo.Attributes.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Commodity
{
    /// <summary>
    /// 商品属性值
    /// </summary>
    [Serializable]
    public class ProductAttributeInfo
    {
        #region GeneratedCode
        private Int32 _Product_ID;
        public Int32 Product_ID
        {
            get { return this._Product_ID; }
            set { this._Product_ID = value; }
        }

        private Int32 _Attribute_ID;
        public Int32 Attribute_ID
        {
            get { return this._Attribute_ID; }
            set { this._Attribute_ID = value; }
        }

        private Int32 _Value_ID;
        public Int32 Value_ID
        {
            get { return this._Value_ID; }
            set { this._Value_ID = value; }
        }

        /// <summary>
        /// Attribute_Name and Value_Text are plain stored copies; nothing in this class refreshes
        /// them when Attribute_ID or Value_ID changes. Clone copies all five properties, and since
        /// each is an int or an immutable string, nothing is shared that could change later.
        /// </summary>
        private String _Attribute_Name;
        public String Attribute_Name
        {
            get { return this._Attribute_Name == null ? string.Empty: this._Attribute_Name;}
            set { this._Attribute_Name = value; }
        }

        private String _Value_Text;
        public String Value_Text
        {
            get { return this._Value_Text == null ? string.Empty: this._Value_Text;}
            set { this._Value_Text = value; }
        }
        #endregion
        #region Clone
        public ProductAttributeInfo Clone()
        {
            ProductAttributeInfo p = new ProductAttributeInfo();
            p.Product_ID = this.Product_ID;
            p.Attribute_ID = this.Attribute_ID;
            p.Value_ID = this.Value_ID;
            p.Attribute_Name = this.Attribute_Name;
            p.Value_Text = this.Value_Text;
            return p;
        }
        #endregion
    }
}
