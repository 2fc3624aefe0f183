/*
 * Holds one advertisement record as a serializable object: its zone, content fields, display size,
 * time window, hit counts, state and ordering. String properties return "" in place of null and
 * store any value they are given, while int and DateTime properties fall back to their type
 * defaults. No property checks its value or relates it to another, so rules such as the begin time
 * coming before the end time rest with the code that fills the object. Clone copies all nineteen
 * properties into a new instance through their getters.
 */
using System;

namespace PRINENOR.Modules.Portal.Core.Models.CM
{
    /// <summary>
    ///广告信息描述类
    /// </summary>
    
    [System.Serializable]
    public class AdInfo
    {
        #region 属性

        private int _Ad_ID;
        public int Ad_ID
        {
            get
            {
                return _Ad_ID;
            }
            set
            {
                _Ad_ID = value;
            }
        }

        /// <summary>
        /// Zone_ID is a plain int with a default of 0; the class holds no reference to a zone
        /// object.
        /// </summary>
        private int _Zone_ID;
        public int Zone_ID
        {
            get
            {
                return _Zone_ID;
            }
            set
            {
                _Zone_ID = value;
            }
        }

        private string _Ad_Name;
        public string Ad_Name
        {
            get
            {
                if (_Ad_Name == null)
                {
                    return string.Empty;
                }
                return _Ad_Name;
            }
            set
            {
                _Ad_Name = value;
            }
        }

        private string _Ad_Link;
        /// <summary>
        /// Ad_Link is stored as given, with no URL validation.
        /// </summary>
        public string Ad_Link
        {
            get
            {
                if (_Ad_Link == null)
                {
                    return string.Empty;
                }
                return _Ad_Link;
            }
            set
            {
                _Ad_Link = value;
            }
        }

        private string _Ad_Target;
        /// <summary>
        /// Ad_Target is stored as text. The Ad.OpenType codes are strings too, but no check ties
        /// the two together.
        /// </summary>
        public string Ad_Target
        {
            get
            {
                if (_Ad_Target == null)
                {
                    return string.Empty;
                }
                return _Ad_Target;
            }
            set
            {
                _Ad_Target = value;
            }
        }

        private string _Ad_Text;
        public string Ad_Text
        {
            get
            {
                if (_Ad_Text == null)
                {
                    return string.Empty;
                }
                return _Ad_Text;
            }
            set
            {
                _Ad_Text = value;
            }
        }

        private string _Ad_FilePath;
        /// <summary>
        /// The file path and background image are free text; nothing here checks that they point at
        /// a file.
        /// </summary>
        public string Ad_FilePath
        {
            get
            {
                if (_Ad_FilePath == null)
                {
                    return string.Empty;
                }
                return _Ad_FilePath;
            }
            set
            {
                _Ad_FilePath = value;
            }
        }

        private string _Ad_BgImage;
        public string Ad_BgImage
        {
            get
            {
                if (_Ad_BgImage == null)
                {
                    return string.Empty;
                }
                return _Ad_BgImage;
            }
            set
            {
                _Ad_BgImage = value;
            }
        }

        private string _Ad_BgColor;
        public string Ad_BgColor
        {
            get
            {
                if (_Ad_BgColor == null)
                {
                    return string.Empty;
                }
                return _Ad_BgColor;
            }
            set
            {
                _Ad_BgColor = value;
            }
        }

        private string _Ad_Type;
        /// <summary>
        /// Ad_Type accepts any string. An unset value reads as "", which is not one of the
        /// Ad.AdType codes "1" to "7".
        /// </summary>
        public string Ad_Type
        {
            get
            {
                if (_Ad_Type == null)
                {
                    return string.Empty;
                }
                return _Ad_Type;
            }
            set
            {
                _Ad_Type = value;
            }
        }

        private string _Ad_Height;
        /// <summary>
        /// Height and width are kept as strings rather than numbers, so no numeric range is
        /// enforced and an unset size reads as "" rather than 0.
        /// </summary>
        public string Ad_Height
        {
            get
            {
                if (_Ad_Height == null)
                {
                    return string.Empty;
                }
                return _Ad_Height;
            }
            set
            {
                _Ad_Height = value;
            }
        }

