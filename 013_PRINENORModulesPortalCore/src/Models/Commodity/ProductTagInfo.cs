/*
 * Holds one product tag, an integer identifier with a name and an image reference, as a
 * serializable record; its text members read back as empty strings when unset, and Clone builds a
 * separate instance from the getter values.
 */
using System;
namespace PRINENOR.Modules.Portal.Core.Models.Commodity
{
    /// <summary>
    /// 商品标签内码配置
    /// </summary>
    [System.SerializableAttribute()]
    public class ProductTagInfo
    {
        //
        // // 属性集合
        //

        int _Tag_ID;
        /// <summary>
		/// 标签内码
		/// 数据表:tw_Product_Tag, 字段名:Tag_ID
		///</summary>
        public int Tag_ID
        {
            get
            {
                return this._Tag_ID;
            }
            set
            {
                this._Tag_ID = value;
            }
        }

        string _Tag_Name;
        /// <summary>
		/// 标签名称
		/// 数据表:tw_Product_Tag, 字段名:Tag_Name
		///</summary>
        public string Tag_Name
        {
            get
            {
                // Returns an empty string in place of a null name, leaving the backing field null.
                if (this._Tag_Name == null)
                {
                    return string.Empty;
                }
                return this._Tag_Name;
            }
            set
            {
                this._Tag_Name = value;
            }
        }

        string _Tag_Image;
        /// <summary>
		/// 标签图标
		/// 数据表:tw_Product_Tag, 字段名:Tag_Image
		///</summary>
        public string Tag_Image
        {
            get
            {
                if (this._Tag_Image == null)
                {
                    return string.Empty;
                }
                return this._Tag_Image;
            }
            set
            {
                this._Tag_Image = value;
            }
        }

        /// <summary>
        /// Copies through the getters, so a null name or image in the source arrives in the copy as
        /// an empty string; there is no list to deep-copy here.
        /// </summary>
        public ProductTagInfo Clone()
        {
            var model = new ProductTagInfo();

            model.Tag_ID = this.Tag_ID;
            model.Tag_Name = this.Tag_Name;
            model.Tag_Image = this.Tag_Image;

            return model;
        }
    }
}
