/*
 * Base page for this mobile template. It derives from the template-base BasePage and overrides
 * OnInit only to call the base implementation, so every page here gets that shared initialization.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.FX.WebBase;
using PRINENOR.Modules.Portal.TemplateBase.Pages;
using PRINENOR.BizComponents.CommonEntities.Enums;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.Modules.Portal.Templates.Default.Mobile.WebBase
{
    public class BasePage : PRINENOR.Modules.Portal.TemplateBase.Pages.BasePage
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }
    }
}
