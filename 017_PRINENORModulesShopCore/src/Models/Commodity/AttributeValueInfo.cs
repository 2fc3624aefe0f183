/*
 * Describes one value of an attribute, tied to it through Attribute_ID, with a text, an image
 * reference and a sort position. The string getters swap null for string.Empty. Clone copies each
 * property into a new instance and is what AttributeInfo.Clone calls for every entry of its Values
 * list.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Commodity
{
    /// <summary>
    /// 属性值
    /// </summary>
    [Serializable]
    public class AttributeValueInfo
    {
        #region GeneratedCode

        private Int32 _Value_ID;
        public Int32 Value_ID
        {
            get { return this._Value_ID; }
            set { this._Value_ID = value; }
        }

        private Int32 _Attribute_ID;
        public Int32 Attribute_ID
        {
            get { return this._Attribute_ID; }
            set { this._Attribute_ID = value; }
        }

        private String _Value_Text;
        public String Value_Text
        {
            get { return this._Value_Text == null ? string.Empty: this._Value_Text;}
            set { this._Value_Text = value; }
        }
        
        private String _Value_Image;
        public String Value_Image
        {
            get { return this._Value_Image == null ? string.Empty: this._Value_Image;}
            set { this._Value_Image = value; }
        }
        
        private Int32 _Order_Index;
        public Int32 Order_Index
        {
            get { return this._Order_Index; }
            set { this._Order_Index = value; }
        }
        #endregion
        #region Clone
        /// <summary>
        /// Every member is an int or an immutable string, so copying property by property gives a
        /// fully independent object. Because the copy reads through the getters, a null Value_Text
        /// or Value_Image becomes string.Empty on the clone.
        /// </summary>
        public AttributeValueInfo Clone()
        {
            AttributeValueInfo p = new AttributeValueInfo();
            p.Value_ID = this.Value_ID;
            p.Attribute_ID = this.Attribute_ID;
            p.Value_Text = this.Value_Text;
            p.Value_Image = this.Value_Image;
            p.Order_Index = this.Order_Index;
            return p;
        }
        #endregion
    }
}
