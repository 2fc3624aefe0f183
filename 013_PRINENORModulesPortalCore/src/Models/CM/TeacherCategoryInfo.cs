/*
 * Holds one teacher category as a serializable record of id, name, ordering index and image path.
 * Name and image read back as empty strings when unset, and Clone copies all four properties into
 * a new instance.
 */
namespace PRINENOR.Modules.Portal.Core.Models.CM
{
    using System;

    [Serializable]
    public class TeacherCategoryInfo
    {
        private int _Category_ID;
        private string _Category_Name;
        /// <summary>
        /// _Order_Index defaults to 0 and has no range check, so several categories can share the
        /// same index.
        /// </summary>
        private int _Order_Index;
        private string _Category_Image;

        /// <summary>
        /// Because values go through the getters, a null name or image in the source becomes an
        /// empty string in the copy.
        /// </summary>
        public TeacherCategoryInfo Clone()
        {
            return new TeacherCategoryInfo
            {
                Category_ID = Category_ID,
                Category_Name = Category_Name,
                Order_Index = Order_Index,
                Category_Image = Category_Image
            };
        }

        public int Category_ID
        {
            get { return _Category_ID; }
            set { _Category_ID = value; }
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

        public int Order_Index
        {
            get { return _Order_Index; }
            set { _Order_Index = value; }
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
    }
}
