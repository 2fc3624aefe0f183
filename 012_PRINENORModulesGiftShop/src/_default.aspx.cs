/*
 * Landing page that hands the request to the gift list, keeping its query string and form values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace PRINENOR.Modules.GiftShop
{
    //首页
    public class _default : ClassLibrary.BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Server.Transfer("gift_list.aspx", true);            
        }
    }
}
