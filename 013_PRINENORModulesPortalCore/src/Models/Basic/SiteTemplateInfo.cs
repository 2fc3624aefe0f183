/*
 * Holds one site template record as a serializable object. String properties return "" in place of
 * null and store any value they are given, while int and DateTime properties keep their type
 * defaults until set. Clone copies every property through its getter into a new object, so the
 * copy never has null strings.
 */
using System;

namespace PRINENOR.Modules.Portal.Core.Models.Basic
{
    /// <summary>
    ///站点模板信息描述类
    /// </summary>
    
    [System.Serializable]
    public class SiteTemplateInfo
    {
        #region 属性

        private int _RID;
        /// <summary>
        /// RID defaults to 0 until it is set.
        /// </summary>
        public int RID
        {
            get
            {
                return _RID;
            }
            set
            {
                _RID = value;
            }
        }

        private string _Template_Code;
        public string Template_Code
        {
            get
            {
                // Null is replaced by "" on read, so callers can compare or concatenate the value
                // without a null check.
                if (_Template_Code == null)
                {
                    return string.Empty;
                }
                return _Template_Code;
            }
            set
            {
                _Template_Code = value;
            }
        }

        private string _Template_Name;
        public string Template_Name
        {
            get
            {
                if (_Template_Name == null)
                {
                    return string.Empty;
                }
                return _Template_Name;
            }
            set
            {
                _Template_Name = value;
            }
        }

        private int _Category_ID;
        /// <summary>
        /// Category_ID is a plain int; the class holds no link to a category object.
        /// </summary>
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

        private string _Template_Image;
        /// <summary>
        /// The image value is held as text and is not checked.
        /// </summary>
        public string Template_Image
        {
            get
            {
                if (_Template_Image == null)
                {
                    return string.Empty;
                }
                return _Template_Image;
            }
            set
            {
                _Template_Image = value;
            }
        }

        private string _Template_Author;
        public string Template_Author
        {
            get
            {
                if (_Template_Author == null)
                {
                    return string.Empty;
                }
                return _Template_Author;
            }
            set
            {
                _Template_Author = value;
            }
        }

        private string _Template_Intro;
        /// <summary>
        /// No length limit is applied to the intro text here.
        /// </summary>
        public string Template_Intro
        {
            get
            {
                if (_Template_Intro == null)
                {
                    return string.Empty;
                }
                return _Template_Intro;
            }
            set
            {
                _Template_Intro = value;
            }
        }

        private DateTime _Add_Date;
        /// <summary>
        /// An unset Add_Date is DateTime.MinValue, the default for the struct.
        /// </summary>
        public DateTime Add_Date
        {
            get
            {
                return _Add_Date;
            }
            set
            {
                _Add_Date = value;
            }
        }
        #endregion

        /// <summary>
        /// 克隆对象
        /// </summary>
        public SiteTemplateInfo Clone()
        {
            // All members are strings, ints or DateTime, so assigning them gives a copy that is
            // independent of the source.
            SiteTemplateInfo _SiteTemplateInfo = new SiteTemplateInfo();
            _SiteTemplateInfo.RID = RID;
            // The code is read through its getter, so a null code in the source becomes "" in the
            // clone.
            _SiteTemplateInfo.Template_Code = Template_Code;
            _SiteTemplateInfo.Template_Name = Template_Name;
            _SiteTemplateInfo.Category_ID = Category_ID;
            _SiteTemplateInfo.Template_Image = Template_Image;
            _SiteTemplateInfo.Template_Author = Template_Author;
            _SiteTemplateInfo.Template_Intro = Template_Intro;
            _SiteTemplateInfo.Add_Date = Add_Date;
            return _SiteTemplateInfo;
        }

    }

}
