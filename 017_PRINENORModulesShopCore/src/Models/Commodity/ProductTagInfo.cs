/*
 * A tag with an int ID, a name and an image reference. The string getters return string.Empty for
 * null, and Clone returns a separate instance with the same three values.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Commodity
{
    /// <summary>
    /// 商品标签
    /// </summary>
    [Serializable]
    public class ProductTagInfo
    {
        #region GeneratedCode
        private int _Tag_ID;
        public int Tag_ID
        {
            get { return this._Tag_ID; }
            set { this._Tag_ID = value; }
        }

        private string _Tag_Name;
        public string Tag_Name
        {
            get { return this._Tag_Name == null ? string.Empty : this._Tag_Name; }
            set { this._Tag_Name = value; }
        }

        private string _Tag_Image;
        public string Tag_Image
        {
            get { return this._Tag_Image == null ? string.Empty : this._Tag_Image; }
            set { this._Tag_Image = value; }
        }
        #endregion
        #region Clone
        /// <summary>
        /// Because Clone reads through the getters, a tag whose name or image was never set clones
        /// with string.Empty in place of null.
        /// </summary>
        public ProductTagInfo Clone()
        {
            ProductTagInfo p = new ProductTagInfo();
            p.Tag_ID = this.Tag_ID;
            p.Tag_Name = this.Tag_Name;
            p.Tag_Image = this.Tag_Image;
            return p;
        }
        #endregion
    }
}
