/*
 * Handles the login form. It looks up the member by trimmed ID and compares the stored password
 * with SecurityHelper's MD5 of the typed password. On a match it stores the member record under
 * session key MEMBER_LOGININFO, which BasePage_Edit and ContextHelper read, then redirects to
 * ReturnURL or the site root.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using PRINENOR.Utils;
using PRINENOR.BizComponents.Member.Entities.Models;

namespace PRINENOR.Modules.MyCenter.WebBase
{
    /// <summary>
    /// 会员登录页（/mycenter/login.aspx，会员页面转到此页）：校验会员编号及密码，保存登录信息后返回原页面
    /// </summary>
    public class Login : Page
    {
        protected HtmlForm form1;
        protected TextBox txtMemberID;
        protected TextBox txtPassword;
        protected Button btnSubmit;
        protected Label lblResult;

        public void btnSubmit_Click(object sender, EventArgs e)
        {
            MemberBasicInfo memberInfo = PRINENOR.BizComponents.Member.API.Member.GetEntity(txtMemberID.Text.Trim());
            // An empty stored password always fails, so such an account cannot log in even with an
            // empty input. Unlike the member ID, the typed password is not trimmed.
            if (memberInfo.Password == "" || memberInfo.Password != SecurityHelper.Encrypt(txtPassword.Text, CryptProvider.MD5))
            {
                lblResult.Text = "会员编号或密码错误！";
                return;
            }

            Session["MEMBER_LOGININFO"] = memberInfo;

            string returnUrl = Request.QueryString["ReturnURL"];
            if (string.IsNullOrEmpty(returnUrl))
            {
                returnUrl = "/";
            }
            Response.Redirect(returnUrl, true);
        }
    }
}
