/*
 * Holds one article category as a serializable object with tree-style fields (parent ID, path,
 * level and last-node marker) plus names, order and image. String properties return "" instead of
 * null and setters accept any value, so the tree fields are not checked against one another here.
 * Clone copies all nine properties into a new instance through their getters.
 */
using System;

namespace PRINENOR.Modules.Portal.Core.Models.CM
{
    /// <summary>
    ///文章分类信息描述类
    /// </summary>
    
    [System.Serializable]
    public class ArticleCategoryInfo
    {
        #region 属性

        private int _Category_ID;
        public int Category_ID
        {
            get
            {
                return _Category_ID;
            }
            set
            {
                _Category_ID = value;
            }
        }

        /// <summary>
        /// Parent_ID defaults to 0 on a new object, and nothing here confirms that the parent
        /// exists.
        /// </summary>
        private int _Parent_ID;
        public int Parent_ID
        {
            get
            {
                return _Parent_ID;
            }
            set
            {
                _Parent_ID = value;
            }
        }

        /// <summary>
        /// Category_Path is free text; it is not rebuilt when Parent_ID or Category_Level changes.
        /// </summary>
        private string _Category_Path;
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
            set
            {
                _Category_Path = value;
            }
        }

        /// <summary>
        /// Category_Level is an int that the caller sets; it is not derived from the path.
        /// </summary>
        private int _Category_Level;
        public int Category_Level
        {
            get
            {
                return _Category_Level;
            }
            set
            {
                _Category_Level = value;
            }
        }

        /// <summary>
        /// IsLastNode is a byte, so it holds 0 to 255 and defaults to 0; this class defines no
        /// mapping from it to true or false.
        /// </summary>
        private byte _IsLastNode;
        public byte IsLastNode
        {
            get
            {
                return _IsLastNode;
            }
            set
            {
                _IsLastNode = value;
            }
        }

        private string _Category_Name;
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
            set
            {
                _Category_Name = value;
            }
        }

        private string _Category_ENName;
        /// <summary>
        /// Category_ENName returns "" when unset, like the other strings.
        /// </summary>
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
            set
            {
                _Category_ENName = value;
            }
        }

        private int _Order_Index;
        public int Order_Index
        {
            get
            {
                return _Order_Index;
            }
            set
            {
                _Order_Index = value;
            }
        }

        private string _Category_Image;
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
            set
            {
                _Category_Image = value;
            }
        }
        #endregion

        /// <summary>
        /// 克隆对象
        /// </summary>
        public ArticleCategoryInfo Clone()
        {
            // Every member is an int, byte or string, so the clone shares nothing mutable with the
            // source.
            ArticleCategoryInfo _ArticleCategoryInfo = new ArticleCategoryInfo();
            _ArticleCategoryInfo.Category_ID = Category_ID;
            _ArticleCategoryInfo.Parent_ID = Parent_ID;
            // The path is read through its getter, so a null path becomes "" in the copy.
            _ArticleCategoryInfo.Category_Path = Category_Path;
            _ArticleCategoryInfo.Category_Level = Category_Level;
            _ArticleCategoryInfo.IsLastNode = IsLastNode;
            _ArticleCategoryInfo.Category_Name = Category_Name;
            _ArticleCategoryInfo.Category_ENName = Category_ENName;
            _ArticleCategoryInfo.Order_Index = Order_Index;
            _ArticleCategoryInfo.Category_Image = Category_Image;
            return _ArticleCategoryInfo;
        }
    }
}
