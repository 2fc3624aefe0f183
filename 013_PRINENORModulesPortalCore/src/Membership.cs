/*
 * Reports whether a member is logged on by looking for a MemberBasicInfo stored under the session
 * key "MEMBER_LOGININFO" in the current HTTP context.
 */
using System.Web;
using System.Web.Security;
using System.Security.Cryptography;
using PRINENOR.BizComponents.Member.Entities.Models;

namespace PRINENOR.Modules.Portal.Core
{
    public class Membership
    {
        /// <summary>
        /// 检测当前会员是否已登录
        /// </summary>
        public static bool MemberIsLogon(out string memberID, out string memberName)
        {
            // Both outputs start as null, so a false result leaves both of them null.
            memberID = null;
            memberName = null;
            System.Web.HttpContext context = System.Web.HttpContext.Current;
            if (context.Session["MEMBER_LOGININFO"] != null)
            {
                MemberBasicInfo member = (MemberBasicInfo)context.Session["MEMBER_LOGININFO"];
                memberID = member.MemberID;
                memberName = member.MemberName;
                return (true);
            }
            return false;
        }
    }
}
