/*
 * Holds two serializable record types for the ad module. The first is a zone category with its
 * display order and stored counts of ad positions and ads. The second is an ad zone with its
 * category, description, ad count, and a default ad with its link. String properties return ""
 * instead of null, numeric properties default to 0, and setters accept any value. The counts are
 * plain settable ints: they reflect whatever the loading code put there and are not recomputed
 * from any list. Each class has a Clone that copies its properties through the getters into a new
 * instance.
 */
using System;

namespace PRINENOR.Modules.Portal.Core.Models.CM
{
    /// <summary>
    ///广告栏目信息描述类
    /// </summary>
    
    [System.Serializable]
    public class AdZoneCategoryInfo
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

        /// <summary>
        /// This is a stored count only; nothing here keeps it in step with the positions in the
        /// category.
        /// </summary>
        private int _AdPositionCount;
        /// <summary>
        /// 广告位的数量。
        /// </summary>
        public int AdPositionCount
        {
            get
            {
                return _AdPositionCount;
            }
            set
            {
                _AdPositionCount = value;
            }
        }

        /// <summary>
        /// This count is also stored rather than derived, e.g. a new object reports 0 until it is
        /// set.
        /// </summary>
        private int _AdCount;
        /// <summary>
        /// 广告的数量。
        /// </summary>
        public int AdCount
        {
            get
            {
                return _AdCount;
            }
            set
            {
                _AdCount = value;
            }
        }
        #endregion

        /// <summary>
        /// 克隆对象
        /// </summary>
        public AdZoneCategoryInfo Clone()
        {
            // All five members are ints or strings, so the clone is fully independent of the
            // source.
            AdZoneCategoryInfo _AdZoneCategoryInfo = new AdZoneCategoryInfo();
            _AdZoneCategoryInfo.Category_ID = Category_ID;
            _AdZoneCategoryInfo.Category_Name = Category_Name;
            _AdZoneCategoryInfo.Order_Index = Order_Index;
            _AdZoneCategoryInfo.AdPositionCount = AdPositionCount;
            _AdZoneCategoryInfo.AdCount = AdCount;
            return _AdZoneCategoryInfo;
        }
    }

    /// <summary>
    ///广告位信息描述类
    /// </summary>
    
    [System.Serializable]
    public class AdZoneInfo
    {
        #region 属性

        /// <summary>
        /// Zone_ID defaults to 0 on a new object.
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

        /// <summary>
        /// Category_ID is a plain int; the class holds no reference to a category object.
        /// </summary>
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

        private string _Zone_Name;
        public string Zone_Name
        {
            get
            {
                if (_Zone_Name == null)
                {
                    return string.Empty;
                }
                return _Zone_Name;
            }
            set
            {
                _Zone_Name = value;
            }
        }

        private string _Zone_Desc;
        /// <summary>
        /// The description is stored as given, with no length check.
        /// </summary>
        public string Zone_Desc
        {
            get
            {
                if (_Zone_Desc == null)
                {
                    return string.Empty;
                }
                return _Zone_Desc;
            }
            set
            {
                _Zone_Desc = value;
            }
        }

        private int _Order_Index;
        /// <summary>
        /// Order_Index is not checked for uniqueness.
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

        /// <summary>
        /// Like the category's AdCount, this is a stored value and is not counted here.
        /// </summary>
        private int _AdCount;
        public int AdCount
        {
            get
            {
                return _AdCount;
            }
            set
            {
                _AdCount = value;
            }
        }

        private string _DefaultAd;
        /// <summary>
        /// DefaultAd and DefaultAdLink are independent strings; either may be set without the
        /// other, and an unset one reads as "".
        /// </summary>
        public string DefaultAd
        {
            get
            {
                if (_DefaultAd == null)
                {
                    return string.Empty;
                }
                return _DefaultAd;
            }
            set
            {
                _DefaultAd = value;
            }
        }

        private string _DefaultAdLink;
        public string DefaultAdLink
        {
            get
            {
                if (_DefaultAdLink == null)
                {
                    return string.Empty;
                }
                return _DefaultAdLink;
            }
            set
            {
                _DefaultAdLink = value;
            }
        }
        #endregion

        /// <summary>
        /// 克隆对象
        /// </summary>
        public AdZoneInfo Clone()
        {
            // Values are read through the getters, so a null DefaultAd or DefaultAdLink becomes ""
            // in the copy.
            AdZoneInfo _AdZoneInfo = new AdZoneInfo();
            _AdZoneInfo.Zone_ID = Zone_ID;
            _AdZoneInfo.Category_ID = Category_ID;
            _AdZoneInfo.Zone_Name = Zone_Name;
            _AdZoneInfo.Zone_Desc = Zone_Desc;
            _AdZoneInfo.Order_Index = Order_Index;
            _AdZoneInfo.AdCount = AdCount;
            _AdZoneInfo.DefaultAd = DefaultAd;
            _AdZoneInfo.DefaultAdLink = DefaultAdLink;
            return _AdZoneInfo;
        }

    }

}
