/*
 * Serves as the base for pages that need a signed-in user: after the base checks, a request
 * without the SYSTEM_MAINTENANCE_LOGININFO session value goes to login.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.Security.Cryptography;

//新增命名空间

using PRINENOR.FX.Core;
using PRINENOR.FX.Core.Config;
using PRINENOR.Utils;


namespace PRINENOR.FX.Maintenance.WebBase
{
    public class BasePage_Admin : PRINENOR.FX.Maintenance.WebBase.BasePage
	{
        protected override void OnInit(EventArgs e)
        {
            // The install and run-mode checks run before the login check.
            base.OnInit(e);

            if (Session["SYSTEM_MAINTENANCE_LOGININFO"] == null)
            {
                Response.Redirect("login.aspx", true);
            }


        }

        protected void ReloadSystemConfig()
        {
            try
            {
                Cache.Remove("SYSTEM_BIZCONFIG");
            }
            catch { }
        }

	}
}
