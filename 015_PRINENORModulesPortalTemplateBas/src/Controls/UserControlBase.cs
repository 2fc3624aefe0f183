/*
 * Base class for the library controls. In OnInit it fills the application paths and the portal
 * SystemConfig, before any derived Page_Load reads PortalConfig, PortalRoot_Mobile or context. The
 * config is shared across requests through the ASP.NET cache under "PORTAL_BIZCONFIG". It is
 * reloaded only when that entry is missing or has expired.
 */
using System;
using System.Web.Caching;
using PRINENOR.FX.Core;
using PRINENOR.Utils;
using PRINENOR.Modules.Portal.Core.Config;

namespace PRINENOR.Modules.Portal.TemplateBase.Controls
{
	public class UserControlBase : System.Web.UI.UserControl
	{
		#region 成员变量
		public string ApplicationPath;
		public string PhysicalApplicationPath;
		/// <summary>
		/// Null until OnInit has run, so PortalConfig must not be read before that point.
		/// </summary>
		private SystemConfig _PortalConfig;
		#endregion

		#region 属性
		protected SystemConfig PortalConfig
		{
			get { return _PortalConfig; }
		}
		
		protected string PortalRoot
		{
			get
			{
				return "/portal";
			}
		}
		
		public string PortalRoot_Mobile
		{
			get
			{
				return "/portal/mobile";
			}
		}
		#endregion

		#region 重载方法
		protected override void OnInit(EventArgs e)
		{
			// The base Init runs first, before these fields are filled.
			base.OnInit(e);
			ApplicationPath = context.GetAppPath();
			PhysicalApplicationPath = context.GetAppPhyPath();

            // On a cache hit the shared cached instance is used. On a miss SystemConfig.Load fills
            // the field and the result is stored in the cache.
            _PortalConfig = (SystemConfig)Cache["PORTAL_BIZCONFIG"];
            if (_PortalConfig == null)
            {
                SystemConfig.Load(out _PortalConfig);
                // With NoAbsoluteExpiration and a 20-minute sliding window, the entry stays cached
                // as long as it is read at least once every 20 minutes.
                Cache.Insert("PORTAL_BIZCONFIG", _PortalConfig, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(20));
            }

		}
        #endregion

        #region 公共成员
        /// <summary>
        /// As a field initializer it is created when the control is constructed, so it already
        /// exists when OnInit and the derived Page_Load methods use it.
        /// </summary>
        public ContextHelper context = new ContextHelper();
        #endregion
	}
}
