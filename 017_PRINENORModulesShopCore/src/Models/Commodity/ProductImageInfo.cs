/*
 * Describes one image attached to a product: the image reference in Product_Image, a string cover
 * flag, the upload time and the operator code and name. String getters return string.Empty in
 * place of null, so display code can use them without a null check. ProductInfo.Clone calls Clone
 * on each item of ImageList to build the copy's own image list.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Commodity
{
    /// <summary>
    /// 商品图片
    /// </summary>
    [Serializable]
    public class ProductImageInfo
    {
        #region GeneratedCode

        private Int32 _RID;
        public Int32 RID
        {
            get { return this._RID; }
            set { this._RID = value; }
        }

        private Int32 _Product_ID;
        public Int32 Product_ID
        {
            get { return this._Product_ID; }
            set { this._Product_ID = value; }
        }

        private String _Product_Image;
        public String Product_Image
        {
            get { return this._Product_Image == null ? string.Empty: this._Product_Image;}
            set { this._Product_Image = value; }
        }
        
        /// <summary>
        /// Is_Cover is a string, not a bool. This class places no limit on its contents, and an
        /// unset flag reads as string.Empty. Nothing here stops more than one image of a product
        /// from carrying the same flag value.
        /// </summary>
        private String _Is_Cover;
        public String Is_Cover
        {
            get { return this._Is_Cover == null ? string.Empty: this._Is_Cover;}
            set { this._Is_Cover = value; }
        }
        
        /// <summary>
        /// The field is never initialised here, so an image whose date was not set reports
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _Upload_Date;
        public DateTime Upload_Date
        {
            get { return this._Upload_Date; }
            set { this._Upload_Date = value; }
        }

        private String _Operator_Code;
        public String Operator_Code
        {
            get { return this._Operator_Code == null ? string.Empty: this._Operator_Code;}
            set { this._Operator_Code = value; }
        }
        
        private String _Operator_Name;
        public String Operator_Name
        {
            get { return this._Operator_Name == null ? string.Empty: this._Operator_Name;}
            set { this._Operator_Name = value; }
        }
        #endregion
        #region Clone
        /// <summary>
        /// Copies all seven properties. DateTime is a value type and strings are immutable, so the
        /// result shares nothing mutable with this instance. Null strings on the source arrive as
        /// string.Empty on the copy.
        /// </summary>
        public ProductImageInfo Clone()
        {
            ProductImageInfo p = new ProductImageInfo();
            p.RID = this.RID;
            p.Product_ID = this.Product_ID;
            p.Product_Image = this.Product_Image;
            p.Is_Cover = this.Is_Cover;
            p.Upload_Date = this.Upload_Date;
            p.Operator_Code = this.Operator_Code;
            p.Operator_Name = this.Operator_Name;
            return p;
        }
        #endregion
    }
}
