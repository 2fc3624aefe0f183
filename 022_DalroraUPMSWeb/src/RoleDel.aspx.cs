/*
 * Deletes the role given by the RoleID query string as soon as the page loads. On success it
 * returns to the role list on the same page; on failure it shows an alert with any message the
 * delete call reports.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Dalrora.UPMS.WebComponents;
using Dalrora.UPMS.Components.Utils;
using Dalrora.UPMS.Components;

namespace Dalrora.UPMS.Web
{
    public class RoleDel : BasePage
    {
        private int roleID;
        private void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                this.roleID = int.Parse(Request.QueryString["RoleID"]);
            }
            catch
            {
                // An invalid RoleID becomes -1 and is still passed to DeleteRole.
                this.roleID = -1;
            }
            try
            {
                string msg = string.Empty;
                if (Role.DeleteRole(this.roleID, ref msg))
                {
                    // Carries the Page query value back so the list reopens at the same page.
                    Response.Redirect("RoleEditList.aspx?Page="+Request.QueryString["Page"], true);
                }
                else
                {
                    if(!string.IsNullOrEmpty(msg)){
                        JsHelper.Alert_Back("删除失败！"+msg);
                    }else{
                        JsHelper.Alert_Back("删除失败！");
                    }
                    
                }
            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                // Response.Redirect with true ends the request by throwing ThreadAbortException.
                // The filter on this catch lets that exception pass, so a successful delete is not
                // reported as a failure.
                JsHelper.Alert_Back("删除失败！");
            }
        }
    }
}
