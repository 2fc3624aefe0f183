/*
 * Constant names for the built-in administrator role and accounts, so code comparing role or user
 * names uses one shared spelling. SysRole holds role names and SysUser holds user names.
 */
using System.Resources;
using System.Web;

namespace Dalrora.UPMS.Components.Config
{
    public class SysConfig
    {
        public SysConfig()
        { }

        public class SysRole
        {
            /// <summary>
            /// 管理员组管理员
            /// </summary>
            public const string ADMINISTRATORS = "administrators";

            /// <summary>
            /// 系统管理员
            /// </summary>
            public const string SYSTEM_MASTER = "系统管理员";
        }

        public class SysUser
        {
            /// <summary>
            /// 系统默认管理员
            /// </summary>
            public const string ADMINISTRATOR = "administrator";

            /// <summary>
            /// 管理员
            /// </summary>
            public const string ADMIN = "admin";
        }
    }


}