        private string _Ad_Width;
        public string Ad_Width
        {
            get
            {
                if (_Ad_Width == null)
                {
                    return string.Empty;
                }
                return _Ad_Width;
            }
            set
            {
                _Ad_Width = value;
            }
        }

        private DateTime _Ad_BeginTime;
        /// <summary>
        /// An unset begin or end time is DateTime.MinValue.
        /// </summary>
        public DateTime Ad_BeginTime
        {
            get
            {
                return _Ad_BeginTime;
            }
            set
            {
                _Ad_BeginTime = value;
            }
        }

        private DateTime _Ad_EndTime;
        public DateTime Ad_EndTime
        {
            get
            {
                return _Ad_EndTime;
            }
            set
            {
                _Ad_EndTime = value;
            }
        }

        private int _Ad_MaxHits;
        /// <summary>
        /// Ad_MaxHits defaults to 0, and nothing here compares it with Ad_Hits.
        /// </summary>
        public int Ad_MaxHits
        {
            get
            {
                return _Ad_MaxHits;
            }
            set
            {
                _Ad_MaxHits = value;
            }
        }

        private int _Ad_Hits;
        /// <summary>
        /// Ad_Hits has a plain setter, so incrementing it means the caller reads the value and then
        /// writes it back.
        /// </summary>
        public int Ad_Hits
        {
            get
            {
                return _Ad_Hits;
            }
            set
            {
                _Ad_Hits = value;
            }
        }

        private string _Ad_State;
        /// <summary>
        /// Ad_State holds the state code as text and is empty when unset.
        /// </summary>
        public string Ad_State
        {
            get
            {
                if (_Ad_State == null)
                {
                    return string.Empty;
                }
                return _Ad_State;
            }
            set
            {
                _Ad_State = value;
            }
        }

        private DateTime _Add_Time;
        public DateTime Add_Time
        {
            get
            {
                return _Add_Time;
            }
            set
            {
                _Add_Time = value;
            }
        }

        private int _Order_Index;
        /// <summary>
        /// Order_Index defaults to 0, and ties are not resolved here.
        /// </summary>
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
        #endregion

        /// <summary>
        /// 克隆对象
        /// </summary>
        public AdInfo Clone()
        {
            // Every member is a string, int or DateTime, so the clone shares no mutable state with
            // this object.
            AdInfo _AdInfo = new AdInfo();
            _AdInfo.Ad_ID = Ad_ID;
            _AdInfo.Zone_ID = Zone_ID;
            // Strings are copied through their getters, so a null name here becomes "" in the
            // clone.
            _AdInfo.Ad_Name = Ad_Name;
            _AdInfo.Ad_Link = Ad_Link;
            _AdInfo.Ad_Target = Ad_Target;
            _AdInfo.Ad_Text = Ad_Text;
            _AdInfo.Ad_FilePath = Ad_FilePath;
            _AdInfo.Ad_BgImage = Ad_BgImage;
            _AdInfo.Ad_BgColor = Ad_BgColor;
            _AdInfo.Ad_Type = Ad_Type;
            _AdInfo.Ad_Height = Ad_Height;
            _AdInfo.Ad_Width = Ad_Width;
            // Times copy by value, e.g. a MinValue begin time stays MinValue in the copy.
            _AdInfo.Ad_BeginTime = Ad_BeginTime;
            _AdInfo.Ad_EndTime = Ad_EndTime;
            _AdInfo.Ad_MaxHits = Ad_MaxHits;
            // The hit count is a snapshot: later changes to either object do not reach the other.
            _AdInfo.Ad_Hits = Ad_Hits;
            _AdInfo.Ad_State = Ad_State;
            _AdInfo.Add_Time = Add_Time;
            _AdInfo.Order_Index = Order_Index;
            return _AdInfo;
        }

    }

}
