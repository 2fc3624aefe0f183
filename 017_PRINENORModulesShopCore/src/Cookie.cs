/*
 * Names shop cookie entries as string constants inside the nested CookieKey class; the outer class
 * holds nothing else.
 */
using System;
using System.Web;
using PRINENOR.Modules.Shop.Core;

namespace PRINENOR.Modules.Shop.Core
{
    public class Cookie
    {
        #region cookie key


        /// <summary>
        /// Constants are compiled into their callers, so changing a value requires those callers to
        /// be rebuilt.
        /// </summary>
        public class CookieKey
        {
            /// <summary>
            /// 当前配送区域（或配送方式）
            /// </summary>
            public const String CURRENT_REGION = "CURRENT_REGION";
			
			/// <summary>
			/// 用户浏览过的商品
			/// </summary>
			public const String YINGSMEMBER_SHOP_PRODUCTVIEWHISTORY = "YINGSMEMBER_SHOP_PRODUCTVIEWHISTORY";
        }


        #endregion
        
    }
}
