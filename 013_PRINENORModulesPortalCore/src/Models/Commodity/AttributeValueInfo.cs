/*
 * Holds one selectable value of a product attribute as a serializable record: its id, the id of
 * its attribute, display text, image and ordering index. AttributeInfo.Clone calls Clone here for
 * each entry, so this method sets how deep that copy goes. All five fields are ints or strings, so
 * the copy is fully separate.
 */
namespace PRINENOR.Modules.Portal.Core.Models.Commodity
{
    using System;

    [Serializable]
    public class AttributeValueInfo
    {
        private int _Value_ID;
        /// <summary>
        /// _Attribute_ID is a plain int. Nothing checks that it matches the owning AttributeInfo's
        /// Attribute_ID, and cloning keeps it unchanged.
        /// </summary>
        private int _Attribute_ID;
        private string _Value_Text;
        private string _Value_Image;
        private int _Order_Index;

        /// <summary>
        /// Text and image are read through the getters, so a null in either becomes "" in the copy.
        /// </summary>
        public AttributeValueInfo Clone()
        {
            return new AttributeValueInfo
            {
                Value_ID = Value_ID,
                Attribute_ID = Attribute_ID,
                Value_Text = Value_Text,
                Value_Image = Value_Image,
                Order_Index = Order_Index
            };
        }

        public int Attribute_ID
        {
            get { return _Attribute_ID; }
            set { _Attribute_ID = value; }
        }

        public int Order_Index
        {
            get { return _Order_Index; }
            set { _Order_Index = value; }
        }

        public int Value_ID
        {
            get { return _Value_ID; }
            set { _Value_ID = value; }
        }

        public string Value_Image
        {
            get
            {
                if (_Value_Image == null)
                {
                    return string.Empty;
                }
                return _Value_Image;
            }
            set { _Value_Image = value; }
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
