/*
 * Reports whether a member is signed in by reading the member record stored in the current HTTP
 * session, and hands back its id and name.
 */
#region using

using System.Web;

using PRINENOR.FX.Core;
using PRINENOR.BizComponents.Member.Entities.Models;

#endregion

namespace PRINENOR.Modules.Shop.Core
{
    public class Membership
    {
        /// <summary>
        /// 判断会员是否已登录
        /// </summary>
        /// <returns></returns>
        public static bool MemberIsLogon(out string memberID, out string memberName)
        {
            // The outs are cleared first, so callers get nulls when no one is signed in.
            memberID = null;
            memberName = null;

            HttpContext context = System.Web.HttpContext.Current;
            // Requires a current HTTP context with session state. The stored object must be a
            // MemberBasicInfo, or the cast below throws.
            if (context.Session["MEMBER_LOGININFO"] == null)
            {
                return false;
            }

            MemberBasicInfo memberInfo = (MemberBasicInfo)context.Session["MEMBER_LOGININFO"];
            memberID = memberInfo.MemberID;
            memberName = memberInfo.MemberName;

            return true;   // 已登录
        }
    }
}
