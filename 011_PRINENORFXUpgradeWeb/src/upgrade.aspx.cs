/*
 * Code-behind for the upgrade page; Page_Load is empty, so the page adds nothing beyond its markup
 * and the BasePage_Admin_Edit base class.
 */
using System;
using System.Security.Policy;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRINENOR.FX.WebBase;

namespace PRINENOR.FX.Upgrade.Web
{
    public partial class upgrade : BasePage_Admin_Edit
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
