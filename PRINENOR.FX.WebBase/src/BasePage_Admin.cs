/*
 * Base page for admin pages. It authenticates the user, checks page access, and then prepares
 * per-request data. OnInit first runs the base to load the system configuration. It then tries the
 * cookie and the session in that order, and passes whichever source succeeded to the privilege
 * check. Only after that does it look up the operator's shop and build a ticket with no authorized
 * modules.
 */
using System;
using System.Web;
using PRINENOR.BizComponents.CommonEntities.Models;
using Passport = Dalrora.UPMS.API.Passport;
using Privilege = Dalrora.UPMS.API.Privilege;

namespace PRINENOR.FX.WebBase
{
    /// <summary>
    /// 管理页面基类：通过UPMS认证（先Cookie后Session，均未通过时转到UPMS登录页）并校验页面访问权限；
    /// 提供当前操作员（工号）及其所属门店、系统授权票据
    /// </summary>
    public class BasePage_Admin : BasePage
    {
        /// <summary>
        /// 当前认证通过的用户ID
        /// </summary>
        public string userID;

        /// <summary>
        /// 当前认证通过的用户工号（操作员）
        /// </summary>
        public string employeeNo;

        /// <summary>
        /// 当前认证通过的用户角色关联字符串（逗号分割）
        /// </summary>
        public string userRoleString;

        /// <summary>
        /// 当前用户是否管理员
        /// </summary>
        public bool isAdministrator;

        /// <summary>
        /// 当前页面是否属于公共页面
        /// </summary>
        public bool isCommonPage;

        private string _ShopCode = string.Empty;
        /// <summary>
        /// 当前操作员所属门店代码
        /// </summary>
        public string ShopCode
        {
            get { return _ShopCode; }
        }

        private SystemTicket _SystemTicket;
        /// <summary>
        /// 系统授权票据（本系统无授权来源：未授权，不含任何模块）
        /// </summary>
        public SystemTicket SystemTicket
        {
            get { return _SystemTicket; }
        }

        protected override void OnInit(EventArgs e)
        {
            // Runs first so the shared system configuration is loaded before authentication.
            base.OnInit(e);

            // Defaults to Cookie and changes to Session only when the cookie check fails and the
            // session check succeeds.
            Passport.AuthType rs = Passport.AuthType.Cookie;
            if (!Passport.Authenticate(Passport.AuthType.Cookie, ref userID, ref employeeNo, ref userRoleString))
            {
                if (!Passport.Authenticate(Passport.AuthType.Session, ref userID, ref employeeNo, ref userRoleString))
                {
                    Passport.Login();
                }
                else
                {
                    rs = Passport.AuthType.Session;
                }
            }

            // The privilege check is told which source authenticated the user. On failure the page
            // URL is HTML-encoded before it is echoed, and the response is ended.
            if (!Privilege.HasAccessPrivilege(rs, userID, ref isAdministrator, ref isCommonPage))
            {
                Response.Write("权限不足（页面地址：" + HttpUtility.HtmlEncode(Request.Url.ToString()) + "）！");
                Response.End();
            }

            // Looks up the employee by the authenticated employee number. A null shop code becomes
            // an empty string, so ShopCode never returns null after OnInit.
            this._ShopCode = PRINENOR.BizComponents.SystemBasic.DataInterface.Employee.GetEntity(employeeNo).Shop_Code ?? string.Empty;

            // A new ticket is built on every request with no customer, IsAuthorized false and no
            // modules.
            this._SystemTicket = new SystemTicket();
            this._SystemTicket.CustomerID = string.Empty;
            this._SystemTicket.IsAuthorized = false;
            this._SystemTicket.SystemModules = string.Empty;
        }
    }
}
