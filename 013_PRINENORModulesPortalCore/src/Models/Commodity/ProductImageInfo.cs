/*
 * Holds one image record of a product as a serializable object: RID, product id, image path, a
 * cover flag string, upload date, and the operator's code and name. String getters return an empty
 * string for null fields. Clone copies the seven properties into a new instance, so nulls become
 * empty strings in the copy.
 */
namespace PRINENOR.Modules.Portal.Core.Models.Commodity
{
    using System;

    [Serializable]
    public class ProductImageInfo
    {
        private int _RID;
        /// <summary>
        /// _Product_ID ties the image to a product by number only. Each record holds its own
        /// _Is_Cover value, so nothing here stops several images of one product from all being
        /// marked as cover.
        /// </summary>
        private int _Product_ID;
        private string _Product_Image;
        private string _Is_Cover;
        /// <summary>
        /// _Upload_Date is a DateTime value and holds DateTime.MinValue until set; no time zone
        /// conversion is applied.
        /// </summary>
        private DateTime _Upload_Date;
        private string _Operator_Code;
        private string _Operator_Name;

        public ProductImageInfo Clone()
        {
            return new ProductImageInfo
            {
                RID = RID,
                Product_ID = Product_ID,
                Product_Image = Product_Image,
                Is_Cover = Is_Cover,
                Upload_Date = Upload_Date,
                Operator_Code = Operator_Code,
                Operator_Name = Operator_Name
            };
        }

        public int RID
        {
            get { return _RID; }
            set { _RID = value; }
        }

        public int Product_ID
        {
            get { return _Product_ID; }
            set { _Product_ID = value; }
        }

        /// <summary>
        /// The image path is stored as given, with no format check, and reads as "" when unset.
        /// </summary>
        public string Product_Image
        {
            get
            {
                if (_Product_Image == null)
                {
                    return string.Empty;
                }
                return _Product_Image;
            }
            set { _Product_Image = value; }
        }

        public string Is_Cover
        {
            get
            {
                if (_Is_Cover == null)
                {
                    return string.Empty;
                }
                return _Is_Cover;
            }
            set { _Is_Cover = value; }
        }

        public DateTime Upload_Date
        {
            get { return _Upload_Date; }
            set { _Upload_Date = value; }
        }

        /// <summary>
        /// Operator_Code and Operator_Name are independent strings, so changing one leaves the
        /// other as it was.
        /// </summary>
        public string Operator_Code
        {
            get
            {
                if (_Operator_Code == null)
                {
                    return string.Empty;
                }
                return _Operator_Code;
            }
            set { _Operator_Code = value; }
        }

        public string Operator_Name
        {
            get
            {
                if (_Operator_Name == null)
                {
                    return string.Empty;
                }
                return _Operator_Name;
            }
            set { _Operator_Name = value; }
        }
    }
}
