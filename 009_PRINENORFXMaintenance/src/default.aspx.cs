/*
 * The page login.aspx redirects to after a correct password; it has no logic beyond its admin base
 * class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PRINENOR.FX.Maintenance
{
    public class _default :WebBase.BasePage_Admin
    {
        protected HtmlForm Form1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
