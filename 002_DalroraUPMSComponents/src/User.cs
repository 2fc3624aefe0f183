/*
 * User account rules sit over DAL.User. Creating, editing, deleting and changing passwords first
 * check reserved login names and existence here, then hash passwords with FormsAuthentication's
 * MD5 helper before handing data to the data layer. Passwords are stored and compared only as
 * these hash strings, so every path that writes or checks a password must hash the same way.
 * Privilege queries send UserAccountState.Normal as a byte together with a fixed numeric type
 * code. Most other methods are one-line pass-throughs that create a new DAL.User per call.
 */
using System;
using System.Data;
using System.Web.Security;
using Dalrora.UPMS.Components.Model;

namespace Dalrora.UPMS.Components
{
    /// <summary>
    /// 用户管理
    /// </summary>
    
    public class User
    {
        /// <summary>
        /// Values are cast to byte before reaching the DAL, so Normal is sent as 1. UpdateUserState
        /// takes a raw byte instead of this enum.
        /// </summary>
        public enum UserAccountState { Normal = 1, Frzzed = 2, Closed = 3 }

        /// <summary>
        /// 添加用户
        /// </summary>
        public static bool AddUser(UserInfo userInfo, string[] roleIDArray, string[] shopCodeArray, ref string msg)
        {
            // This reserved-name check ignores case, so 'Administrator' is refused too. DeleteUser
            // and ChangePassword compare the name exactly.
            if (userInfo.UserID.ToLower() == "administrator")
            {
                msg = "登录名[administrator]为系统保留字，不允许使用！";
                return false;
            }


            // The existence check comes before hashing, so a rejected add leaves userInfo.Password
            // as the caller gave it.
            if (UserExists(userInfo.UserID))
            {
                msg = "用户[" + userInfo.UserID + "]已经存在，请换一个用户名！";
                return false;
            }

            // This overwrites the caller's object: from here on, userInfo.Password holds the MD5
            // digest rather than the plain text, whatever the DAL returns.
            userInfo.Password = FormsAuthentication.HashPasswordForStoringInConfigFile(userInfo.Password, "Md5");

            DAL.User userDAL = new DAL.User();
            return userDAL.AddUser(userInfo, roleIDArray,shopCodeArray);
        }

        /// <summary>
        /// 修改用户
        /// </summary>
        public static bool UpdateUser(UserInfo userInfo, string[] roleIDArray, string[] shopCodeArray, ref string msg)
        {
            // Unlike AddUser, there is no existence check or hashing here; userInfo goes to the
            // DAL as given.
            if (userInfo.UserID.ToLower() == "administrator")
            {
                msg = "登录名[administrator]为系统保留字，不允许使用！";
                return false;
            }

            DAL.User userDAL = new DAL.User();
            return userDAL.UpdateUser(userInfo, roleIDArray,shopCodeArray);
        }


        /// <summary>
        /// 修改用户(基本资料)
        /// </summary>
        public static bool UpdateUser(UserInfo userInfo)
        {
            // Skips the reserved-name check and the role and shop arrays; only userInfo is sent.
            DAL.User userDAL = new DAL.User();
            return userDAL.UpdateUser(userInfo);
        }


        public static bool DeleteUser(string userID, ref string msg)
        {
            // Both built-in accounts are matched exactly and case-sensitively, and each refusal
            // has its own message.
            if (userID.Equals("administrator"))
            {
                msg = "不允许删除系统内置超级管理员！";
                return false;
            }

            if (userID.Equals("admin"))
            {
                msg = "不允许删除系统内置管理员！";
                return false;
            }

            DAL.User userDAL = new DAL.User();
            return userDAL.DeleteUser(userID);
        }



        /// <summary>
        /// 获取用户详细信息
        /// </summary>
        public static UserInfo GetUserInfo(string userID)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.GetUserInfo(userID);
        }



