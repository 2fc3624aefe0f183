/*
 * Deletes the user named by the UserID query string as soon as the page loads. An empty ID,
 * "administrator", or "admin" when base.userID is not "administrator" is refused with
 * Response.End. Otherwise User.DeleteUser runs: a failure is alerted with any message it returned,
 * and success redirects to UserEditList.aspx, passing the Page query value on.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dalrora.UPMS.Components;
using Dalrora.UPMS.Components.Utils;
using Dalrora.UPMS.WebComponents;

namespace Dalrora.UPMS.Web
{
    public class UserDel : BasePage
    {
        private string userID;
        private void Page_Load(object sender, EventArgs e)
        {
            this.userID = Request.QueryString["UserID"];
            if (string.IsNullOrEmpty(this.userID))
            {
                JsHelper.Alert_Back("参数[UserID]的值无效！");
                Response.End();
            }
            //administrator为超级管理员，系统预设的系统管理员 admin 只有超级管理员可以管理
            if (this.userID == "administrator" || (this.userID == "admin" && base.userID != "administrator"))
            {
                JsHelper.Alert_Back("删除失败！不允许删除系统管理员！");
                Response.End();
            }
            try
            {
                string msg = string.Empty;
                bool result = Dalrora.UPMS.Components.User.DeleteUser(this.userID, ref msg);
                if (result == false)
                {
                    if (!string.IsNullOrEmpty(msg))
                    {
                        JsHelper.Alert_Back("删除失败！" + msg);
                    }
                    else
                    {
                        JsHelper.Alert_Back("删除失败！");
                    }
                }
                else
                {
                    // The second argument ends the request with a ThreadAbortException. The filter
                    // below lets that exception pass, so a successful delete is not reported as a
                    // failure.
                    Response.Redirect("UserEditList.aspx?Page=" + Request.QueryString["Page"], true);
                }
            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                JsHelper.Alert_Back("删除失败！");
            } 
        }
    }
}
