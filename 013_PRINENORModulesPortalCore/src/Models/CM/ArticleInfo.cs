/*
 * Holds one article as a serializable data object: ids, title and link, body and summary, image,
 * counters, flag strings, author and source, attachment, SEO text, creation details, status and
 * lock state. Every string property reads back as an empty string while its backing field is null,
 * so callers can use the value without a null check. Setters store whatever they are given, null
 * included. Clone builds a new instance by copying each property through these getters, so null
 * strings in the source become empty strings in the copy.
 */
namespace PRINENOR.Modules.Portal.Core.Models.CM
{
    using System;

    /// <summary>
    /// Marked Serializable, so runtime serializers copy the private fields directly. A string field
    /// left null stays null in the serialized form, even though its getter reports an empty string.
    /// </summary>
    [Serializable]
    public class ArticleInfo
    {
        /// <summary>
        /// Integer fields start at 0 until set, so an Article_ID of 0 looks the same as one that
        /// was never assigned.
        /// </summary>
        private int _Article_ID;
        /// <summary>
        /// _Category_ID refers to a category by number only; no object reference is kept.
        /// </summary>
        private int _Category_ID;
        private string _Title;
        /// <summary>
        /// _Title_LinkURL is a separate string from _Title and is stored without any URL check.
        /// </summary>
        private string _Title_LinkURL;
        private string _Content;
        private string _Summary;
        private string _Article_Image;
        /// <summary>
        /// Flag-like values such as this one are strings, not booleans, so the class puts no limit
        /// on which values they may hold. An unset one reads back as an empty string.
        /// </summary>
        private string _Article_Image_Is_ShowInView;
        /// <summary>
        /// _Hits and _Attachment_Download_Cnt are plain int counters with no bounds check. The
        /// class never increments them itself, so any increment must be done by the caller and
        /// written back through the setter.
        /// </summary>
        private int _Hits;
        private string _Is_Highlight;
        private string _Is_SetTop;
        private string _Is_Headline;
        private string _Article_Author;
        private string _Article_From;
        /// <summary>
        /// _Attachment is a single string. Changing it through the setter leaves
        /// _Attachment_Download_Cnt unchanged.
        /// </summary>
        private string _Attachment;
        private int _Attachment_Download_Cnt;
        private string _SEO_Title;
        private string _SEO_Keywords;
        private string _SEO_Description;
        /// <summary>
        /// DateTime is a value type, so an unset creation date holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        private DateTime _Create_Date;
        private string _Create_Operator_Code;
        private string _Create_Operator_Name;
        private string _Status;
        private string _Is_Locked;

        /// <summary>
        /// Returns a new, separate instance with all 24 properties copied. Strings are immutable
        /// and the rest are value types, so changing a property on the copy never affects the
        /// original. Because values are read through the getters, a source whose _Title is null
        /// yields a copy whose _Title is an empty string, not null.
        /// </summary>
        public ArticleInfo Clone()
        {
            return new ArticleInfo
            {
                Article_ID = Article_ID,
                Category_ID = Category_ID,
                Title = Title,
                Title_LinkURL = Title_LinkURL,
                Content = Content,
                Summary = Summary,
                Article_Image = Article_Image,
                Article_Image_Is_ShowInView = Article_Image_Is_ShowInView,
                Hits = Hits,
                Is_Highlight = Is_Highlight,
                Is_SetTop = Is_SetTop,
                Is_Headline = Is_Headline,
                Article_Author = Article_Author,
                Article_From = Article_From,
                Attachment = Attachment,
                Attachment_Download_Cnt = Attachment_Download_Cnt,
                SEO_Title = SEO_Title,
                SEO_Keywords = SEO_Keywords,
                SEO_Description = SEO_Description,
                Create_Date = Create_Date,
                Create_Operator_Code = Create_Operator_Code,
                Create_Operator_Name = Create_Operator_Name,
                Status = Status,
                Is_Locked = Is_Locked
            };
        }

