/*
 * Holds one attribute of a product type together with its list of AttributeValueInfo choices, and
 * can copy itself deeply. Every string property reads as string.Empty when its backing field is
 * null. Values creates an empty list on first read, so callers can add to it without a null check.
 * Clone copies the scalar properties through those getters, then walks Values and clones each
 * entry, so the copy and the original share no mutable object.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Shop.Core.Models.Commodity
{
    /// <summary>
    /// 属性
    /// </summary>
    [Serializable]
    public class AttributeInfo
    {
        #region GeneratedCode

        private Int32 _Attribute_ID;
        public Int32 Attribute_ID
        {
            get { return this._Attribute_ID; }
            set { this._Attribute_ID = value; }
        }

        private Int32 _ProductType_ID;
        public Int32 ProductType_ID
        {
            get { return this._ProductType_ID; }
            set { this._ProductType_ID = value; }
        }

        private String _Attribute_Name;
        public String Attribute_Name
        {
            get { return this._Attribute_Name == null ? string.Empty: this._Attribute_Name;}
            set { this._Attribute_Name = value; }
        }
        
        private Int32 _Order_Index;
        public Int32 Order_Index
        {
            get { return this._Order_Index; }
            set { this._Order_Index = value; }
        }

        private String _UsageMode;
        public String UsageMode
        {
            get { return this._UsageMode == null ? string.Empty: this._UsageMode;}
            set { this._UsageMode = value; }
        }
        
        private String _Value_Type;
        public String Value_Type
        {
            get { return this._Value_Type == null ? string.Empty: this._Value_Type;}
            set { this._Value_Type = value; }
        }
        
        /// <summary>
        /// Stays null until Values is first read or assigned. Because [Serializable] serializes
        /// fields rather than properties, a never-read list is stored as null, not as an empty
        /// list.
        /// </summary>
        private List<AttributeValueInfo> _Values;
        /// <summary>
        /// 属性值
        /// </summary>
        public List<AttributeValueInfo> Values
        {
            get
            {
                // Setting Values to null does not stick: the next read creates a fresh empty list.
                // Even a read-only access, such as Clone enumerating Values, attaches that empty
                // list to this instance.
                if (this._Values == null)
                {
                    this._Values = new List<AttributeValueInfo>();
                }
                return this._Values;
            }
            set { this._Values = value; }
        }
        #endregion
        
        #region Clone
        public AttributeInfo Clone()
        {
            AttributeInfo p = new AttributeInfo();
            p.Attribute_ID = this.Attribute_ID;
            p.ProductType_ID = this.ProductType_ID;
            p.Attribute_Name = this.Attribute_Name;
            p.Order_Index = this.Order_Index;
            p.UsageMode = this.UsageMode;
            p.Value_Type = this.Value_Type;
            // A new list filled with per-item clones, so adding, removing or editing values on the
            // copy leaves the original untouched. A null entry in Values would make var.Clone()
            // throw NullReferenceException.
            List<AttributeValueInfo> ValuesList = new List<AttributeValueInfo>();
            foreach (AttributeValueInfo var in this.Values)
            {
                ValuesList.Add(var.Clone());
            }
            p.Values = ValuesList;
            return p;
        }
        #endregion
    }
}
