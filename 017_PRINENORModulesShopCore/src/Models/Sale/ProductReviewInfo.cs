/*
 * Serializable record of one product review tied to an order and a product, holding member
 * details, a star score, the review text and the outcome of its check. Each property wraps a
 * private field, string getters answer null with an empty string, and Clone copies all fourteen
 * values into a new instance. Review data and check data sit side by side, so a review not yet
 * checked still carries empty checker strings and a default Check_Date.
 */
using System;
using PRINENOR.Modules.Shop.Core;

namespace PRINENOR.Modules.Shop.Core.Models.Sale
{
    [Serializable]
    public class ProductReviewInfo
    {
        #region slot

        private int _RID;
        private int _Order_ID;
        private int _Product_ID;
        private String _MemberID;
        private String _Member_Name;
        private String _Product_Image;
        private String _SKU_Content;
        private int _Product_Stars;
        private String _Reviewed_Content;
        private DateTime _Reviewed_Date;
        private String _Status;
        private String _Checker_Code;
        private String _Checker_Name;
        private DateTime _Check_Date;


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
        /// 订单ID
        /// </summary>
        public int Order_ID
        {
            get { return _Order_ID; }
            set { _Order_ID = value; }
        }

        /// <summary>
        /// 产品ID
        /// </summary>
        public int Product_ID
        {
            get { return _Product_ID; }
            set { _Product_ID = value; }
        }

        /// <summary>
        /// 会员ID
        /// </summary>
        public String MemberID
        {
            // MemberID is text while Order_ID and Product_ID are ints; an unset member reads as
            // empty, not null.
            get { if (_MemberID == null) { return string.Empty; } return _MemberID; }
            set { _MemberID = value; }
        }

        /// <summary>
        /// 会员名
        /// </summary>
        public String Member_Name
        {
            get { if (_Member_Name == null) { return string.Empty; } return _Member_Name; }
            set { _Member_Name = value; }
        }

        /// <summary>
        /// 产品主图
        /// </summary>
        public String Product_Image
        {
            // Holds the image reference as given; nothing here checks that it is a valid address.
            get { if (_Product_Image == null) { return string.Empty; } return _Product_Image; }
            set { _Product_Image = value; }
        }

        /// <summary>
        /// SKU信息
        /// </summary>
        public String SKU_Content
        {
            get { if (_SKU_Content == null) { return string.Empty; } return _SKU_Content; }
            set { _SKU_Content = value; }
        }

        /// <summary>
        /// 产品分数
        /// </summary>
        public int Product_Stars
        {
            // Stored as a plain int with no range enforced, so zero or negative scores are kept
            // exactly as set.
            get { return _Product_Stars; }
            set { _Product_Stars = value; }
        }

        /// <summary>
        /// 评论内容
        /// </summary>
        public String Reviewed_Content
        {
            get { if (_Reviewed_Content == null) { return string.Empty; } return _Reviewed_Content; }
            set { _Reviewed_Content = value; }
        }

        /// <summary>
        /// 评论时间
        /// </summary>
        public DateTime Reviewed_Date
        {
            // Like Check_Date, this defaults to DateTime.MinValue when never set.
            get { return _Reviewed_Date; }
            set { _Reviewed_Date = value; }
        }

        /// <summary>
        /// 审核状态
        /// </summary>
        public String Status
        {
            // Status is free text with no list of allowed values here; an unset status reads as an
            // empty string.
            get { if (_Status == null) { return string.Empty; } return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// 审核人ID
        /// </summary>
        public String Checker_Code
        {
            get { if (_Checker_Code == null) { return string.Empty; } return _Checker_Code; }
            set { _Checker_Code = value; }
        }

        /// <summary>
        /// 审核人姓名
        /// </summary>
        public String Checker_Name
        {
            get { if (_Checker_Name == null) { return string.Empty; } return _Checker_Name; }
            set { _Checker_Name = value; }
        }

        /// <summary>
        /// 审核时间
        /// </summary>
        public DateTime Check_Date
        {
            // Unset, this is DateTime.MinValue, so code testing whether a review was checked
            // cannot rely on a null date.
            get { return _Check_Date; }
            set { _Check_Date = value; }
        }


        #endregion

        #region clone method

        /// <summary>
        /// Copying via the getters turns null strings into empty ones in the clone; all fields are
        /// value types or immutable strings, so later changes to either object do not show in the
        /// other.
        /// </summary>
        public ProductReviewInfo Clone()
        {
            ProductReviewInfo clone = new ProductReviewInfo();
            clone.RID = this.RID;
            clone.Order_ID = this.Order_ID;
            clone.Product_ID = this.Product_ID;
            clone.MemberID = this.MemberID;
            clone.Member_Name = this.Member_Name;
            clone.Product_Image = this.Product_Image;
            clone.SKU_Content = this.SKU_Content;
            clone.Product_Stars = this.Product_Stars;
            clone.Reviewed_Content = this.Reviewed_Content;
            clone.Reviewed_Date = this.Reviewed_Date;
            clone.Status = this.Status;
            clone.Checker_Code = this.Checker_Code;
            clone.Checker_Name = this.Checker_Name;
            clone.Check_Date = this.Check_Date;
            return clone;
        }


        #endregion
    }
}
