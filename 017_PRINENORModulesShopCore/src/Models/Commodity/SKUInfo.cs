/*
 * Describes one SKU of a product and the SKUItemInfo entries beneath it. The SKU itself carries a
 * string SKU_ID, a code, content text, weight, stock, and cost and sale prices. String getters
 * return string.Empty for null, and Items starts as an empty list on first read. ProductInfo.Clone
 * calls Clone for each entry of SKUList, and Clone in turn clones every item, so the whole branch
 * is copied.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Shop.Core.Models.Commodity
{
    /// <summary>
    /// SKU信息
    /// </summary>
    [Serializable]
    public class SKUInfo
    {
        #region GeneratedCode

        /// <summary>
        /// SKU_ID is a string here, unlike the int IDs of most other models. SKUItemInfo.SKU_ID is
        /// also a string, but nothing in this class sets the items' SKU_ID to match this one.
        /// </summary>
        private String _SKU_ID;
        public String SKU_ID
        {
            get { return this._SKU_ID == null ? string.Empty: this._SKU_ID;}
            set { this._SKU_ID = value; }
        }
        
        private Int32 _Product_ID;
        public Int32 Product_ID
        {
            get { return this._Product_ID; }
            set { this._Product_ID = value; }
        }

        private String _SKU;
        public String SKU
        {
            get { return this._SKU == null ? string.Empty: this._SKU;}
            set { this._SKU = value; }
        }
        
        private String _SKU_Content;
        public String SKU_Content
        {
            get { return this._SKU_Content == null ? string.Empty: this._SKU_Content;}
            set { this._SKU_Content = value; }
        }
        
        private Int32 _Weight;
        public Int32 Weight
        {
            get { return this._Weight; }
            set { this._Weight = value; }
        }

        private Int32 _Stock;
        public Int32 Stock
        {
            get { return this._Stock; }
            set { this._Stock = value; }
        }

        /// <summary>
        /// Cost_Price and Sale_Price are independent decimals with no ordering enforced. For
        /// example, 12.50m - 10.00m gives exactly 2.50m, with no rounding drift.
        /// </summary>
        private Decimal _Cost_Price;
        public Decimal Cost_Price
        {
            get { return this._Cost_Price; }
            set { this._Cost_Price = value; }
        }

        private Decimal _Sale_Price;
        public Decimal Sale_Price
        {
            get { return this._Sale_Price; }
            set { this._Sale_Price = value; }
        }
        
        /// <summary>
        /// Items stays null until it is first read or assigned. Setting it to null makes the next
        /// read return a new empty list.
        /// </summary>
        private List<SKUItemInfo> _Items;
        /// <summary>
        /// SKU项
        /// </summary>
        public List<SKUItemInfo> Items
        {
            get
            {
                if (this._Items == null)
                {
                    this._Items = new List<SKUItemInfo>();
                }
                return this._Items;
            }
            set { this._Items = value; }
        }
        #endregion
        #region Clone
        public SKUInfo Clone()
        {
            SKUInfo p = new SKUInfo();
            p.SKU_ID = this.SKU_ID;
            p.Product_ID = this.Product_ID;
            p.SKU = this.SKU;
            p.SKU_Content = this.SKU_Content;
            p.Weight = this.Weight;
            p.Stock = this.Stock;
            p.Cost_Price = this.Cost_Price;
            p.Sale_Price = this.Sale_Price;
            // Each item is cloned into a fresh list, so the copy's Items can be edited on its own.
            // A null entry would make var.Clone() throw NullReferenceException.
            List<SKUItemInfo> ItemsList = new List<SKUItemInfo>();
            foreach (SKUItemInfo var in this.Items)
            {
                ItemsList.Add(var.Clone());
            }
            p.Items = ItemsList;
            return p;
        }
        #endregion
    }
}
