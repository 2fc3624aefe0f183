/*
 * Instance helpers that read the current request through HttpContext.Current. Every member
 * therefore needs a live ASP.NET request and throws NullReferenceException when called outside
 * one.
 */
using System.Web;

namespace PRINENOR.Utils
{
    /// <summary>
    /// 当前请求上下文助手
    /// </summary>
    public class ContextHelper
    {
        /// <summary>
        /// 从查询字符串中取整数值（参数不存在或不是整数时返回-1）
        /// </summary>
        /// <param name="key">参数名</param>
        public int GetIntFromQueryString(string key)
        {
            int value;
            // TryParse fails on a missing key (null), on text such as "abc", or on a value past
            // the int range such as "99999999999". A query value of "-1" also yields -1, so
            // callers cannot tell it from a missing one.
            if (!int.TryParse(HttpContext.Current.Request.QueryString[key], out value))
            {
                return -1;
            }
            return value;
        }

        /// <summary>
        /// 从查询字符串中取字符串值（参数不存在时返回空字符串）
        /// </summary>
        /// <param name="key">参数名</param>
        public string GetStringFromQueryString(string key)
        {
            return HttpContext.Current.Request.QueryString[key] ?? string.Empty;
        }

        /// <summary>
        /// 应用程序的虚拟路径
        /// </summary>
        public string GetAppPath()
        {
            return HttpContext.Current.Request.ApplicationPath;
        }

        /// <summary>
        /// 应用程序的物理路径
        /// </summary>
        public string GetAppPhyPath()
        {
            return HttpContext.Current.Request.PhysicalApplicationPath;
        }

        /// <summary>
        /// 当前操作员信息：会员登录信息（Session“MEMBER_LOGININFO”，未登录时为null）
        /// </summary>
        public object CurrentOperatorInfo
        {
            // Session is null for handlers without session state, so this returns null there
            // instead of throwing. The stored object is the MemberBasicInfo that Login saves.
            get { return HttpContext.Current.Session == null ? null : HttpContext.Current.Session["MEMBER_LOGININFO"]; }
        }
    }
}
