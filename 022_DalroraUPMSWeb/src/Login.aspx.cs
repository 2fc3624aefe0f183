/*
 * Code-behind for a Web Forms login page. On a button click it checks the trimmed user ID and
 * password, then requires the account state to equal the Normal state. It then saves
 * authentication for the user and redirects to the ReturnURL query value, or to UserEditList.aspx
 * when that value is absent. Each failed check stops at a message in lblResult.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Dalrora.UPMS.Web
{
    /// <summary>
    /// 登录页面（API.Passport.Login()转到此页）：校验用户ID、密码及帐号状态，保存认证信息后返回原页面
    /// </summary>
    public class Login : Page
    {
        protected HtmlForm form1;
        protected TextBox txtUserID;
        protected TextBox txtPassword;
        protected Button btnSubmit;
        protected Label lblResult;

        public void btnSubmit_Click(object sender, EventArgs e)
        {
            string userID = txtUserID.Text.Trim();
            // The password is trimmed too, so leading or trailing spaces typed in it are ignored
            // during the check.
            if (!API.User.CheckUserIDAndPassword(userID, txtPassword.Text.Trim()))
            {
                lblResult.Text = "用户名或密码错误！";
                return;
            }

            string userState;
            API.User.GetUserState(userID, out userState);
            // The state is compared as text against the numeric byte value of
            // UserAccountState.Normal. GetUserState must therefore return the number in text form,
            // not the enum name.
            if (userState != ((byte)Components.User.UserAccountState.Normal).ToString())
            {
                lblResult.Text = "该帐号已被冻结或关闭！";
                return;
            }

            API.Passport.SaveAuthInfo(userID);

            string returnUrl = Request.QueryString["ReturnURL"];
            if (string.IsNullOrEmpty(returnUrl))
            {
                returnUrl = "UserEditList.aspx";
            }
            // Passing true ends the response immediately, so no further page code runs after the
            // redirect.
            Response.Redirect(returnUrl, true);
        }
    }
}
