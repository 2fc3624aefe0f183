/*
 * Describes a product type: ID, name, input code, sort order, status and a list of brand IDs.
 * String getters return string.Empty for null, and BrandIDs is created as an empty list on first
 * read. Clone copies the scalars and builds a new list holding the same brand IDs, so the copy's
 * list can be changed without touching the original's.
 */
using System;
using System.Collections.Generic;

namespace PRINENOR.Modules.Shop.Core.Models.Commodity
{
    /// <summary>
    /// 商品类型
    /// </summary>
    [Serializable]
    public class ProductTypeInfo
    {
        #region GeneratedCode

        private Int32 _Type_ID;
        public Int32 Type_ID
        {
            get { return this._Type_ID; }
            set { this._Type_ID = value; }
        }

        private String _Type_Name;
        public String Type_Name
        {
            get { return this._Type_Name == null ? string.Empty: this._Type_Name;}
            set { this._Type_Name = value; }
        }
        
        private String _Input_Code;
        /// <summary>
        /// 助记码
        /// </summary>
        public String Input_Code
        {
            get { return this._Input_Code == null ? string.Empty: this._Input_Code;}
            set { this._Input_Code = value; }
        }
        
        private Int32 _Order_Index;
        /// <summary>
        /// 排序号
        /// </summary>
        public Int32 Order_Index
        {
            get { return this._Order_Index; }
            set { this._Order_Index = value; }
        }

        private String _Status;
        public String Status
        {
            get { return this._Status == null ? string.Empty: this._Status;}
            set { this._Status = value; }
        }
        
        /// <summary>
        /// Plain int IDs with no duplicate or order check. A null backing field, whether never set
        /// or set to null, is replaced by a new empty list on the next read.
        /// </summary>
        private List<int> _BrandIDs;
        /// <summary>
        /// 品牌集合
        /// </summary>
        public List<int> BrandIDs
        {
            get
            {
                if (this._BrandIDs == null)
                {
                    this._BrandIDs = new List<int>();
                }
                return this._BrandIDs;
            }
            set { this._BrandIDs = value; }
        }
        #endregion
        
        #region Clone
        public ProductTypeInfo Clone()
        {
            ProductTypeInfo p = new ProductTypeInfo();
            p.Type_ID = this.Type_ID;
            p.Type_Name = this.Type_Name;
            p.Input_Code = this.Input_Code;
            p.Order_Index = this.Order_Index;
            p.Status = this.Status;
            // Ints are value types, so copying each into a new list gives a complete copy. For
            // example, adding 7 to the clone's BrandIDs leaves the original's Count as it was.
            List<int> BrandIDsList = new List<int>();
            foreach (int var in this.BrandIDs)
            {
                BrandIDsList.Add(var);
            }
            p.BrandIDs = BrandIDsList;
            return p;
        }
        #endregion
    }
}
