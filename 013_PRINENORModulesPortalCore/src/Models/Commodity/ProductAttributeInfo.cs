/*
 * Holds one attribute value chosen for a product as a serializable record: product id, attribute
 * id, value id, plus copies of the attribute name and value text. Clone copies all five properties
 * into a new instance, turning null strings into empty ones.
 */
namespace PRINENOR.Modules.Portal.Core.Models.Commodity
{
    using System;

    [Serializable]
    public class ProductAttributeInfo
    {
        private int _Product_ID;
        private int _Attribute_ID;
        private int _Value_ID;
        /// <summary>
        /// _Attribute_Name and _Value_Text are stored here next to the ids. They are not refreshed
        /// when the matching AttributeInfo or AttributeValueInfo changes, so keeping them in step
        /// is left to whoever fills this object.
        /// </summary>
        private string _Attribute_Name;
        private string _Value_Text;

        public ProductAttributeInfo Clone()
        {
            return new ProductAttributeInfo
            {
                Product_ID = Product_ID,
                Attribute_ID = Attribute_ID,
                Value_ID = Value_ID,
                Attribute_Name = Attribute_Name,
                Value_Text = Value_Text
            };
        }

        public int Attribute_ID
        {
            get { return _Attribute_ID; }
            set { _Attribute_ID = value; }
        }

        public string Attribute_Name
        {
            get
            {
                if (_Attribute_Name == null)
                {
                    return string.Empty;
                }
                return _Attribute_Name;
            }
            set { _Attribute_Name = value; }
        }

        public int Product_ID
        {
            get { return _Product_ID; }
            set { _Product_ID = value; }
        }

        public int Value_ID
        {
            get { return _Value_ID; }
            set { _Value_ID = value; }
        }

        public string Value_Text
        {
            get
            {
                if (_Value_Text == null)
                {
                    return string.Empty;
                }
                return _Value_Text;
            }
            set { _Value_Text = value; }
        }
    }
}
