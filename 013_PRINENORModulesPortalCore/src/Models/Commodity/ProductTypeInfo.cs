/*
 * Holds one product type as a serializable record together with a list of brand identifiers. Text
 * members read back as empty strings when unset, and the brand list is created on first read, so
 * none of these getters returns null. Clone copies each property into a new instance and builds a
 * new brand list, so the copy can be changed without touching the source.
 */
using System;
using System.Collections.Generic;
namespace PRINENOR.Modules.Portal.Core.Models.Commodity
{
    /// <summary>
    /// 商品类型
    /// </summary>
    [System.SerializableAttribute()]
    public class ProductTypeInfo
    {
        //
        // // 属性集合
        //

        int _Type_ID;
        /// <summary>
		/// 商品类型
		/// 数据表:tw_Product_Type, 字段名:Type_ID
		///</summary>
        public int Type_ID
        {
            get
            {
                return this._Type_ID;
            }
            set
            {
                this._Type_ID = value;
            }
        }

        string _Type_Name;
        /// <summary>
		/// 类型名称
		/// 数据表:tw_Product_Type, 字段名:Type_Name
		///</summary>
        public string Type_Name
        {
            get
            {
                if (this._Type_Name == null)
                {
                    return string.Empty;
                }
                return this._Type_Name;
            }
            set
            {
                this._Type_Name = value;
            }
        }

        string _Input_Code;
        /// <summary>
		/// 输入码
		/// 数据表:tw_Product_Type, 字段名:Input_Code
		///</summary>
        public string Input_Code
        {
            get
            {
                if (this._Input_Code == null)
                {
                    return string.Empty;
                }
                return this._Input_Code;
            }
            set
            {
                this._Input_Code = value;
            }
        }

        int _Order_Index;
        /// <summary>
		/// 排序值
		/// 数据表:tw_Product_Type, 字段名:Order_Index
		///</summary>
        public int Order_Index
        {
            get
            {
                return this._Order_Index;
            }
            set
            {
                this._Order_Index = value;
            }
        }

        string _Status;
        /// <summary>
		/// 状态
		/// 数据表:tw_Product_Type, 字段名:Status
		///</summary>
        public string Status
        {
            get
            {
                if (this._Status == null)
                {
                    return string.Empty;
                }
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }

        /// <summary>
        /// The list keeps identifiers in insertion order and accepts duplicates, so adding brand 5
        /// twice leaves two entries; nothing here checks that the brands exist.
        /// </summary>
        List<int> _BrandIDs;
        public List<int> BrandIDs
        {
            get
            {
                // The null test stores a new empty list on first read, so BrandIDs.Add on a fresh
                // instance works and the added IDs are kept.
                if (this._BrandIDs == null)
                {
                    this._BrandIDs = new List<int>();
                }
                return this._BrandIDs;
            }
            set
            {
                this._BrandIDs = value;
            }
        }


        public ProductTypeInfo Clone()
        {
            var model = new ProductTypeInfo();

            model.Type_ID = this.Type_ID;
            model.Type_Name = this.Type_Name;
            model.Input_Code = this.Input_Code;
            model.Order_Index = this.Order_Index;
            model.Status = this.Status;

            // A new list is filled instead of reusing this.BrandIDs, so adding or removing IDs on
            // the copy leaves the source list unchanged; int entries are values, so copying them
            // one by one is a full copy.
            var brandIDs = new List<int>();
            foreach (var brandID in this.BrandIDs)
            {
                brandIDs.Add(brandID);
            }
            model.BrandIDs = brandIDs;

            return model;
        }
    }
}
