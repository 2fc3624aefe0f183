/*
 * Issues and checks a forms-authentication cookie that carries a member's ID, role, e-mail and
 * nickname. SetAuthCookie joins those four values and the marker MEMBER with '|', encrypts them in
 * a FormsAuthenticationTicket and adds the cookie to the response. IsAuthenticated reads the same
 * cookie from the request, decrypts it, checks the marker and fills Ticket on success. Ticket
 * therefore holds data only after IsAuthenticated has been read and returned true. Logout blanks
 * the cookie value, so the next request's IsAuthenticated returns false.
 */
using System;
using System.Web;
using System.Web.Security;

namespace FSManager.UserMembership
{
    public class Passport
    {
        #region 属性
        /// <summary>
        /// Stays at empty strings until a successful IsAuthenticated read copies the cookie fields
        /// in.
        /// </summary>
        public TicketInfo Ticket = new TicketInfo();

        public class TicketInfo
        {
            public string nickName = string.Empty;
            public string userID = string.Empty;
            public string userRole = string.Empty;
            public string userEmail = string.Empty;
        }

        /// <summary>
        /// 是否已经验证
        /// </summary>
        public bool IsAuthenticated
        {
            get
            {
                HttpCookie cookie_passport_ticket = HttpContext.Current.Request.Cookies["FS_PASSPORT_INFO"];
                if (cookie_passport_ticket == null)
                {
                    return false;
                }
                if (string.IsNullOrEmpty(cookie_passport_ticket.Value))
                {
                    return false;
                }
                else
                {
                    try
                    {
                        // Any exception from decrypting a malformed or tampered value lands in the
                        // catch below and yields false.
                        FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(cookie_passport_ticket.Value);
                        if (ticket == null || string.IsNullOrEmpty(ticket.UserData))
                        {
                            return false;
                        }
                        string[] userInfoArray = ticket.UserData.Split(new char[] { '|' });
                        if (userInfoArray.Length < 5)
                        {
                            return false;
                        }
                        //用户cookie过检
                        if (userInfoArray[4].ToUpper() != "MEMBER")
                        {
                            return false;
                        }
                        // A ticket with every other field valid but an empty user ID still counts
                        // as not authenticated.
                        if (!string.IsNullOrEmpty(userInfoArray[0]))
                        {
                            Ticket.userID = userInfoArray[0];
                            Ticket.userRole = userInfoArray[1];
                            Ticket.userEmail = userInfoArray[2];

                            Ticket.nickName = userInfoArray[3];    

                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
        } 
        #endregion

        /// <summary>
        /// 用户登录信息保存到cookie,并保持登录状态
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="userRole">用户角色</param>
        /// <param name="userEmail">登录E-mail</param>
        /// <param name="nickName">自定义昵称</param>
        /// <param name="expiration">过期时间</param>
        public void SetAuthCookie(string userID, string userRole, string userEmail, string nickName, DateTime expiration, bool isPersistant)
        {
            HttpCookie httpCookie = new HttpCookie("FS_PASSPORT_INFO");
            string userData = userID + "|" + userRole + "|" + userEmail + "|" + nickName + "|MEMBER";
            // A null userID gives the ticket an empty name; expiration sets the ticket's own
            // expiry whether or not the cookie persists.
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, userID ?? string.Empty, DateTime.Now, expiration, isPersistant, userData);
            httpCookie.Value = FormsAuthentication.Encrypt(ticket);
            httpCookie.HttpOnly = true;
            // Without Expires the cookie is a session cookie that the browser drops when it
            // closes.
            if (isPersistant)
            {
                httpCookie.Expires = expiration;
            }
            HttpContext.Current.Response.Cookies.Add(httpCookie);
        }

        /// <summary>
        /// 低级别的用户登录退出，只清除cookie
        /// </summary>
        /// <param name="redirectURL"></param>
        public void Logout(string redirectURL)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies["FS_PASSPORT_INFO"];
            // With no cookie, or one already empty, nothing is written to the response.
            if (cookie != null && !string.IsNullOrEmpty(cookie.Value))
            {
                cookie.Value = string.Empty;
                HttpContext.Current.Response.Cookies.Add(cookie);
            }
        }
    }
}
