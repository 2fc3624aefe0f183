/*
 * Provides static helpers that an ASP.NET Web Forms site uses to log users in, check page and
 * button permissions and look up user data. Passport.SaveAuthInfo builds a ticket of user ID,
 * employee number, URL-encoded roles, client IP and time, and stores it in Session or an encrypted
 * cookie. Authenticate reads the ticket back and checks it. Privilege.HasAccessPrivilege and
 * ApplyBtnExecutePrivilege compare CurrPageURL against common pages and per-user privilege tables,
 * which are kept in HttpContext.Cache under keys built from the user ID. A user holding the role
 * "Administrators" (compared case-insensitively) skips every check, and most other members pass
 * straight through to Components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalrora.UPMS.Components;
using Dalrora.UPMS.Components.Utils;
using SecurityHelper = PRINENOR.Utils.SecurityHelper;

namespace Dalrora.UPMS
{
    /// <summary>
    /// API接口集合
    /// </summary>
    public class API
    {
        /// <summary>
        /// 当前页面的URL（非虚拟路径），如"/AffairManage/ActivityEdit.aspx"
        /// </summary>
        public static string CurrPageURL
        {
            get
            {
                // RawUrl keeps the query string and is lowercased so it can be prefix-matched
                // against the lowercased page URLs used below. With an application path of
                // "/upms", "/UPMS/Page/A.aspx?id=1" becomes "/page/a.aspx?id=1".
                string str = HttpContext.Current.Request.RawUrl.ToString().ToLower();
                string appPath = HttpContext.Current.Request.ApplicationPath;
                //虚拟目录为根目录时，路径名等同于虚拟路径。并且根目录名为空字符串。
                if (appPath != "/" && str.Length > 0)
                {
                    str = str.Remove(0, appPath.Length);
                }
                return str;
            }
        }

        #region 公共页面

        /// <summary>
        /// Each PageURL is lowercased to match CurrPageURL. This method does not cache;
        /// HasAccessPrivilege caches the list it returns.
        /// </summary>
        public static List<string> GetCommonPages()
        {
            List<string> list = new List<string>();
            DataTable dt = CommonPage.GetCommonPageDataList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                list.Add(row["PageURL"].ToString().ToLower());
            }
            return list;
        }

        #endregion 公共页面

        #region 获取页面功能名称

        /// <summary>
        /// 获取当前页面的功能名称
        /// </summary>
        /// <returns></returns>
        public static string GetPrivilegeNameOfPageOfThisPage()
        {
            // The URL passed on still holds any query string, because CurrPageURL keeps it.
            string currPageURL = CurrPageURL;
            return API.Privilege.GetPrivilegeNameOfPageByPageURL(currPageURL);
        }

        #endregion

        #region 权限方面
        /// <summary>
        /// 权限方面
        /// </summary>
        public class Privilege
        {
            #region 验证用户是否具有访问某页面的权限

            /// <summary>
            /// 验证用户是否具有访问某URL指定的页面的权限
            /// </summary>
            /// <param name="authType">认证方式</param>
            /// <param name="userID"></param>
            /// <param name="isAdministrator">如果用户访问的页面不是公共页面，并且用户具有管理员权限true</param>
            /// <param name="isCommonPage">如果用户访问页面是公共页面，则将直接返回false，同时isCommonPage为true</param>
            /// <returns>
            /// <para>true：如果用户具有访问此URL页面的权限</para>
            /// <para>false：用户没有访问此URL页面的权限</para>
            /// </returns>
            public static bool HasAccessPrivilege(API.Passport.AuthType authType, string userID, ref bool isAdministrator, ref bool isCommonPage)
            {
                // The user's roles come from Session or from the cookie ticket. Administrators
                // return true at once; otherwise the current URL must start with a common page or
                // with one of the user's privileged pages. isCommonPage is only ever set to true,
                // so the caller must initialise it.
                HttpContext context = HttpContext.Current;

                string[] userRoles = null;
                if (authType == API.Passport.AuthType.Session)
                {
                    // The Session stores roles as a comma-joined string. The first call loads them
                    // from the database, and later calls only split the stored value.
                    if (context.Session["UserRoles"] == null)
                    {
                        userRoles = API.User.GetUserRolesToArray(userID);
                        context.Session["UserRoles"] = string.Join(",", userRoles);
                    }
                    else
                    {
                        userRoles = context.Session["UserRoles"].ToString().Split(',');
                    }                    
                }
                else if(authType == API.Passport.AuthType.Cookie)
                {
                    // In the cookie branch the user ID comes from field 0 of the decrypted ticket
                    // and replaces the userID argument. Roles come from field 2. A missing or
                    // empty cookie means no access.
                    HttpCookie cookie = context.Request.Cookies["Dalrora.com.UPMS"];
                    if (cookie == null || string.IsNullOrEmpty(cookie.Value))
                    {
                        return false;
                    }
                    string decStr = SecurityHelper.Decrypt(cookie.Value);
                    string[] authStrArr = decStr.Split('|');
                    userID = authStrArr[0];
                    //角色名
                    userRoles = HttpUtility.UrlDecode(authStrArr[2]).Split(',');
                }
                else
                {
                    throw new Exception("未知的AuthType值：" + authType);
                }                

                // The loop does not stop at the first match, but the result is the same: true if
                // any role equals "Administrators" in any letter case.
                isAdministrator = false;
                //管理员判断
                foreach (string strRow in userRoles)
                {
                    if (strRow.ToLower() == "Administrators".ToLower())
                    {
                        isAdministrator = true;
                    }
                }
                //管理员直接返回
                if (isAdministrator)
                {
                    return true;
                }

                // Matching below is by prefix, so a common entry "/public/" admits
                // "/public/a.aspx?x=1". The entry "/login.aspx" also admits
                // "/login.aspx?returnurl=...".
                string currPageURL = API.CurrPageURL;

                //验证是公共页面
                List<string> commonPages = null;
                // One cache entry is shared by all users. It is inserted without an expiry, so it
                // stays until it is removed, for example when LoadUserPrivilegesOfPage empties the
                // cache.
                const string keyComm = "SYSMEMBERSHIP_COMMONPAGES";
                if (context.Cache[keyComm] != null)
                {
                    commonPages = (List<string>)context.Cache[keyComm];
                }
                else
                {
                    commonPages = API.GetCommonPages();
                    context.Cache.Insert(keyComm, commonPages);
                }
                foreach (string pageURL in commonPages)
                {
                    if (currPageURL.StartsWith(pageURL))
                    {
                        isCommonPage = true;
                        return true;
                    }
                }

                bool verifyPageDataRow = false;
                DataTable pageDataTable = null;
                // The user ID is uppercased in the key, so "abc" and "ABC" share one cached table.
                // LoadUserPrivilegesOfPage writes to the same key.
                string keyPriv = "SYSMEMBERSHIP_PRIVILEGES_" + userID.ToUpper();
                if (context.Cache[keyPriv] != null)
                {
                    pageDataTable = (DataTable)context.Cache[keyPriv];
                }
                else
                {
                    pageDataTable = GetUserPrivilegesOfPage(userID);
                    context.Cache.Insert(keyPriv, pageDataTable);
                }
                // The first row whose PageURL is a prefix of the current URL grants access. An
                // empty table falls through to false.
                for (int i = 0; i < pageDataTable.Rows.Count; i++)
                {
                    DataRow pageDataRow = pageDataTable.Rows[i];

                    string privilegePageURL = pageDataRow["PageURL"].ToString().ToLower();

                    if (currPageURL.StartsWith(privilegePageURL))
                    {
                        verifyPageDataRow = true;
                        break;
                    }
                }
                if (verifyPageDataRow)
                {
                    return true;
                }
                
                return false;
            }

            #endregion

            #region 应用当前页面按钮的功能权限

            /// <summary>
            /// 应用当前页面按钮的功能权限
            /// </summary>
            /// <param name="userID"></param>
            /// <param name="page"></param>
            public static void ApplyBtnExecutePrivilege(string userID, System.Web.UI.Page page)
            {
                // Only the Session is used here for roles, whatever way the user logged in.
                // Administrators leave every button untouched.
                HttpContext context = HttpContext.Current;

                string[] roleNames = null;
                if (context.Session["UserRoles"] == null)
                {
                    roleNames = API.User.GetUserRolesToArray(userID);
                    context.Session["UserRoles"] = string.Join(",", roleNames);
                }
                else
                {
                    roleNames = context.Session["UserRoles"].ToString().Split(',');
                }
                
                bool isAdministrator = false;
                //管理员判断
                foreach (string strRow in roleNames)
                {
                    if (strRow.ToLower() == "Administrators".ToLower())
                    {
                        isAdministrator = true;
                    }
                }
                //管理员直接返回
                if (isAdministrator)
                {
                    return;
                }

                string currPageURL = API.CurrPageURL;
                bool verify = false;
                {
                    DataTable pageDataTable = null;
                    // The key includes the full current URL, query string too. Each distinct query
                    // string therefore causes its own database read and cache entry.
                    string keyOpr = "SYSMEMBERSHIP_OPRS_" + userID.ToUpper() + "_" + currPageURL;
                    if (context.Cache[keyOpr] != null)
                    {
                        pageDataTable = (DataTable)context.Cache[keyOpr];
                    }
                    else
                    {
                        pageDataTable = GetUserPrivilegesOfBtnByPage(userID, currPageURL);
                        context.Cache.Insert(keyOpr, pageDataTable);
                    }
                    // Having no button privilege rows at all for this page means every Button and
                    // ImageButton on it is disabled.
                    if (pageDataTable.Rows.Count > 0)
                    {
                        verify = true;
                    }

                    // The page is the root of the recursive walk, so buttons nested in any
                    // container are reached.
                    SetOprControlState(page, verify, pageDataTable);
                }
            }

            /// <summary>
            /// Walks the control tree depth-first. Each Button or ImageButton is enabled if its ID
            /// equals some row's BtnID, ignoring case. Otherwise all of its attributes are cleared,
            /// it is disabled, and an onclick that shows a no-permission alert and returns false is
            /// added.
            /// </summary>
            private static void SetOprControlState(Control control, bool hasOprs, DataTable oprs)
            {
                foreach (Control childControl in control.Controls)
                {
                    int controlType = 0;
                    // The type test uses exact type equality, so classes derived from Button or
                    // ImageButton are not matched and are left unchanged.
                    if (childControl.GetType() == typeof(System.Web.UI.WebControls.Button))
                    {
                        controlType = 1;
                    }

                    if (childControl.GetType() == typeof(System.Web.UI.WebControls.ImageButton))
                    {
                        controlType = 2;
                    }

                    if (controlType == 1)
                    {
                        System.Web.UI.WebControls.Button btn = (System.Web.UI.WebControls.Button)childControl;
                        if (!hasOprs)
                        {
                            // Clearing the attributes first removes any existing onclick or other
                            // attributes, so only the alert handler remains.
                            btn.Attributes.Clear();
                            btn.Enabled = false;
                            btn.Attributes.Add("onclick", "alert('您没有执行该操作的权限！');return false;");
                        }
                        else
                        {
                            bool executeFlag = false;
                            // This is a linear scan over every privilege row for each button. A
                            // match only enables the button and leaves its existing attributes in
                            // place.
                            for (int i = 0; i < oprs.Rows.Count; i++)
                            {
                                DataRow row = oprs.Rows[i];
                                string btnID = row["BtnID"].ToString().ToLower();
                                if (btn.ID.ToString().ToLower().Equals(btnID))
                                {
                                    executeFlag = true;
                                    break;
                                }
                            }
                            if (executeFlag)
                            {
                                btn.Enabled = true;
                            }
                            else
                            {
                                btn.Attributes.Clear();
                                btn.Enabled = false;
                                btn.Attributes.Add("onclick", "alert('您没有执行该操作的权限！');return false;");
                            }
                        }
                    }

                    if (controlType == 2)
                    {
                        System.Web.UI.WebControls.ImageButton btn = (System.Web.UI.WebControls.ImageButton)childControl;
                        if (!hasOprs)
                        {
                            btn.Attributes.Clear();
                            btn.Enabled = false;
                            btn.Attributes.Add("onclick", "alert('您没有执行该操作的权限！');return false;");
                        }
                        else
                        {
                            bool executeFlag = false;
                            for (int i = 0; i < oprs.Rows.Count; i++)
                            {
                                DataRow row = oprs.Rows[i];
                                string btnID = row["BtnID"].ToString().ToLower();
                                if (btn.ID.ToString().ToLower().Equals(btnID))
                                {
                                    executeFlag = true;
                                    break;
                                }
                            }
                            if (executeFlag)
                            {
                                btn.Enabled = true;
                            }
                            else
                            {
                                btn.Attributes.Clear();
                                btn.Enabled = false;
                                btn.Attributes.Add("onclick", "alert('您没有执行该操作的权限！');return false;");
                            }
                        }
                    }
                    // The recursion runs after the control itself is handled, so the children of
                    // every control are visited, including those of buttons.
                    SetOprControlState(childControl, hasOprs, oprs);
                }
            }
            #endregion

            #region 获取用户所有权限或用户所有权限

            /// <summary>
            /// 获取用户具有访问权限的的栏目（父栏目Module的ChildOf为0）列表
            /// </summary>
            /// <param name="userID">用户名</param>
            /// <returns>用户具有访问权限的的栏目列表</returns>
            public static DataTable GetUserModules(string userID)
            {
                // This passes straight through to Components; the result is not cached here.
                return UPMS.Components.User.GetUserModules(userID);
            }

            /// <summary>
            /// 获取用户所有权限的功能节点
            /// </summary>
            /// <param name="userID">用户ID</param>
            /// <returns></returns>
            public static DataTable GetUserPrivilegesOfNode(string userID)
            {
                return UPMS.Components.User.GetUserPrivilegesOfNode(userID);
            }

            /// <summary>
            /// 获取用户所有权限的功能页（不包括公共页）
            /// </summary>
            /// <param name="userID">用户ID</param>
            /// <returns></returns>
            public static DataTable GetUserPrivilegesOfPage(string userID)
            {
                // HasAccessPrivilege caches this table, and LoadUserPrivilegesOfPage fills the
                // cache in advance at login.
                return UPMS.Components.User.GetUserPrivilegesOfPage(userID);
            }

            public static DataTable GetUserPrivilegesOfBtnByPage(string userID, string pageURL)
            {
                return UPMS.Components.User.GetUserPrivilegesOfBtnByPage(userID, pageURL);
            }
            #endregion

            /// <summary>
            /// The URL is passed unchanged, so a caller using CurrPageURL passes a lowercased path
            /// that may include a query string.
            /// </summary>
            public static string GetPrivilegeNameOfPageByPageURL(string pageURL)
            {
                return UPMS.Components.Privilege.GetPrivilegeNameOfPageByPageURL(pageURL);
            }

            /// <summary>
            /// The table is fetched first. Then every entry in the application cache is removed,
            /// not only this user's. Common pages, other users' page tables and all button tables
            /// are rebuilt on their next use. Finally this user's table is stored under the key
            /// that HasAccessPrivilege reads.
            /// </summary>
            internal static void LoadUserPrivilegesOfPage(string userID)
            {
                HttpContext context = HttpContext.Current;
                DataTable pageDataTable = GetUserPrivilegesOfPage(userID);
                System.Collections.IDictionaryEnumerator enu = context.Cache.GetEnumerator();
                while (enu.MoveNext())
                {
                    string key = enu.Key.ToString();
                    if (context.Cache[key] != null)
                    {
                        context.Cache.Remove(key);
                    }
                }
                // The key uses the same "SYSMEMBERSHIP_PRIVILEGES_" prefix and uppercased user ID
                // as in HasAccessPrivilege, so the next check is served from cache.
                string keyOpr = "SYSMEMBERSHIP_PRIVILEGES_" + userID.ToUpper();
                System.Web.HttpContext.Current.Cache.Insert(keyOpr, pageDataTable);                
            }

            #region 私有方法

            private static DataTable GetUserAllPrivileges(string userID)
            {
                return UPMS.Components.User.GetUserAllPrivileges(userID);
            }

            #endregion

            #region 数据权限

            /// <summary>
            /// 用户是否具有全局数据权限
            /// </summary>
            /// <param name="userID">用户ID</param>
            /// <returns></returns>
            public static bool HasGlobalDataPrivs(string userID)
            {
                // Unlike the page checks, this reads roles from the database on every call instead
                // of from the Session.
                string[] userRoles = API.User.GetUserRolesToArray(userID);
                //管理员判断
                bool isAdministrator = false;
                foreach (string strRow in userRoles)
                {
                    if (strRow.ToLower() == "Administrators".ToLower())
                    {
                        isAdministrator = true;
                    }
                }
                //管理员直接返回
                if (isAdministrator)
                {
                    return true;
                }

                // Non-administrators get whatever the component lookup decides.
                return UPMS.Components.User.HasGlobalDataPrivs(userID);
            }

            /// <summary>
            /// 用户是否具有导出数据的权限
            /// </summary>
            /// <param name="userID"></param>
            /// <returns></returns>
            public static bool HasDataExportPrivs(string userID)
            {
                string[] userRoles = API.User.GetUserRolesToArray(userID);
                //管理员判断
                bool isAdministrator = false;
                foreach (string strRow in userRoles)
                {
                    if (strRow.ToLower() == "Administrators".ToLower())
                    {
                        isAdministrator = true;
                    }
                }
                //管理员直接返回
                if (isAdministrator)
                {
                    return true;
                }

                // As with global data privileges, administrators are let through before the
                // component lookup.
                return UPMS.Components.User.HasDataExportPrivs(userID);
            }
            #endregion

        }

        #endregion

        #region 票务方面
        /// <summary>
        /// 票务
        /// </summary>
        public class Passport
        {
            #region 保存认证信息


            /// <summary>
            /// 保存认证信息
            /// </summary>
            /// <param name="userID"></param>
            public static void SaveAuthInfo(string userID)
            {
                // The date 1900-01-01 acts as "no expiry given". SaveAuthInfo then leaves Expires
                // unset, which gives a browser-session cookie.
                SaveAuthInfo(AuthType.Cookie, userID, new DateTime(1900, 1, 1));
            }

            #endregion

            #region 保存认证信息

            /// <summary>
            /// 保存认证信息
            /// </summary>
            /// <param name="authType">认证类型</param>
            /// <param name="userID">用户ID</param>
            /// <param name="expireDateTime">认证信息过期时间（应用于Cookie）</param>
            public static void SaveAuthInfo(AuthType authType, string userID, DateTime expireDateTime)
            {
                // An empty or null user ID is rejected before any lookup.
                if (string.IsNullOrEmpty(userID))
                {
                    throw new Exception("参数[userID]的值不能为空或null.");
                }

                // Roles and employee number are read from the database once, before the storage
                // branch, and go into both Session and cookie forms.
                string[] userRoleArray = User.GetUserRolesToArray(userID);
                string employeeNo = User.GetUserEmployeeNo(userID);

                HttpContext context = HttpContext.Current;
                if (authType == AuthType.Session)
                {
                    context.Session["UserID"] = userID;
                    context.Session["EmployeeNo"] = employeeNo;
                    // The roles stored in the Session are URL-encoded. Authenticate's Session
                    // branch decodes them when it reads the stored value.
                    context.Session["UserRoles"] = HttpUtility.UrlEncode(string.Join(",", userRoleArray));
                }
                else if (authType == AuthType.Cookie)
                {
                    string clientIP = Net.GetClientIP();
                    // The minute-precision time written here is parsed back by Authenticate to
                    // enforce the 7-day limit.
                    string strDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                    string roles = HttpUtility.UrlEncode(string.Join(",", userRoleArray));
                    // The ticket has five '|'-separated fields in a fixed order that Authenticate
                    // depends on: user ID, employee number, roles, IP, time. For example, roles
                    // Sales and Admins become "Sales%2cAdmins" in field 2. Any '|' inside a role
                    // name is encoded too, so the field count stays at five.
                    string strTicket = userID + "|" + employeeNo + "|" + roles
                    + "|" + clientIP + "|" + strDate;

                    string enStr = string.Empty;
                    enStr = SecurityHelper.Encrypt(strTicket);

                    HttpCookie cookie = new HttpCookie("Dalrora.com.UPMS", enStr);
                    // A non-sentinel expiry makes the cookie persistent until that time.
                    // Authenticate still rejects tickets older than 7 days regardless of this
                    // value.
                    if (expireDateTime != new DateTime(1900, 1, 1))
                    {
                        cookie.Expires = expireDateTime;
                    }
                    context.Response.Cookies.Add(cookie);
                }
                else
                {
                    throw new Exception("未知的AuthType值：" + authType);
                }

                //加载元素权限
                API.Privilege.LoadUserPrivilegesOfPage(userID);
            }

            #endregion

            #region 验证用户是否在Session或Cookie中保存有认证信息

            /// <summary>
            /// 验证用户是否在Session或Cookie中保存有认证信息
            /// </summary>
            /// <param name="employeeNo"></param>
            /// <returns></returns>
            public static bool Authenticate(ref string userID, ref string employeeNo, ref string userRoleString)
            {
                // Defaults to cookie authentication.
                return Authenticate(AuthType.Cookie, ref userID, ref employeeNo, ref userRoleString);
            }

            /// <summary>
            /// 验证用户是否在Session或Cookie中保存有认证信息
            /// </summary>
            /// <param name="authType">认证类型</param>
            /// <param name="employeeNo"></param>
            /// <returns></returns>
            public static bool Authenticate(AuthType authType, ref string userID, ref string employeeNo, ref string userRoleString)
            {
                // Only userID and employeeNo are reset. userRoleString keeps the caller's value
                // when false is returned early. If the IP or age check fails, all three already
                // hold the ticket's contents, so callers must rely on the return value.
                userID = string.Empty;
                employeeNo = string.Empty;

                HttpContext context = HttpContext.Current;
                if (authType == AuthType.Session)
                {
                    if (context.Session["UserID"] == null)
                    {
                        return false;
                    }
                    userID = context.Session["UserID"].ToString();
                    // This assumes EmployeeNo was stored together with UserID, as SaveAuthInfo
                    // does.
                    employeeNo = context.Session["EmployeeNo"].ToString();
                    string[] roleNames = null;
                    if (context.Session["UserRoles"] == null)
                    {
                        // If the roles were cleared from the Session, they are reloaded and stored
                        // comma-joined, without URL encoding.
                        roleNames = User.GetUserRolesToArray(userID);
                        userRoleString = string.Join(",", roleNames);
                        context.Session["UserRoles"] = userRoleString;
                    }
                    else
                    {
                        userRoleString = HttpUtility.UrlDecode(context.Session["UserRoles"].ToString());
                    }
                    return true;
                }
                else if (authType == AuthType.Cookie)
                {
                    HttpCookie cookie = context.Request.Cookies["Dalrora.com.UPMS"];
                    if (cookie == null || string.IsNullOrEmpty(cookie.Value))
                    {
                        return false;
                    }
                    string authInfoIP = string.Empty;
                    string authInfoDate = string.Empty;

                    // Decryption and the fixed field positions mean a cookie that does not decrypt
                    // to five fields fails with an exception rather than returning false.
                    string strTitckt = SecurityHelper.Decrypt(cookie.Value);

                    string[] authStrArr = strTitckt.Split('|');
                    userID = authStrArr[0];
                    employeeNo = authStrArr[1];
                    userRoleString = HttpUtility.UrlDecode(authStrArr[2]);
                    authInfoIP = authStrArr[3];
                    authInfoDate = authStrArr[4];

                    string currIP = Net.GetClientIP();
                    // The IP must exactly equal the IP captured when the ticket was issued. A
                    // client whose address changes is treated as not authenticated.
                    if (currIP != authInfoIP)
                    {
                        return false;
                    }
                    // Age is measured in days. A ticket issued 7 days and 1 hour ago has TotalDays
                    // of about 7.04 and is rejected; one exactly 7 days old still passes.
                    DateTime authDate = DateTime.Parse(authInfoDate);
                    DateTime currDate = DateTime.Now;
                    TimeSpan ts = currDate - authDate;
                    //认证过期
                    if (ts.TotalDays > 7)
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    throw new Exception("未知的AuthType值：" + authType);
                }
            }
            #endregion

            #region 退出

            public static void Logout()
            {
                Logout(AuthType.Cookie);
            }

            /// <summary>
            /// The Session branch nulls the three keys SaveAuthInfo sets and does not abandon the
            /// Session.
            /// </summary>
            public static void Logout(AuthType authType)
            {
                HttpContext context = HttpContext.Current;
                if (authType == AuthType.Session)
                {
                    context.Session["UserID"] = null;
                    context.Session["UserRoles"] = null;
                    context.Session["EmployeeNo"] = null;
                    return;
                }
                else if (authType == AuthType.Cookie)
                {
                    // Logout resends the request's cookie with Expires set to now, so the browser
                    // discards it. If the request carries no such cookie, nothing is sent.
                    HttpCookie cookie = context.Request.Cookies["Dalrora.com.UPMS"];
                    if (cookie != null)
                    {
                        cookie.Expires = DateTime.Now;
                        context.Response.Cookies.Add(cookie);
                    }
                }
            }
            #endregion

            #region 登录

            /// <summary>
            /// UPMS登录页面
            /// </summary>
            public const string LoginPageURL = "~/022_DalroraUPMSWeb/src/Login.aspx";

            /// <summary>
            /// 转到登录页面（登录后返回当前页面），并结束当前请求
            /// </summary>
            public static void Login()
            {
                HttpContext context = HttpContext.Current;
                // ReturnURL carries the full raw URL, including the virtual directory and query
                // string, URL-encoded. Passing true ends the current response immediately after
                // the redirect.
                string url = VirtualPathUtility.ToAbsolute(LoginPageURL) + "?ReturnURL=" + HttpUtility.UrlEncode(context.Request.RawUrl);
                context.Response.Redirect(url, true);
            }

            #endregion

            /// <summary>
            /// 认证类型
            /// </summary>
            public enum AuthType
            {
                /// <summary>
                /// The methods here branch only on these two values, and any other value makes them
                /// throw.
                /// </summary>
                Session = 1,
                Cookie = 2
            }
        }

        #endregion

        #region 用户信息方面
        /// <summary>
        /// 用户信息
        /// </summary>
        public class User
        {
            /// <summary>
            /// 获取用户EmployeeNo
            /// </summary>
            /// <param name="userID"></param>
            /// <returns></returns>
            public static string GetUserEmployeeNo(string userID)
            {
                string employeeNo = string.Empty;
                // This assumes GetUserInfo returns an object for the given ID, since its
                // EmployeeNo is read directly.
                employeeNo = UPMS.Components.User.GetUserInfo(userID).EmployeeNo;
                return employeeNo;
            }

            /// <summary>
            /// 检查用户ID和密码是否正确
            /// </summary>
            /// <param name="userID">ID</param>
            /// <param name="password">用户密码</param>
            /// <returns></returns>
            public static bool CheckUserIDAndPassword(string userID, string password)
            {
                return UPMS.Components.User.CheckUserIDAndPassword(userID, password);
            }

            /// <summary>
            /// 获取用户状态
            /// </summary>
            /// <param name="userID"></param>
            /// <returns></returns>
            public static void GetUserState(string userID, out string userState)
            {
                // The state is returned through the out parameter, not a return value.
                UPMS.Components.User.GetUserState(userID, out userState);
            }

            /// <summary>
            /// 用户ID是否存在
            /// </summary>
            /// <param name="userID"></param>
            /// <returns></returns>
            public static bool UserExists(string userID)
            {
                return UPMS.Components.User.UserExists(userID);
            }

            public static DataTable GetUserRoles(string userID)
            {
                return UPMS.Components.User.GetUserRoles(userID);
            }

            /// <summary>
            /// 获得用户角色的字符串数组，如string["营销主管", "营销员"]
            /// </summary>
            /// <param name="userID">用户ID</param>
            /// <returns></returns>
            public static string[] GetUserRolesToArray(string userID)
            {
                List<string> roles = new List<string>();
                DataTable roleDataTable = GetUserRoles(userID);
                // Role names are taken from the RoleName column in table order. A user with no
                // roles yields an empty array, and the joined string form is then "".
                for (int i = 0; i < roleDataTable.Rows.Count; i++)
                    roles.Add(roleDataTable.Rows[i]["RoleName"].ToString());

                return roles.ToArray();
            }

            /// <summary>
            /// 获得用户角色的字符串，如"营销主管"
            /// </summary>
            /// <param name="userID">用户ID</param>
            /// <returns></returns>
            public static string GetUserRolesToString(string userID)
            {
                // These are the same comma-joined names that the Session "UserRoles" entry holds
                // when it is filled by the privilege checks.
                return string.Join(",", GetUserRolesToArray(userID));
            }

            /// <summary>
            /// 获取用户可登录的门店
            /// </summary>
            /// <param name="userID"></param>
            /// <returns></returns>
            public static DataTable GetUserCanLoginShops(string userID)
            {
                // This passes straight through to Components with no caching.
                return UPMS.Components.User.GetUserCanLoginShops(userID);
            }
        }

        #endregion
    }
}
