/*
 * Names the shop's per-user stored values, such as member login data, prepayment data and import
 * logs, as string constants in the nested SessionKey class.
 */
using System;
using System.Web;
using PRINENOR.Modules.Shop.Core;

namespace PRINENOR.Modules.Shop.Core
{
    public class Session
    {
        #region session key


        /// <summary>
        /// Every value here is distinct; two features reusing one key would read and overwrite each
        /// other's stored object.
        /// </summary>
        public class SessionKey
        {
            /// <summary>
            /// 当前会员登录信息
            /// </summary>
            public const String MEMBER_LOGININFO = "MEMBER_LOGININFO";

            /// <summary>
            /// 当前会员预支付Session信息
            /// </summary>
            public const String SHOPPING_ORDER_PREPAYINFO = "SHOPPING_ORDER_PREPAYINFO";

            /// <summary>
            /// 站点模板导入列的缓存key
            /// </summary>
            public const String SHOP_SITETEMPLATE_IMPORTLOG = "SHOP_SITETEMPLATE_IMPORTLOG";

            /// <summary>
            /// 主产品导入列的缓存key
            /// </summary>
            public const String SHOP_PRODUCT_IMPORTLOG1 = "SHOP_PRODUCT_IMPORTLOG1";

            /// <summary>
            /// 扩展产品导入列的缓存key
            /// </summary>
            public const String SHOP_PRODUCT_IMPORTLOG2 = "SHOP_PRODUCT_IMPORTLOG2";
        }


        #endregion
    }
}
