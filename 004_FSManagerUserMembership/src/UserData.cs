/*
 * Keeps a member's storage values, a root directory, a visiting domain, space used and capacity,
 * in one multi-value cookie. SetData rewrites every subkey, while each SetData_ method starts from
 * the request's cookie when one exists, so the other subkeys carry over, and changes UserID plus
 * one item. ReadData copies the request's values into DataItem and ClearUserData blanks the
 * subkeys already present. The directory is URL-encoded on every write and decoded in ReadData;
 * the other values are stored as given. The HttpContext is captured at construction, so each
 * instance belongs to one request.
 */
using System.Web;

namespace FSManager.UserMembership
{
    /// <summary>
    /// 用户配置功能，采用更方便的cookie
    /// </summary>
    public class UserData
    {
        HttpContext context = HttpContext.Current;

        private string cookieName = "MYSPACE_MEMBER_USERDATA";        

        #region 属性
        /// <summary>
        /// Filled only by ReadData; until then every item is an empty string.
        /// </summary>
        public DataItems DataItem = new DataItems();

        public class DataItems
        {
            public string UserID = string.Empty;
            public string MYSPACE_USERSPACE_WWWROOT_DIR = string.Empty;
            public string MYSPACE_SERVERDOMAIN_TOVISIT_USERSPACE = string.Empty;
            public string MYSPACE_USERSPACE_WWWROOT_DIR_SPACEUSED = string.Empty;
            public string MYSPACE_USERSPACE_CAPACITY = string.Empty;
        }
        #endregion

