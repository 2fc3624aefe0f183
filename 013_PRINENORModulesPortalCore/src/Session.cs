using System.Collections.Generic;

namespace PRINENOR.Modules.Portal.Core
{
    /// <summary>
    /// 数据保存中心（Session）
    /// </summary>
    public class Session
    {
        #region SessionKey 配置
        /// <summary>
        /// SessionKey 配置
        /// </summary>
        public class SessionKey
        {
            /// <summary>
            /// 当前登录状态
            /// （Member_Login）
            /// </summary>
            public const string MEMBER_LOGININFO = "MEMBER_LOGININFO";

            /// <summary>
            /// 站点模板导入日志
            /// （SiteTemplateImportLogInfo）
            /// </summary>
            public const string PORTAL_SITETEMPLATE_IMPORTLOG = "PORTAL_SITETEMPLATE_IMPORTLOG";
            
            /// <summary>
            /// 产品导入日志
            /// （List[ProductImportLogInfo]）
            /// </summary>
            public const string PORTAL_PRODUCT_IMPORTLOG1 = "PORTAL_PRODUCT_IMPORTLOG1";

            /// <summary>
            /// 产品导入日志(导入成功的列表)
            /// （List[ProductInfo]）
            /// </summary>
            public const string PORTAL_PRODUCT_IMPORTLOG2 = "PORTAL_PRODUCT_IMPORTLOG2";
        }
        #endregion
    }

}
