/*
 * Ends a maintenance session by nulling the login session key, then writes a message linking back
 * to login.aspx and ends the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PRINENOR.FX.Maintenance.WebBase;

namespace PRINENOR.FX.Maintenance
{
    public class logout :BasePage_Admin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["SYSTEM_MAINTENANCE_LOGININFO"] != null)
            {
                Session["SYSTEM_MAINTENANCE_LOGININFO"] = null;
            }

            Response.Write("已退出登录！<a href='login.aspx'>点此登录</a>");
            Response.End();
        }
    }
}