        /// <summary>
        /// 保存用户数据到cookie
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="MYSPACE_USERSPACE_WWWROOT_DIR"></param>
        /// <param name="MYSPACE_SERVERDOMAIN_TOVISIT_USERSPACE"></param>
        /// <param name="MYSPACE_USERSPACE_WWWROOT_DIR_SPACEUSED"></param>
        /// <param name="MYSPACE_USERSPACE_CAPACITY"></param>
        public void SetData(string userID, string MYSPACE_USERSPACE_WWWROOT_DIR, string MYSPACE_SERVERDOMAIN_TOVISIT_USERSPACE, string MYSPACE_USERSPACE_WWWROOT_DIR_SPACEUSED, string MYSPACE_USERSPACE_CAPACITY)
        {
            HttpCookie cookie = new HttpCookie(cookieName);
            cookie["UserID"] = userID;
            // Encoding keeps the path as URL-encoded text, for example "D:\site a" becomes
            // "D%3a%5csite+a", and ReadData decodes it back.
            cookie["MYSPACE_USERSPACE_WWWROOT_DIR"] = HttpContext.Current.Server.UrlEncode(MYSPACE_USERSPACE_WWWROOT_DIR);
            cookie["MYSPACE_SERVERDOMAIN_TOVISIT_USERSPACE"] = MYSPACE_SERVERDOMAIN_TOVISIT_USERSPACE;
            cookie["MYSPACE_USERSPACE_WWWROOT_DIR_SPACEUSED"] = MYSPACE_USERSPACE_WWWROOT_DIR_SPACEUSED;
            cookie["MYSPACE_USERSPACE_CAPACITY"] = MYSPACE_USERSPACE_CAPACITY;

            context.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// 设置用户数据项
        /// </summary>
        public void SetData_MYSPACE_USERSPACE_WWWROOT_DIR(string userID, string MYSPACE_USERSPACE_WWWROOT_DIR)
        {
            // Starting from the request cookie keeps the other subkeys; without one, only UserID
            // and this item are sent.
            HttpCookie cookie = context.Request.Cookies[cookieName] ?? new HttpCookie(cookieName);

            cookie["UserID"] = userID;
            cookie["MYSPACE_USERSPACE_WWWROOT_DIR"] = HttpContext.Current.Server.UrlEncode(MYSPACE_USERSPACE_WWWROOT_DIR);
            
            context.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// Same pattern as the directory setter, but the domain is stored without encoding.
        /// </summary>
        public void SetData_MYSPACE_SERVERDOMAIN_TOVISIT_USERSPACE(string userID, string MYSPACE_SERVERDOMAIN_TOVISIT_USERSPACE)
        {
            HttpCookie cookie = context.Request.Cookies[cookieName] ?? new HttpCookie(cookieName);

            cookie["UserID"] = userID;
            cookie["MYSPACE_SERVERDOMAIN_TOVISIT_USERSPACE"] = MYSPACE_SERVERDOMAIN_TOVISIT_USERSPACE;            

            context.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// Same read-modify-write pattern; the value is stored as given and ReadData returns it
        /// undecoded.
        /// </summary>
        public void SetData_MYSPACE_USERSPACE_WWWROOT_DIR_SPACEUSED(string userID, string MYSPACE_USERSPACE_WWWROOT_DIR_SPACEUSED)
        {
            HttpCookie cookie = context.Request.Cookies[cookieName] ?? new HttpCookie(cookieName);

            cookie["UserID"] = userID;
            cookie["MYSPACE_USERSPACE_WWWROOT_DIR_SPACEUSED"] = MYSPACE_USERSPACE_WWWROOT_DIR_SPACEUSED;

            context.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// Same read-modify-write pattern for capacity, stored as given.
        /// </summary>
        public void SetData_MYSPACE_USERSPACE_CAPACITY(string userID, string MYSPACE_USERSPACE_CAPACITY)
        {
            HttpCookie cookie = context.Request.Cookies[cookieName] ?? new HttpCookie(cookieName);

            cookie["UserID"] = userID;
            cookie["MYSPACE_USERSPACE_CAPACITY"] = MYSPACE_USERSPACE_CAPACITY;

            context.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        public void ReadData()
        {
            HttpCookie cookie = context.Request.Cookies[cookieName];
            // Without a cookie DataItem is left unchanged.
            if (cookie != null)
            {
                DataItem.UserID = cookie["UserID"].ToString();
                // Reverses the UrlEncode applied by SetData and
                // SetData_MYSPACE_USERSPACE_WWWROOT_DIR.
                DataItem.MYSPACE_USERSPACE_WWWROOT_DIR = HttpContext.Current.Server.UrlDecode(cookie["MYSPACE_USERSPACE_WWWROOT_DIR"]);
                DataItem.MYSPACE_SERVERDOMAIN_TOVISIT_USERSPACE = cookie["MYSPACE_SERVERDOMAIN_TOVISIT_USERSPACE"];
                DataItem.MYSPACE_USERSPACE_WWWROOT_DIR_SPACEUSED = cookie["MYSPACE_USERSPACE_WWWROOT_DIR_SPACEUSED"];
                DataItem.MYSPACE_USERSPACE_CAPACITY = cookie["MYSPACE_USERSPACE_CAPACITY"];
            }
        }

        /// <summary>
        /// 清除cookie信息
        /// </summary>
        public void ClearUserData()
        {
            HttpCookie cookie = context.Request.Cookies[cookieName];
            if (cookie != null)
            {
                // Each check blanks only subkeys that exist, so an absent subkey is not added.
                if (cookie["UserID"] != null)
                {
                    cookie["UserID"] = string.Empty;
                }

                if (cookie["MYSPACE_USERSPACE_WWWROOT_DIR"] != null)
                {
                    cookie["MYSPACE_USERSPACE_WWWROOT_DIR"] = string.Empty;
                }

                if (cookie["MYSPACE_SERVERDOMAIN_TOVISIT_USERSPACE"] != null)
                {
                    cookie["MYSPACE_SERVERDOMAIN_TOVISIT_USERSPACE"] = string.Empty;
                }

                if (cookie["MYSPACE_USERSPACE_WWWROOT_DIR_SPACEUSED"] != null)
                {
                    cookie["MYSPACE_USERSPACE_WWWROOT_DIR_SPACEUSED"] = string.Empty;
                }

                if (cookie["MYSPACE_USERSPACE_CAPACITY"] != null)
                {
                    cookie["MYSPACE_USERSPACE_CAPACITY"] = string.Empty;
                }

                // The cookie is sent back with its subkeys set to empty, so a later ReadData
                // returns empty strings rather than the old values.
                context.Response.Cookies.Add(cookie);
            }
        }
    }
}