        /// <summary>
        /// 用户是否已经存在
        /// </summary>
        public static bool UserExists(string userID)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.UserExists(userID);
        }


        /// <summary>
        /// 获取用户List
        /// </summary>
        public static DataTable GetUserDataList()
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.GetUserDataList();
        }


        /// <summary>
        /// 获取用户List
        /// </summary>
        public static DataTable GetUserDataList(string sqlFilter)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.GetUserDataList(sqlFilter);
        }

        /// <summary>
        /// 分页获取用户List
        /// </summary>
        public static DataTable GetUserDataList(int currPage, int pageSize)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.GetUserDataList(currPage, pageSize);
        }


        /// <summary>
        /// Shop-scoped paging; GetUserDataListCnt takes the same shopCode, so the total can be
        /// computed for the same set of users.
        /// </summary>
        public static DataTable GetUserDataList_2015(string shopCode,int currPage, int pageSize)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.GetUserDataList_2015(shopCode,currPage, pageSize);
        }


        /// <summary>
        /// 获取用户总数
        /// </summary>
        public static int GetUserDataListCnt(string shopCode)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.GetUserDataListCnt(shopCode);
        }

        /// <summary>
        /// 获取用户角色
        /// </summary>
        public static DataTable GetUserRoles(string userID)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.GetUserRoles(userID);
        }



        /// <summary>
        /// 修改密码
        /// </summary>
        public static bool ChangePassword(string userID, string newPassword, ref string msg)
        {
            if (userID == "administrator")
            {
                msg = "不允许修改系统内置超级管理员的密码！";
                return false;
            }

            // The new password is hashed before it reaches the DAL, in the same form that AddUser
            // stores.
            newPassword = FormsAuthentication.HashPasswordForStoringInConfigFile(newPassword, "Md5");
            DAL.User userDAL = new DAL.User();
            if (userDAL.ChangePassword(userID, newPassword))
            {
                return true;
            }
            else
            {
                msg = "修改密码失败！";
                return false;
            }
        }


        /// <summary>
        /// 修改密码(自己)
        /// </summary>
        public static bool ChangeSelfPassword(string userID, string oldPassword, string newPassword, ref string msg)
        {
            DAL.User userDAL = new DAL.User();
            // The old password is hashed the same way so it can be compared with the stored digest
            // as plain strings.
            oldPassword = FormsAuthentication.HashPasswordForStoringInConfigFile(oldPassword, "Md5");
            UserInfo userInfo = userDAL.GetUserInfo(userID);
            // The comparison is exact and case-sensitive, so it matches only when both sides were
            // produced by the same hashing call.
            if (userInfo.Password != oldPassword)
            {
                msg = "原密码不正确！";
                return false;
            }

            // Unlike ChangePassword, there is no reserved-account check here; the old-password
            // match is the only gate.
            newPassword = FormsAuthentication.HashPasswordForStoringInConfigFile(newPassword, "Md5");
            DAL.User userDal = new DAL.User();
            if (userDal.ChangePassword(userID, newPassword))
            {
                return true;
            }
            else
            {
                msg = "修改密码失败！";
                return false;
            }
        }


        /// <summary>
        /// 修改用户帐号状态（启用，禁用，关闭）
        /// </summary>
        public static bool UpdateUserState(string userID, byte state)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.UpdateUserState(userID, state);
        }


        /// <summary>
        /// 获取用户授权的操作列表
        /// </summary>
        public static DataTable GetUserAllPrivileges(string userID)
        {
            DAL.User userDAL = new DAL.User();
            // Sends Normal (1) as the account state together with the user ID.
            return userDAL.GetUserAllPrivileges(userID, (byte)UserAccountState.Normal);
        }


        /// <summary>
        /// 获取用户授权的某模块的操作列表
        /// </summary>
        public static DataTable GetUserAllPrivilegesOfModule(string userID, int moduleID)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.GetUserAllPrivilegesOfModule(userID, moduleID, (byte)UserAccountState.Normal);
        }


        /// <summary>
        /// 获取用户权限节点列表
        /// </summary>
        public static DataTable GetUserPrivilegesOfNode(string userID)
        {
            DAL.User userDAL = new DAL.User();
            // Each privilege query sends a fixed type code: 3 in this node query, 1 in the page
            // query and 2 in the button query below. What each code selects is decided in the data
            // layer.
            return userDAL.GetUserPrivilegesOfNode(userID, 3, (byte)UserAccountState.Normal);
        }

        /// <summary>
        /// 获取用户有权限访问的页面列表
        /// </summary>
        public static DataTable GetUserPrivilegesOfPage(string userID)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.GetUserPrivilegesOfPage(userID, 1, (byte)UserAccountState.Normal);
        }

        /// <summary>
        /// 获取用户页面按钮权限
        /// </summary>
        public static DataTable GetUserPrivilegesOfBtnByPage(string userID, string pageURL)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.GetUserPrivilegesOfBtnByPage(userID, pageURL, 2, (byte)UserAccountState.Normal);
        }


        /// <summary>
        ///  获取鞋店（可登录的鞋店）
        /// </summary>
        public static DataTable GetUserCanLoginShops(string userID)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.GetUserCanLoginShops(userID);
        }


        /// <summary>
        ///  获取有权限访问的子系统列表(如：SampleSoft，会员中心)
        /// </summary>
        public static DataTable GetUserModules(string userID)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.GetUserModules(userID);
        }



        /// <summary>
        /// 校验用户登录ID和密码
        /// </summary>
        public static bool CheckUserIDAndPassword(string userID, string password)
        {
            // User info is fetched first. Then an empty ID returns false, and otherwise the
            // submitted password is hashed and must equal the stored digest exactly.
            UserInfo userInfo = GetUserInfo(userID);
            if (String.IsNullOrEmpty(userID))
            {
                return false;
            }

            if (FormsAuthentication.HashPasswordForStoringInConfigFile(password, "md5") == userInfo.Password)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 返回用户状态
        /// </summary>
        public static void GetUserState(string userID, out string userState)
        {
            // userState receives the text form of the model's State value.
            UserInfo userInfo = GetUserInfo(userID);
            userState = userInfo.State.ToString();
        }

        /// <summary>
        /// 是否有全局的数据权限
        /// </summary>
        public static bool HasGlobalDataPrivs(string userID)
        {
            DAL.User userDAL = new DAL.User();
            // The answer comes entirely from the DAL; nothing is cached here.
            return userDAL.HasGlobalDataPrivs(userID);
        }


        /// <summary>
        /// 是否有数据导出权限
        /// </summary>
        public static bool HasDataExportPrivs(string userID)
        {
            DAL.User userDAL = new DAL.User();
            return userDAL.HasDataExportPrivs(userID);
        }

    }
}
