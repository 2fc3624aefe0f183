/*
 * Groups the portal's cookie key names as constants; only CURRENT_REGION is defined.
 */
using System.Web;

namespace PRINENOR.Modules.Portal.Core
{
   public class Cookie
    {
       public class CookieKey
       {
           /// <summary>
           /// 当前区域信息
           /// </summary>
           public const string CURRENT_REGION = "CURRENT_REGION";
       }
    }
}
