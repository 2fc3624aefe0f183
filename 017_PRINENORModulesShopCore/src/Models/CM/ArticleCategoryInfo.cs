/*
 * Models one node in a tree of article categories, linked upward through Parent_ID, with a path
 * string, a level number and a byte flag for last-level nodes. String getters turn null backing
 * fields into string.Empty, and the numeric fields start at zero until set. Nothing here checks
 * that Parent_ID, Category_Path and Category_Level agree with one another, so whoever fills the
 * object must keep them consistent. Clone copies every property into a new instance.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.CM
{
    /// <summary>
    /// ArticleCategoryInfo:T_ArticleCategory
    /// </summary>
    [Serializable]
    public class ArticleCategoryInfo
    {
        #region Model
        private int _Category_ID;
        private int _Parent_ID;
        private string _Category_Path;
        private int _Category_Level;
        /// <summary>
        /// Stored as a byte, not a bool, so any value from 0 to 255 is accepted. The class attaches
        /// no meaning to particular values.
        /// </summary>
        private byte _IsLastNode;
        private string _Category_Name;
        private string _Category_ENName;
        private int _Order_Index;
        private string _Category_Image;
        /// <summary>
        /// 类别ID
        /// </summary>
        public int Category_ID
        {
            get { return _Category_ID; }
            set { _Category_ID = value; }
        }
        /// <summary>
        /// 父级ID
        /// </summary>
        public int Parent_ID
        {
            get { return _Parent_ID; }
            // Zero is both the default for a new object and an ordinary int value. An unassigned
            // Parent_ID therefore cannot be told apart from one deliberately set to 0.
            set { _Parent_ID = value; }
        }
        /// <summary>
        /// 树型结构路径
        /// </summary>
        public string Category_Path
        {
            get { return _Category_Path == null ? string.Empty : _Category_Path; }
            set { _Category_Path = value; }
        }
        /// <summary>
        /// 当前级别
        /// </summary>
        public int Category_Level
        {
            get { return _Category_Level; }
            set { _Category_Level = value; }
        }
        /// <summary>
        /// 是否为最后一级
        /// </summary>
        public byte IsLastNode
        {
            get { return _IsLastNode; }
            set { _IsLastNode = value; }
        }
        /// <summary>
        /// 类别名称
        /// </summary>
        public string Category_Name
        {
            get { return _Category_Name == null ? string.Empty : _Category_Name; }
            set { _Category_Name = value; }
        }
        /// <summary>
        /// 类别名称.英文
        /// </summary>
        public string Category_ENName
        {
            get { return _Category_ENName == null ? string.Empty : _Category_ENName; }
            set { _Category_ENName = value; }
        }
        /// <summary>
        /// 排列序号
        /// </summary>
        public int Order_Index
        {
            get { return _Order_Index; }
            set { _Order_Index = value; }
        }
        /// <summary>
        /// 类别配图
        /// </summary>
        public string Category_Image
        {
            get { return _Category_Image == null ? string.Empty : _Category_Image; }
            set { _Category_Image = value; }
        }
        #endregion Model

        /// <summary>
        /// 复制一个当前对象
        /// </summary>
        /// <returns>复制后的对象</returns>
        public ArticleCategoryInfo Clone()
        {
            // Each field is copied through its property, so the new node has the same Category_ID
            // and Parent_ID and sits at the same place in the tree. Null strings on the source
            // come out as "" on the copy.
            ArticleCategoryInfo obj = new ArticleCategoryInfo();
            obj.Category_ID = this.Category_ID;
            obj.Parent_ID = this.Parent_ID;
            obj.Category_Path = this.Category_Path;
            obj.Category_Level = this.Category_Level;
            obj.IsLastNode = this.IsLastNode;
            obj.Category_Name = this.Category_Name;
            obj.Category_ENName = this.Category_ENName;
            obj.Order_Index = this.Order_Index;
            obj.Category_Image = this.Category_Image;
            return obj;
        }
    }
}
