/*
 * Holds one node of a product category tree as a serializable record: its id, parent id, path
 * string, level, a byte IsLastNode value, names, ordering, image, product type id, SEO strings and
 * a homepage display setting. The tree fields Parent_ID, Category_Path, Category_Level and
 * IsLastNode are stored as given. No member here computes one from another or checks that they
 * agree. Clone copies all fourteen properties through the getters, so null strings become empty
 * strings in the copy.
 */
namespace PRINENOR.Modules.Portal.Core.Models.Commodity
{
    using System;

    [Serializable]
    public class ProductCategoryInfo
    {
        private int _Category_ID;
        /// <summary>
        /// _Parent_ID defaults to 0 and is an int with no link to a parent object, so walking up
        /// the tree means looking up a category by this id.
        /// </summary>
        private int _Parent_ID;
        private string _Category_Path;
        private int _Category_Level;
        /// <summary>
        /// _IsLastNode is a byte rather than a bool, so any value from 0 to 255 can be stored. The
        /// class gives no meaning to particular values.
        /// </summary>
        private byte _IsLastNode;
        private string _Category_Name;
        private string _Category_ENName;
        private int _Order_Index;
        private string _Category_Image;
        /// <summary>
        /// _ProductType_ID links the category to a product type by number. AttributeInfo also
        /// carries a ProductType_ID, so the two can be matched on that value.
        /// </summary>
        private int _ProductType_ID;
        private string _SEO_Title;
        private string _SEO_Keywords;
        private string _SEO_Description;
        /// <summary>
        /// _Is_ShowInHomepage is a string, not a bool, so any text is accepted.
        /// </summary>
        private string _Is_ShowInHomepage;

        public ProductCategoryInfo Clone()
        {
            return new ProductCategoryInfo
            {
                Category_ID = Category_ID,
                Parent_ID = Parent_ID,
                Category_Path = Category_Path,
                Category_Level = Category_Level,
                IsLastNode = IsLastNode,
                Category_Name = Category_Name,
                Category_ENName = Category_ENName,
                Order_Index = Order_Index,
                Category_Image = Category_Image,
                ProductType_ID = ProductType_ID,
                SEO_Title = SEO_Title,
                SEO_Keywords = SEO_Keywords,
                SEO_Description = SEO_Description,
                Is_ShowInHomepage = Is_ShowInHomepage
            };
        }

        public int Category_ID
        {
            get { return _Category_ID; }
            set { _Category_ID = value; }
        }

        public string Category_Image
        {
            get
            {
                if (_Category_Image == null)
                {
                    return string.Empty;
                }
                return _Category_Image;
            }
            set { _Category_Image = value; }
        }

        /// <summary>
        /// Category_Level is a plain int with no range check, and setting Parent_ID does not update
        /// it.
        /// </summary>
        public int Category_Level
        {
            get { return _Category_Level; }
            set { _Category_Level = value; }
        }

        public string Category_Name
        {
            get
            {
                if (_Category_Name == null)
                {
                    return string.Empty;
                }
                return _Category_Name;
            }
            set { _Category_Name = value; }
        }

        public string Category_ENName
        {
            get
            {
                if (_Category_ENName == null)
                {
                    return string.Empty;
                }
                return _Category_ENName;
            }
            set { _Category_ENName = value; }
        }

        /// <summary>
        /// The path string is returned as stored. No separator or format is enforced, and an unset
        /// path reads back as an empty string.
        /// </summary>
        public string Category_Path
        {
            get
            {
                if (_Category_Path == null)
                {
                    return string.Empty;
                }
                return _Category_Path;
            }
            set { _Category_Path = value; }
        }

        public int ProductType_ID
        {
            get { return _ProductType_ID; }
            set { _ProductType_ID = value; }
        }

        public int Order_Index
        {
            get { return _Order_Index; }
            set { _Order_Index = value; }
        }

        public int Parent_ID
        {
            get { return _Parent_ID; }
            set { _Parent_ID = value; }
        }

        public string SEO_Description
        {
            get
            {
                if (_SEO_Description == null)
                {
                    return string.Empty;
                }
                return _SEO_Description;
            }
            set { _SEO_Description = value; }
        }

        /// <summary>
        /// 是否在首页显示
        /// </summary>
        public string Is_ShowInHomepage
        {
            // The null-coalescing getter has the same effect as the if-checks in the other string
            // properties: a null field reads as an empty string.
            get { return _Is_ShowInHomepage ?? string.Empty; }
            set { _Is_ShowInHomepage = value; }
        }

        public string SEO_Keywords
        {
            get
            {
                if (_SEO_Keywords == null)
                {
                    return string.Empty;
                }
                return _SEO_Keywords;
            }
            set { _SEO_Keywords = value; }
        }

        public string SEO_Title
        {
            get
            {
                if (_SEO_Title == null)
                {
                    return string.Empty;
                }
                return _SEO_Title;
            }
            set { _SEO_Title = value; }
        }

        /// <summary>
        /// IsLastNode defaults to 0 when never set and is copied unchanged by Clone.
        /// </summary>
        public byte IsLastNode
        {
            get { return _IsLastNode; }
            set { _IsLastNode = value; }
        }
    }
}
