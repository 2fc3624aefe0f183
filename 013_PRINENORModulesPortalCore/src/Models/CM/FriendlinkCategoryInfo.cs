/*
 * Holds one friend-link category as a serializable record of an integer id, a name and a link type
 * string. Both string properties read back as an empty string when never set. Clone returns an
 * independent copy in which any null string has become empty.
 */
namespace PRINENOR.Modules.Portal.Core.Models.CM
{
    using System;

    [Serializable]
    public class FriendlinkCategoryInfo
    {
        private int _Category_ID;
        private string _Category_Name;
        private string _LinkType;

        /// <summary>
        /// Copies all three properties through their getters into a new instance, so a null
        /// _LinkType in the source is stored as "" in the copy.
        /// </summary>
        public FriendlinkCategoryInfo Clone()
        {
            return new FriendlinkCategoryInfo
            {
                Category_ID = Category_ID,
                Category_Name = Category_Name,
                LinkType = LinkType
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

        public string LinkType
        {
            get
            {
                if (_LinkType == null)
                {
                    return string.Empty;
                }
                return _LinkType;
            }
            set { _LinkType = value; }
        }
    }
}
