/*
 * Describes one site template record: code, name, category number, preview image, author, intro
 * text and creation date. String getters return string.Empty in place of null. RID and Category_ID
 * start at zero, and Add_Date starts at DateTime.MinValue until it is assigned. Clone reads every
 * property into a fresh instance, giving a shallow copy in which unset strings arrive as empty
 * strings.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Basic
{
    /// <summary>
    /// SiteTemplateInfo:T_SiteTemplate
    /// </summary>
    [Serializable]
    public class SiteTemplateInfo
    {
        #region Model
        private int _RID;
        private string _Template_Code;
        private string _Template_Name;
        private int _Category_ID;
        private string _Template_Image;
        private string _Template_Author;
        private string _Template_Intro;
        /// <summary>
        /// DateTime is a value type, so an Add_Date that was never assigned reads as
        /// DateTime.MinValue rather than null. Nothing in this class tells that value apart from a
        /// real date.
        /// </summary>
        private System.DateTime _Add_Date;
        /// <summary>
        /// int_PK
        /// </summary>
        public int RID
        {
            get { return _RID; }
            set { _RID = value; }
        }
        /// <summary>
        /// 模版编码（文件名）
        /// </summary>
        public string Template_Code
        {
            // Example: after new SiteTemplateInfo() with no assignment, Template_Code returns ""
            // while _Template_Code is still null. A test such as Template_Code == null is
            // therefore never true.
            get { return _Template_Code == null ? string.Empty : _Template_Code; }
            set { _Template_Code = value; }
        }
        /// <summary>
        /// 模版名称
        /// </summary>
        public string Template_Name
        {
            get { return _Template_Name == null ? string.Empty : _Template_Name; }
            set { _Template_Name = value; }
        }
        /// <summary>
        /// 主题类别ID
        /// </summary>
        public int Category_ID
        {
            get { return _Category_ID; }
            set { _Category_ID = value; }
        }
        /// <summary>
        /// 预览图
        /// </summary>
        public string Template_Image
        {
            get { return _Template_Image == null ? string.Empty : _Template_Image; }
            set { _Template_Image = value; }
        }
        /// <summary>
        /// 模版作者
        /// </summary>
        public string Template_Author
        {
            get { return _Template_Author == null ? string.Empty : _Template_Author; }
            set { _Template_Author = value; }
        }
        /// <summary>
        /// 模版说明
        /// </summary>
        public string Template_Intro
        {
            get { return _Template_Intro == null ? string.Empty : _Template_Intro; }
            set { _Template_Intro = value; }
        }
        /// <summary>
        /// 创建日期
        /// </summary>
        public System.DateTime Add_Date
        {
            get { return _Add_Date; }
            set { _Add_Date = value; }
        }
        #endregion Model

        /// <summary>
        /// 复制一个当前对象
        /// </summary>
        /// <returns>复制后的对象</returns>
        public SiteTemplateInfo Clone()
        {
            // Each property is copied by value. Add_Date is a struct and strings are immutable, so
            // a later change to a property on obj does not affect this instance.
            SiteTemplateInfo obj = new SiteTemplateInfo();
            obj.RID = this.RID;
            obj.Template_Code = this.Template_Code;
            obj.Template_Name = this.Template_Name;
            obj.Category_ID = this.Category_ID;
            obj.Template_Image = this.Template_Image;
            obj.Template_Author = this.Template_Author;
            obj.Template_Intro = this.Template_Intro;
            obj.Add_Date = this.Add_Date;
            return obj;
        }
    }
}
