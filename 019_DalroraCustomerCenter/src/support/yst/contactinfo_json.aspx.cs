/*
 * Only adds a header that lets any origin read the response; the content itself comes from the
 * page markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Dalrora.CustomerCenter.support.yst
{
    public class contactinfo_json : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //设置允许跨域请求
            Response.AddHeader("Access-Control-Allow-Origin", "*");
        }
    }
}
