/*
 * Sets up the file-manager component and hands control to it. It measures the space used under the
 * site root, passes the app key, root path, quota and usage figures to Prepare, then redirects to
 * the manager's page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PRINENOR.FX.Maintenance.WebBase;
using FSManager;
using FSManager.Components;

namespace PRINENOR.FX.Maintenance
{
    public class fsmanage :BasePage_Admin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // 1024 × 1024 × 1024 × 1000 = 1,073,741,824,000, held as a double.
            double MAX_SPACE = (long)1 * 1024 * 1024 * 1024 * (long)1000;
            string currentWebPath = this.Server.MapPath("/");
            string appKey = "dalrora_com";
            double used_space = 0;
            long folder_size = 0;
            long file_size = 0;
            used_space = FSManager.Components.API.GetSpaceUsed(currentWebPath, out folder_size, out file_size);
            FSManager.Components.API.Prepare(appKey, currentWebPath, MAX_SPACE, used_space, folder_size, file_size);
            Response.Redirect("fs/Default.aspx", true);
        }
    }
}
