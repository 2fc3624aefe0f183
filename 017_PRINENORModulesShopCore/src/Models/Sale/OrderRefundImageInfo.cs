/*
 * Serializable data holder for one image attached to a refund, with each property backed by a
 * private field. String getters turn a null field into an empty string, and Clone builds a new
 * instance by passing every getter value to the matching setter.
 */
using System;
using PRINENOR.Modules.Shop.Core;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    /// <summary>
    /// The attribute lets formatters such as BinaryFormatter save the private fields by name, so
    /// renaming them stops data stored earlier from loading.
    /// </summary>
    [Serializable]
    public class OrderRefundImageInfo
    {
        #region slot

        private int _RID;
        private int _Refund_ID;
        private String _Image_URL;
        private String _Is_Cover;
        private DateTime _Upload_Date;
        private String _Operator_Code;
        private String _Operator_Name;


        #endregion

        #region property

        /// <summary>
        /// 主键
        /// </summary>
        public int RID
        {
            get { return _RID; }
            set { _RID = value; }
        }

        /// <summary>
        /// 退单编号
        /// </summary>
        public int Refund_ID
        {
            get { return _Refund_ID; }
            set { _Refund_ID = value; }
        }

        /// <summary>
        /// 图片地址
        /// </summary>
        public String Image_URL
        {
            // A null field reads as empty, so callers can compare or concatenate without checking,
            // but setting null still stores null.
            get { if (_Image_URL == null) { return string.Empty; } return _Image_URL; }
            set { _Image_URL = value; }
        }

        /// <summary>
        /// 是否默认图片
        /// </summary>
        public String Is_Cover
        {
            get { if (_Is_Cover == null) { return string.Empty; } return _Is_Cover; }
            set { _Is_Cover = value; }
        }

        /// <summary>
        /// 上传时间
        /// </summary>
        public DateTime Upload_Date
        {
            // Left unset, this reads as DateTime.MinValue, the field default, not the moment of
            // upload.
            get { return _Upload_Date; }
            set { _Upload_Date = value; }
        }

        /// <summary>
        /// 操作人ID
        /// </summary>
        public String Operator_Code
        {
            get { if (_Operator_Code == null) { return string.Empty; } return _Operator_Code; }
            set { _Operator_Code = value; }
        }

        /// <summary>
        /// 操作人姓名
        /// </summary>
        public String Operator_Name
        {
            get { if (_Operator_Name == null) { return string.Empty; } return _Operator_Name; }
            set { _Operator_Name = value; }
        }


        #endregion

        #region clone method

        /// <summary>
        /// Because the copy goes through the getters, a null string here becomes empty in the
        /// clone; with only ints, a DateTime and immutable strings, the two objects share nothing
        /// mutable.
        /// </summary>
        public OrderRefundImageInfo Clone()
        {
            OrderRefundImageInfo clone = new OrderRefundImageInfo();
            clone.RID = this.RID;
            clone.Refund_ID = this.Refund_ID;
            clone.Image_URL = this.Image_URL;
            clone.Is_Cover = this.Is_Cover;
            clone.Upload_Date = this.Upload_Date;
            clone.Operator_Code = this.Operator_Code;
            clone.Operator_Name = this.Operator_Name;
            return clone;
        }


        #endregion
    }
}
