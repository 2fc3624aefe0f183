/*
 * Holds one teacher's profile as a serializable record: an RID, a category id, name, sex, age,
 * photo, BeGoodAt text, an introduction, the date and operator of the addition, and a status. All
 * nine string properties return an empty string instead of null. Clone copies the twelve
 * properties through those getters into a new instance, so nulls in the source become empty
 * strings in the copy.
 */
namespace PRINENOR.Modules.Portal.Core.Models.CM
{
    using System;

    [Serializable]
    public class TeacherInfo
    {
        /// <summary>
        /// _RID and _Category_ID are independent ints that default to 0. Nothing here ties
        /// _Category_ID to a TeacherCategoryInfo, so linking the two means comparing their
        /// Category_ID values.
        /// </summary>
        private int _RID;
        private int _Category_ID;
        private string _Teacher_Name;
        private string _Teacher_Sex;
        /// <summary>
        /// _Teacher_Age is a string, not a number. It is never parsed or range-checked and can hold
        /// any text, so arithmetic on it needs a conversion by the caller.
        /// </summary>
        private string _Teacher_Age;
        private string _Teacher_Photo;
        private string _BeGoodAt;
        private string _Teacher_Intro;
        /// <summary>
        /// _Add_Date is a value type and holds DateTime.MinValue until set.
        /// </summary>
        private DateTime _Add_Date;
        private string _Add_Operator_Code;
        private string _Add_Operator_Name;
        private string _Status;

        public TeacherInfo Clone()
        {
            return new TeacherInfo
            {
                RID = RID,
                Category_ID = Category_ID,
                Teacher_Name = Teacher_Name,
                Teacher_Sex = Teacher_Sex,
                Teacher_Age = Teacher_Age,
                Teacher_Photo = Teacher_Photo,
                BeGoodAt = BeGoodAt,
                Teacher_Intro = Teacher_Intro,
                Add_Date = Add_Date,
                Add_Operator_Code = Add_Operator_Code,
                Add_Operator_Name = Add_Operator_Name,
                Status = Status
            };
        }

        public int RID
        {
            get { return _RID; }
            set { _RID = value; }
        }

        public int Category_ID
        {
            get { return _Category_ID; }
            set { _Category_ID = value; }
        }

        public string Teacher_Name
        {
            get
            {
                if (_Teacher_Name == null)
                {
                    return string.Empty;
                }
                return _Teacher_Name;
            }
            set { _Teacher_Name = value; }
        }

        public string Teacher_Sex
        {
            get
            {
                if (_Teacher_Sex == null)
                {
                    return string.Empty;
                }
                return _Teacher_Sex;
            }
            set { _Teacher_Sex = value; }
        }

        /// <summary>
        /// An unset age reads back as "", so int.Parse on the result throws a FormatException for a
        /// teacher whose age was never set.
        /// </summary>
        public string Teacher_Age
        {
            get
            {
                if (_Teacher_Age == null)
                {
                    return string.Empty;
                }
                return _Teacher_Age;
            }
            set { _Teacher_Age = value; }
        }

        public string Teacher_Photo
        {
            get
            {
                if (_Teacher_Photo == null)
                {
                    return string.Empty;
                }
                return _Teacher_Photo;
            }
            set { _Teacher_Photo = value; }
        }

        public string BeGoodAt
        {
            get
            {
                if (_BeGoodAt == null)
                {
                    return string.Empty;
                }
                return _BeGoodAt;
            }
            set { _BeGoodAt = value; }
        }

        /// <summary>
        /// The introduction is returned as stored, with no length limit or trimming; an unset one
        /// reads as "".
        /// </summary>
        public string Teacher_Intro
        {
            get
            {
                if (_Teacher_Intro == null)
                {
                    return string.Empty;
                }
                return _Teacher_Intro;
            }
            set { _Teacher_Intro = value; }
        }

        public DateTime Add_Date
        {
            get { return _Add_Date; }
            set { _Add_Date = value; }
        }

        /// <summary>
        /// Add_Operator_Code and Add_Operator_Name are set separately and nothing keeps them
        /// matching, so an update must set both.
        /// </summary>
        public string Add_Operator_Code
        {
            get
            {
                if (_Add_Operator_Code == null)
                {
                    return string.Empty;
                }
                return _Add_Operator_Code;
            }
            set { _Add_Operator_Code = value; }
        }

        public string Add_Operator_Name
        {
            get
            {
                if (_Add_Operator_Name == null)
                {
                    return string.Empty;
                }
                return _Add_Operator_Name;
            }
            set { _Add_Operator_Name = value; }
        }

        /// <summary>
        /// Status stores any string; a null value reads back as "".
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