        public int Article_ID
        {
            get { return _Article_ID; }
            set { _Article_ID = value; }
        }

        /// <summary>
        /// Like every string property here, the getter substitutes string.Empty for a null field,
        /// so setting null and reading back gives "", not null. The setter does no trimming or
        /// validation.
        /// </summary>
        public string Article_Author
        {
            get
            {
                if (_Article_Author == null)
                {
                    return string.Empty;
                }
                return _Article_Author;
            }
            set { _Article_Author = value; }
        }

        public string Article_From
        {
            get
            {
                if (_Article_From == null)
                {
                    return string.Empty;
                }
                return _Article_From;
            }
            set { _Article_From = value; }
        }

        public string Article_Image
        {
            get
            {
                if (_Article_Image == null)
                {
                    return string.Empty;
                }
                return _Article_Image;
            }
            set { _Article_Image = value; }
        }

        public string Article_Image_Is_ShowInView
        {
            get
            {
                if (_Article_Image_Is_ShowInView == null)
                {
                    return string.Empty;
                }
                return _Article_Image_Is_ShowInView;
            }
            set { _Article_Image_Is_ShowInView = value; }
        }

        public int Attachment_Download_Cnt
        {
            get { return _Attachment_Download_Cnt; }
            set { _Attachment_Download_Cnt = value; }
        }

        public int Category_ID
        {
            get { return _Category_ID; }
            set { _Category_ID = value; }
        }

        /// <summary>
        /// Content and Summary are stored independently. Nothing here derives the summary from the
        /// content, so keeping them consistent is up to whoever sets them.
        /// </summary>
        public string Content
        {
            get
            {
                if (_Content == null)
                {
                    return string.Empty;
                }
                return _Content;
            }
            set { _Content = value; }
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
        /// No conversion or time zone handling is applied; the stored DateTime, including its Kind,
        /// is returned exactly as set.
        /// </summary>
        public DateTime Create_Date
        {
            get { return _Create_Date; }
            set { _Create_Date = value; }
        }

        public int Hits
        {
            get { return _Hits; }
            set { _Hits = value; }
        }

        public string Is_Highlight
        {
            get
            {
                if (_Is_Highlight == null)
                {
                    return string.Empty;
                }
                return _Is_Highlight;
            }
            set { _Is_Highlight = value; }
        }

        public string Is_SetTop
        {
            get
            {
                if (_Is_SetTop == null)
                {
                    return string.Empty;
                }
                return _Is_SetTop;
            }
            set { _Is_SetTop = value; }
        }

        public string Is_Headline
        {
            get
            {
                if (_Is_Headline == null)
                {
                    return string.Empty;
                }
                return _Is_Headline;
            }
            set { _Is_Headline = value; }
        }

        public string Summary
        {
            get
            {
                if (_Summary == null)
                {
                    return string.Empty;
                }
                return _Summary;
            }
            set { _Summary = value; }
        }

        public string Title
        {
            get
            {
                if (_Title == null)
                {
                    return string.Empty;
                }
                return _Title;
            }
            set { _Title = value; }
        }

        public string Title_LinkURL
        {
            get
            {
                if (_Title_LinkURL == null)
                {
                    return string.Empty;
                }
                return _Title_LinkURL;
            }
            set { _Title_LinkURL = value; }
        }

        public string Attachment
        {
            get
            {
                if (_Attachment == null)
                {
                    return string.Empty;
                }
                return _Attachment;
            }
            set { _Attachment = value; }
        }

        /// <summary>
        /// The SEO fields are separate from Title and Summary. An unset SEO title reads as an empty
        /// string rather than falling back to Title.
        /// </summary>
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

        /// <summary>
        /// Is_Locked only stores a value. No setter in the class checks it, so every property can
        /// still be changed on an object marked as locked.
        /// </summary>
        public string Is_Locked
        {
            get
            {
                if (_Is_Locked == null)
                {
                    return string.Empty;
                }
                return _Is_Locked;
            }
            set { _Is_Locked = value; }
        }
    }
}
