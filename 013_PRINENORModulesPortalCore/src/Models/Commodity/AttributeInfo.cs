/*
 * Holds one product attribute together with its list of allowed values, as a serializable record.
 * The Values list is created on first read, so callers never see it as null. Clone makes a deep
 * copy by cloning every AttributeValueInfo into a fresh list, so edits to the copy's values never
 * reach the original.
 */
namespace PRINENOR.Modules.Portal.Core.Models.Commodity
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class AttributeInfo
    {
        private int _Attribute_ID;
        private int _ProductType_ID;
        private string _Attribute_Name;
        private int _Order_Index;
        private string _UsageMode;
        private string _Value_Type;
        /// <summary>
        /// _Values is null until Values is first read, or after null has been assigned through the
        /// setter.
        /// </summary>
        private List<AttributeValueInfo> _Values;

        /// <summary>
        /// The scalar properties are copied through their getters, so a null name, UsageMode or
        /// Value_Type becomes "" in the copy.
        /// </summary>
        public AttributeInfo Clone()
        {
            AttributeInfo info = new AttributeInfo
            {
                Attribute_ID = Attribute_ID,
                ProductType_ID = ProductType_ID,
                Attribute_Name = Attribute_Name,
                Order_Index = Order_Index,
                UsageMode = UsageMode,
                Value_Type = Value_Type
            };
            // A new list is built so the copy does not share the source's list. Reading
            // this.Values here creates an empty list on the source if its field was still null. A
            // null entry inside the list makes info2.Clone() throw a NullReferenceException.
            List<AttributeValueInfo> list = new List<AttributeValueInfo>();
            foreach (AttributeValueInfo info2 in this.Values)
            {
                list.Add(info2.Clone());
            }
            info.Values = list;
            return info;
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

        public int Order_Index
        {
            get { return _Order_Index; }
            set { _Order_Index = value; }
        }

        public int ProductType_ID
        {
            get { return _ProductType_ID; }
            set { _ProductType_ID = value; }
        }

        public string UsageMode
        {
            get
            {
                if (_UsageMode == null)
                {
                    return string.Empty;
                }
                return _UsageMode;
            }
            set { _UsageMode = value; }
        }

        /// <summary>
        /// The getter stores the new empty list in the field, so items added to the returned list
        /// persist. Assigning null only resets it to a fresh empty list on the next read.
        /// </summary>
        public List<AttributeValueInfo> Values
        {
            get
            {
                if (_Values == null)
                {
                    _Values = new List<AttributeValueInfo>();
                }
                return _Values;
            }
            set { _Values = value; }
        }

        public string Value_Type
        {
            get
            {
                if (_Value_Type == null)
                {
                    return string.Empty;
                }
                return _Value_Type;
            }
            set { _Value_Type = value; }
        }
    }
}
