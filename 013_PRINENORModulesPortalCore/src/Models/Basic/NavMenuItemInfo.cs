/*
 * Holds one navigation menu item as a serializable set of properties over private fields. Every
 * string getter turns an unset (null) field into an empty string, while setters store whatever
 * they are given, null included. Clone builds a new object by copying each property through its
 * getter, so a null string in the source becomes an empty string in the copy. The type codes are
 * plain strings here and are not checked against the NavMenuItem enum constants.
 */
using System;

namespace PRINENOR.Modules.Portal.Core.Models.Basic
{
    /// <summary>
    ///导航菜单项信息描述类
    /// </summary>
    
    [System.Serializable]
    public class NavMenuItemInfo
    {
        #region 属性

        private int _RID;
        /// <summary>
        /// RID is an int, so an item whose RID was never set reads as 0.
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

        private string _Site_Type;
        public string Site_Type
        {
            get
            {
                // Callers never see null here: an unset site type reads as "", which is not one of
                // the NavMenuItem.SiteType codes.
                if (_Site_Type == null)
                {
                    return string.Empty;
                }
                return _Site_Type;
            }
            set
            {
                _Site_Type = value;
            }
        }

        private string _Item_Name;
        public string Item_Name
        {
            get
            {
                if (_Item_Name == null)
                {
                    return string.Empty;
                }
                return _Item_Name;
            }
            set
            {
                _Item_Name = value;
            }
        }

        private string _Item_Link;
        /// <summary>
        /// The link is stored as given; no URL check is made.
        /// </summary>
        public string Item_Link
        {
            get
            {
                if (_Item_Link == null)
                {
                    return string.Empty;
                }
                return _Item_Link;
            }
            set
            {
                _Item_Link = value;
            }
        }

        private string _Item_Icon;
        public string Item_Icon
        {
            get
            {
                if (_Item_Icon == null)
                {
                    return string.Empty;
                }
                return _Item_Icon;
            }
            set
            {
                _Item_Icon = value;
            }
        }

        private int _Order_Index;
        /// <summary>
        /// Order_Index defaults to 0, and nothing here keeps the values unique or sorted.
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

        private string _Item_Type;
        /// <summary>
        /// The item type code is held as text, and any string is accepted.
        /// </summary>
        public string Item_Type
        {
            get
            {
                if (_Item_Type == null)
                {
                    return string.Empty;
                }
                return _Item_Type;
            }
            set
            {
                _Item_Type = value;
            }
        }

        private string _Open_Type;
        public string Open_Type
        {
            get
            {
                if (_Open_Type == null)
                {
                    return string.Empty;
                }
                return _Open_Type;
            }
            set
            {
                _Open_Type = value;
            }
        }

        private string _Status;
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
            set
            {
                _Status = value;
            }
        }

        #endregion

        /// <summary>
        /// 克隆对象
        /// </summary>
        public NavMenuItemInfo Clone()
        {
            // Strings are immutable and the other members are ints, so the copy shares nothing
            // that can be changed through the original.
            NavMenuItemInfo _NavMenuItemInfo = new NavMenuItemInfo();
            _NavMenuItemInfo.RID = RID;
            _NavMenuItemInfo.Site_Type = Site_Type;
            _NavMenuItemInfo.Item_Name = Item_Name;
            _NavMenuItemInfo.Item_Link = Item_Link;
            _NavMenuItemInfo.Item_Icon = Item_Icon;
            _NavMenuItemInfo.Order_Index = Order_Index;
            _NavMenuItemInfo.Item_Type = Item_Type;
            _NavMenuItemInfo.Open_Type = Open_Type;
            // Status is copied via the getter, so a null status becomes "" in the clone.
            _NavMenuItemInfo.Status = Status;
            return _NavMenuItemInfo;
        }

    }

}
