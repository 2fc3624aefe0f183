/*
 * Base page that gives every page a shared, cached system configuration and a request helper.
 * OnInit takes the configuration from the application cache and, on a miss, loads it and caches it
 * again, so every page sees the same object. Sub-account checks return fixed answers.
 */
using System;
using PRINENOR.FX.Core.Config;
using PRINENOR.Utils;

namespace PRINENOR.FX.WebBase
{
    /// <summary>
    /// 页面基类：提供请求上下文助手及核心系统配置（缓存于“SYSTEM_BIZCONFIG”，20分钟滑动过期）
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the cached object itself, shared with other requests, not a per-request copy.
        /// </summary>
        private PRINENOR.FX.Core.Config.SystemConfig _SystemConfig;

        /// <summary>
        /// 请求上下文助手
        /// </summary>
        public PRINENOR.Utils.ContextHelper context = new ContextHelper();

        /// <summary>
        /// 核心系统配置
        /// </summary>
        public PRINENOR.FX.Core.Config.SystemConfig SystemConfig
        {
            get { return this._SystemConfig; }
        }

        protected override void OnInit(EventArgs e)
        {
            // The cache entry may have expired or been evicted, so a null here is the normal miss
            // path.
            this._SystemConfig = (PRINENOR.FX.Core.Config.SystemConfig)this.Cache["SYSTEM_BIZCONFIG"];
            if (this._SystemConfig == null)
            {
                SystemConfig.Load(ref _SystemConfig);
                // Sliding expiration means that every read within 20 minutes keeps the entry
                // alive, and it is reloaded only after 20 minutes without access.
                this.Cache.Insert("SYSTEM_BIZCONFIG", this._SystemConfig, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(20));
            }

            // The base OnInit runs after the configuration is set, so SystemConfig is ready before
            // subclasses continue their own initialization.
            base.OnInit(e);
        }

        /// <summary>
        /// 当前操作是否由子账号执行（本系统无子账号）
        /// </summary>
        public bool IsSubAction()
        {
            return false;
        }

        /// <summary>
        /// 子账号是否有权执行该操作（本系统无子账号，一律无权）
        /// </summary>
        /// <param name="actionType">操作</param>
        public bool SubUserHasActPermission(PRINENOR.BizComponents.CommonEntities.Enums.RoleActionType actionType)
        {
            return false;
        }
    }
}
