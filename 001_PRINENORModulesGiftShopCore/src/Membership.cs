/*
 * Reads the logged-on member's ID and name from the current web session and holds a session key
 * name for gift shop order prepay data.
 */
using PRINENOR.BizComponents.Member.Entities.Models;
using System.Web;
using System.Web.Security;

namespace PRINENOR.Modules.GiftShop.Core
{
    public class Membership
    {
        /// <summary>
        /// Returns false with both outputs left null when the session has no login entry.
        /// </summary>
        public static bool MemberIsLogon(out string memberID, out string memberName)
        {
            memberID = null;
            memberName = null;
            HttpContext context = HttpContext.Current;
            if (context.Session["MEMBER_LOGININFO"] == null)
            {
                return false;
            }
            // The entry stored under this key must be a MemberBasicInfo, or the cast throws.
            MemberBasicInfo memberInfo = (MemberBasicInfo)context.Session["MEMBER_LOGININFO"];
            memberID = memberInfo.MemberID;
            memberName = memberInfo.MemberName;
            return true;
        }
    }



    public class Session
    {
        public class SessionKey
        {
            public const string GIFTSHOP_SHOPPING_ORDER_PREPAYINFO = "GIFTSHOP_SHOPPING_ORDER_PREPAYINFO";
        }
    }
}
