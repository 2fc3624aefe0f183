/*
 * Clears cached configuration chosen on a form. Each checked box is handled on its own, so any
 * combination works in one submit. The global box calls the inherited ReloadSystemConfig, and the
 * portal and shop boxes remove their business-config entries from the ASP.NET cache.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PRINENOR.FX.Maintenance.WebBase;

namespace PRINENOR.FX.Maintenance
{
    public class clear_cache :BasePage_Admin
    {
        protected HtmlForm Form1;
        protected CheckBox ckbGlobal;
        protected CheckBox ckbPortal;
        protected CheckBox ckbShop;
        protected Button btnSubmit;
        protected Label lblNote;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (ckbGlobal.Checked)
            {
                ReloadSystemConfig();
            }
            if (ckbPortal.Checked)
            {
                if (Cache["PORTAL_BIZCONFIG"] != null)
                {
                    Cache.Remove("PORTAL_BIZCONFIG");
                }
            }
            if (ckbShop.Checked)
            {
                if (Cache["SHOP_BIZCONFIG"] != null)
                {
                    Cache.Remove("SHOP_BIZCONFIG");
                }
            }

            // The note is set even when no box is checked or no entry was present.
            lblNote.Text = "缓存已清除！";
        }
    }
}
