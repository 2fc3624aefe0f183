/*
 * Serializable pair of IDs linking a product to an activity, with no other fields; both read 0
 * until set.
 */
using System;

namespace PRINENOR.Modules.Shop.Core.Models.Operation.Promotion
{
    /// <summary>
    /// 促销活动商品
    /// </summary>
    [Serializable]
    public class ActivityProductInfo
    {
        #region slot

        /// <summary>
        /// Kept apart from the owning ActivityInfo's ID; adding this object to Products does not
        /// set it.
        /// </summary>
        private int _Activity_ID;
        private int _Product_ID;

        #endregion

        #region property

        /// <summary>
        /// 活动ID
        /// </summary>
        public int Activity_ID
        {
            get { return _Activity_ID; }
            set { _Activity_ID = value; }
        }

        /// <summary>
        /// 商品ID
        /// </summary>
        public int Product_ID
        {
            get { return _Product_ID; }
            set { _Product_ID = value; }
        }

        #endregion
    }
}
