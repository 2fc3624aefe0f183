/*
 * Gives every shop admin page the shop's business configuration and blocks the page when the
 * system ticket's module list lacks an entry. OnInit reads SystemConfig from the ASP.NET cache
 * under "SHOP_BIZCONFIG" and, on a miss, loads it and caches it. ReloadSystemConfig drops that
 * entry so the next page init loads it again. The Response helpers write a short text body and end
 * the response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRINENOR.FX.WebBase;
using PRINENOR.Modules.Shop.Core.Config;

namespace PRINENOR.Modules.Shop.WebBase
{
    public class BasePage_Admin : PRINENOR.FX.WebBase.BasePage_Admin
    {
        //---------------------------------------------------------

        #region 商城配置信息 - 业务参数

        private SystemConfig _ShopConfig = null;
        /// <summary>
        /// 商城配置信息
        /// </summary>
        protected SystemConfig ShopConfig
        {
            get { return _ShopConfig; }
        }

        #endregion

        //---------------------------------------------------------

        #region 是否通过授权校验

        private bool _IsAuthorized = true;

        public bool IsAuthorized
        {
            get { return _IsAuthorized; }
        }

        #endregion

        //---------------------------------------------------------

        #region 页面初始化 - OnInit

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // A cache hit reuses one config object for all requests. A miss loads it and stores it
            // with a 20-minute sliding expiration, so it stays while pages keep reading it and is
            // dropped after 20 idle minutes.
            this._ShopConfig = (SystemConfig)base.Cache["SHOP_BIZCONFIG"];
            if (this._ShopConfig == null)
            {
                PRINENOR.Modules.Shop.Core.Config.SystemConfig.Load(out _ShopConfig);
                base.Cache.Insert("SHOP_BIZCONFIG", this._ShopConfig, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(20));
            }

            // If the ticket's module list does not contain "3", the SoftSecurity note text is
            // written and Response.End stops the page before any later lifecycle step.
            if (!base.SystemTicket.SystemModules.Contains("3"))
            {
                string info = PRINENOR.FX.Core.SoftSecurity.GetModuleNoteInfo();

                Response.Write(info);
                Response.End();
            }
        }

        #endregion

        //---------------------------------------------------------

        #region 响应信息

        /// <summary>
        /// 响应"ok"并结束响应
        /// </summary>
        protected void ResponseOk()
        {
            Response.Write("ok");
            Response.End();
        }

        /// <summary>
        /// 响应<paramref name="errorInfo"/>并结束响应
        /// </summary>
        /// <param name="errorInfo">出错提示信息</param>
        protected void ResponseError(string errorInfo)
        {
            Response.Write(errorInfo);
            Response.End();
        }

        /// <summary>
        /// 响应"error"并结束响应
        /// </summary>
        protected void ResponseError()
        {
            Response.Write("error");
            Response.End();
        }

        #endregion

        //---------------------------------------------------------

        /// <summary>
        /// 清除缓存项 - "SHOP_BIZCONFIG"
        /// </summary>
        protected void ReloadSystemConfig()
        {
            // Any failure from Remove is swallowed, so callers never see it. The next OnInit finds
            // the cache empty and reloads the config.
            try { Cache.Remove("SHOP_BIZCONFIG"); }
            catch { }
        }
    }
}
