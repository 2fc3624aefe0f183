/*
 * Holds one specification and value pair of a SKU as a serializable record: integer spec and value
 * identifiers plus their text forms, with a text SKU_ID. Text members read as empty strings when
 * unset, and Clone returns a new instance with the same values.
 */
using System;
namespace PRINENOR.Modules.Portal.Core.Models.Commodity
{
    /// <summary>
    /// 子单品组合信息配置
    /// </summary>
    [System.SerializableAttribute()]
    public class SKUItemInfo
    {
        //
        // // 属性集合
        //

        string _SKU_ID;
        /// <summary>
		/// 子单品ID
		/// 数据表:tw_SKU_Item, 字段名:SKU_ID
		///</summary>
        public string SKU_ID
        {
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

        /// <summary>
        /// Spec_ID and Value_ID default to 0 on a new instance and are stored without checks that
        /// they exist or belong together.
        /// </summary>
        int _Spec_ID;
        /// <summary>
		/// 属性ID
		/// 数据表:tw_SKU_Item, 字段名:Spec_ID
		///</summary>
        public int Spec_ID
        {
            get
            {
                return this._Spec_ID;
            }
            set
            {
                this._Spec_ID = value;
            }
        }

        int _Value_ID;
        /// <summary>
		/// 属性值ID
		/// 数据表:tw_SKU_Item, 字段名:Value_ID
		///</summary>
        public int Value_ID
        {
            get
            {
                return this._Value_ID;
            }
            set
            {
                this._Value_ID = value;
            }
        }

        string _Spec_Name;
        /// <summary>
		/// SKUID组合
		/// 数据表:tw_SKU_Item, 字段名:Spec_Name
		///</summary>
        public string Spec_Name
        {
            get
            {
                // Returns empty text for an unset name while the backing field stays null.
                if (this._Spec_Name == null)
                {
                    return string.Empty;
                }
                return this._Spec_Name;
            }
            set
            {
                this._Spec_Name = value;
            }
        }

        string _Value_Text;
        /// <summary>
		/// 属性名称
		/// 数据表:tw_SKU_Item, 字段名:Value_Text
		///</summary>
        public string Value_Text
        {
            get
            {
                if (this._Value_Text == null)
                {
                    return string.Empty;
                }
                return this._Value_Text;
            }
            set
            {
                this._Value_Text = value;
            }
        }

        /// <summary>
        /// The class holds only strings and ints, so this member-by-member copy leaves nothing
        /// shared that could be changed through the other object; null text in the source becomes
        /// an empty string in the copy.
        /// </summary>
        public SKUItemInfo Clone()
        {
            var model = new SKUItemInfo();

            model.SKU_ID = this.SKU_ID;
            model.Spec_ID = this.Spec_ID;
            model.Value_ID = this.Value_ID;
            model.Spec_Name = this.Spec_Name;
            model.Value_Text = this.Value_Text;

            return model;
        }
    }
}
