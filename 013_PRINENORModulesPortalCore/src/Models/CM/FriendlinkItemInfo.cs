/*
 * Holds one friend link entry as a serializable record: its own id, the id of its category, name,
 * URL, image, an ordering index, creation details and status. String getters turn a null field
 * into an empty string. Clone copies each of the ten properties through those getters into a new
 * instance, so the copy carries empty strings where the source held nulls.
 */
namespace PRINENOR.Modules.Portal.Core.Models.CM
{
    using System;

    [Serializable]
    public class FriendlinkItemInfo
    {
        private int _LinkItem_ID;
        /// <summary>
        /// _Category_ID is a plain integer with no reference to a category object. Matching an item
        /// to its FriendlinkCategoryInfo means comparing this value with that class's Category_ID.
        /// </summary>
        private int _Category_ID;
        private string _LinkItem_Name;
        private string _LinkItem_Url;
        private string _LinkItem_Image;
        /// <summary>
        /// _Order_Index is an ordinary int with no range check. Negative values and duplicates
        /// between items are both accepted, and this class does no sorting itself.
        /// </summary>
        private int _Order_Index;
        /// <summary>
        /// When unset, the creation date stays DateTime.MinValue because DateTime is a value type.
        /// </summary>
        private DateTime _Create_Date;
        private string _Create_Operator_Code;
        private string _Create_Operator_Name;
        private string _Status;

        public FriendlinkItemInfo Clone()
        {
            return new FriendlinkItemInfo
            {
                LinkItem_ID = LinkItem_ID,
                Category_ID = Category_ID,
                LinkItem_Name = LinkItem_Name,
                LinkItem_Url = LinkItem_Url,
                LinkItem_Image = LinkItem_Image,
                Order_Index = Order_Index,
                Create_Date = Create_Date,
                Create_Operator_Code = Create_Operator_Code,
                Create_Operator_Name = Create_Operator_Name,
                Status = Status
            };
        }

        public int LinkItem_ID
        {
            get { return _LinkItem_ID; }
            set { _LinkItem_ID = value; }
        }

        public int Category_ID
        {
            get { return _Category_ID; }
            set { _Category_ID = value; }
        }

        public string LinkItem_Name
        {
            get
            {
                if (_LinkItem_Name == null)
                {
                    return string.Empty;
                }
                return _LinkItem_Name;
            }
            set { _LinkItem_Name = value; }
        }

        /// <summary>
        /// The URL is stored as given, without format checks or encoding. An unset URL reads back
        /// as an empty string.
        /// </summary>
        public string LinkItem_Url
        {
            get
            {
                if (_LinkItem_Url == null)
                {
                    return string.Empty;
                }
                return _LinkItem_Url;
            }
            set { _LinkItem_Url = value; }
        }

        public string LinkItem_Image
        {
            get
            {
                if (_LinkItem_Image == null)
                {
                    return string.Empty;
                }
                return _LinkItem_Image;
            }
            set { _LinkItem_Image = value; }
        }

        public int Order_Index
        {
            get { return _Order_Index; }
            set { _Order_Index = value; }
        }

        public DateTime Create_Date
        {
            get { return _Create_Date; }
            set { _Create_Date = value; }
        }

        public string Create_Operator_Code
        {
            get
            {
                if (_Create_Operator_Code == null)
                {
                    return string.Empty;
                }
                return _Create_Operator_Code;
            }
            set { _Create_Operator_Code = value; }
        }

        public string Create_Operator_Name
        {
            get
            {
                if (_Create_Operator_Name == null)
                {
                    return string.Empty;
                }
                return _Create_Operator_Name;
            }
            set { _Create_Operator_Name = value; }
        }

        /// <summary>
        /// Status accepts any string. An unset status reads as "", which is also what Clone writes
        /// into the copy.
        /// </summary>
        public string Status
        {
            get
            {
                if (_Status == null)
                {
                    return string.Empty;
                }
                return _Status;
            }
            set { _Status = value; }
        }
    }
}
