/*
 * Holds one SKU record as a serializable object: a text identifier, the owning product's integer
 * identifier, stock, weight, cost and sale prices, and a list of SKUItemInfo entries. Text members
 * read back as empty strings when unset, and the item list is created on first read. Clone copies
 * each value into a new instance and clones each item into a fresh list, so the copy shares no
 * list or item with its source.
 */
using System;
using System.Collections.Generic;
namespace PRINENOR.Modules.Portal.Core.Models.Commodity
{
    /// <summary>
    /// 商品子单品信息配置
    /// </summary>
    [System.SerializableAttribute()]
    public class SKUInfo
    {
        //
        // // 属性集合
        //

        string _SKU_ID;
        /// <summary>
		/// 子订单ID
		/// 数据表:tw_SKU, 字段名:SKU_ID
		///</summary>
        public string SKU_ID
        {
            // Unlike Product_ID, this identifier is text, so an unset SKU_ID reads as an empty
            // string rather than 0.
            get
            {
                if (this._SKU_ID == null)
                {
                    return string.Empty;
                }
                return this._SKU_ID;
            }
            set
            {
                this._SKU_ID = value;
            }
        }

        int _Product_ID;
        /// <summary>
		/// 商品ID
		/// 数据表:tw_SKU, 字段名:Product_ID
		///</summary>
        public int Product_ID
        {
            get
            {
                return this._Product_ID;
            }
            set
            {
                this._Product_ID = value;
            }
        }

        string _SKU;
        /// <summary>
		/// 单品编码
		/// 数据表:tw_SKU, 字段名:SKU
		///</summary>
        public string SKU
        {
            get
            {
                if (this._SKU == null)
                {
                    return string.Empty;
                }
                return this._SKU;
            }
            set
            {
                this._SKU = value;
            }
        }

        string _SKU_Content;
        /// <summary>
		/// 单品内容
		/// 数据表:tw_SKU, 字段名:SKU_Content
		///</summary>
        public string SKU_Content
        {
            get
            {
                if (this._SKU_Content == null)
                {
                    return string.Empty;
                }
                return this._SKU_Content;
            }
            set
            {
                this._SKU_Content = value;
            }
        }

        int _Weight;
        /// <summary>
		/// 重量
		/// 数据表:tw_SKU, 字段名:Weight
		///</summary>
        public int Weight
        {
            get
            {
                return this._Weight;
            }
            set
            {
                this._Weight = value;
            }
        }

        /// <summary>
        /// Stock is a plain int with no lower bound here; a negative value is stored as given.
        /// </summary>
        int _Stock;
        /// <summary>
		/// 库存
		/// 数据表:tw_SKU, 字段名:Stock
		///</summary>
        public int Stock
        {
            get
            {
                return this._Stock;
            }
            set
            {
                this._Stock = value;
            }
        }

        decimal _Cost_Price;
        /// <summary>
		/// 成本价
		/// 数据表:tw_SKU, 字段名:Cost_Price
		///</summary>
        public decimal Cost_Price
        {
            get
            {
                return this._Cost_Price;
            }
            set
            {
                this._Cost_Price = value;
            }
        }

        /// <summary>
        /// Cost and sale price are independent decimals; nothing here checks that the sale price
        /// exceeds the cost.
        /// </summary>
        decimal _Sale_Price;
        /// <summary>
		/// 售价
		/// 数据表:tw_SKU, 字段名:Sale_Price
		///</summary>
        public decimal Sale_Price
        {
            get
            {
                return this._Sale_Price;
            }
            set
            {
                this._Sale_Price = value;
            }
        }

        List<SKUItemInfo> _Items;
        public List<SKUItemInfo> Items
        {
            get
            {
                // The getter stores a new empty list on first read, so Items never returns null
                // and items added through it stay on this instance.
                if (this._Items == null)
                {
                    _Items = new List<SKUItemInfo>();
                }
                return this._Items;
            }
            set
            {
                this._Items = value;
            }
        }


        public SKUInfo Clone()
        {
            var model = new SKUInfo();

            // SKU_ID, SKU and SKU_Content go through their getters, so null text becomes empty
            // text in the copy.
            model.SKU_ID = this.SKU_ID;
            model.Product_ID = this.Product_ID;
            model.SKU = this.SKU;
            model.SKU_Content = this.SKU_Content;
            model.Weight = this.Weight;
            model.Stock = this.Stock;
            model.Cost_Price = this.Cost_Price;
            model.Sale_Price = this.Sale_Price;

            // Building a new list and cloning each SKUItemInfo keeps the copy's items separate;
            // reading this.Items on a source with a null list first gives it an empty list, and
            // the loop then does nothing.
            var items = new List<SKUItemInfo>();
            foreach (var entity in this.Items)
            {
                items.Add(entity.Clone());
            }
            model.Items = items;

            return model;
        }
    }
}
