/*
 * Business rules for roles sit in front of DAL.Role. Add, update and delete first validate names
 * and usage, and only then call the data layer; a rejection returns false with the reason in the
 * ref msg string. Reserved names are guarded here: the name 系统管理员 cannot be used for a new role,
 * and neither that role nor 'administrators' can be deleted. The list, paged list and count
 * queries all pass the same WHERE text so a paging total matches the rows shown. Privilege lookups
 * turn the PrivilegeID column into a list of strings.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Dalrora.UPMS.Components
{
    /// <summary>
    /// 角色管理
    /// </summary>

    public class Role
    {
        /// <summary>
        /// The numeric values are what the StateFlag column holds; ToString("d") turns Normal into
        /// "1" for the WHERE fragments below.
        /// </summary>
        public enum StateFlag { Normal = 1, Closed=2 }

        /// <summary>
        /// Returns true only when the DAL insert succeeds. Every false return sets msg, while
        /// success leaves msg as the caller passed it.
        /// </summary>
        public static bool AddRole(string roleName, string roleDesc, int stateFlag, ref string msg)
        {
            if (roleName == "系统管理员")
            {
                msg = "角色名[系统管理员]为系统保留名称，请另换一个！";
                return false;
            }

            DAL.Role roleDAL = new DAL.Role();
            // Name uniqueness is checked through the DAL before any insert is attempted.
            if (roleDAL.RoleNameExsists(roleName))
            {
                msg = "角色名[" + roleName + "]已经存在，请另换一个！";
                return false;
            }
            else
            {
                if (roleDAL.AddRole(roleName, roleDesc, stateFlag))
                {
                    return true;
                }
                else
                {
                    msg = "保存失败！";
                    return false;
                }
            }
        }


        /// <summary>
        /// 删除角色，只要该角色已经无用户使用(物理删除)
        /// </summary>
        public static bool DeleteRole(int roleID, ref string msg)
        {
            DAL.Role roleDAL = new DAL.Role();
            // Any user linked to the role blocks deletion; e.g. one user holding role 5 makes
            // DeleteRole(5) return false before any row is read or removed.
            if (roleDAL.GetUsersByRole(roleID).Rows.Count > 0)
            {
                msg = "由于有其它用户正在使用该角色，所以暂时不能删除！";
                return false;
            }
            else
            {
                DataRow roleRow = roleDAL.GetRoleRow(roleID);
                // If no row is found, the name checks are skipped and DeleteRole still runs, so
                // its result alone decides the outcome.
                if (roleRow != null)
                {
                    // Both built-in names are compared exactly and case-sensitively against the
                    // stored RoleName.
                    if (roleRow["RoleName"].ToString() == "administrators")
                    {
                        msg = "不允许删除系统内置超级管理员！";
                        return false;
                    }
                    if (roleRow["RoleName"].ToString() == "系统管理员")
                    {
                        msg = "该角色为系统内置角色，不允许删除！";
                        return false;
                    }
                }

                if (roleDAL.DeleteRole(roleID))
                {
                    return true;
                }
                else
                {
                    // Any false result from the DAL delete is reported with this one generic
                    // message.
                    msg = "未知异常！";
                    return false;
                }
            }
        }


        /// <summary>
        /// 修改角色信息
        /// </summary>
        public static bool UpdateRole(int roleID, string roleName, string oldRoleName, string roleDesc, int stateFlag, ref string msg)
        {
            DAL.Role roleDAL = new DAL.Role();
            // The existence check runs only when the name changes, so saving a role under its
            // current name does not collide with itself. string.Equals is ordinal here, so a
            // change of letter case alone counts as a rename and is checked.
            if (!(roleName.Equals(oldRoleName)))
            {
                if (roleDAL.RoleNameExsists(roleName))
                {
                    msg = "角色名[" + roleName + "]已经存在！";
                    return false;
                }
            }

            if (roleDAL.UpdateRole(roleID, roleName, roleDesc, stateFlag))
            {
                return true;
            }
            else
            {
                msg = "保存失败！";
                return false;
            }
        }

        /// <summary>
        /// 获取角色列表(User)
        /// </summary>
        public static DataTable GetRoleDataList()
        {
            DAL.Role roleDAL = new DAL.Role();
            // The filter is passed as a literal WHERE fragment built from the enum value, so it
            // reads StateFlag=1. It limits the list to Normal roles and excludes 'administrators'.
            return roleDAL.GetRoleDataList("WHERE StateFlag=" + StateFlag.Normal.ToString("d") +" AND RoleName<>'administrators' ");
        }

        public static DataTable GetRoleDataList(int currPage, int pageSize)
        {
            DAL.Role roleDAL = new DAL.Role();
            // currPage and pageSize are passed through unchanged; whether pages start at 0 or 1 is
            // decided by the DAL.
            return roleDAL.GetRoleDataList(currPage, pageSize, "WHERE StateFlag=" + StateFlag.Normal.ToString("d") + " AND RoleName<>'administrators' ");
        }

        public static int GetRoleDataListCnt()
        {
            DAL.Role roleDAL = new DAL.Role();
            // Uses the same filter text as the two list methods so the count agrees with the rows
            // they return.
            return roleDAL.GetRoleDataListCnt("WHERE StateFlag="+StateFlag.Normal.ToString("d")+ " AND RoleName<>'administrators' ");
        }

        /// <summary>
        /// 获取某角色
        /// </summary>
        public static DataRow GetRoleRow(int roleID)
        {
            DAL.Role roleDAL = new DAL.Role();
            return roleDAL.GetRoleRow(roleID);
        }

        /// <summary>
        /// 授权
        /// </summary>
        public static bool GranPrivileges(int roleID, int moduleID, List<string> privilegIDs)
        {
            // Grants are made per module; whether the given IDs replace or extend the module's
            // existing grants is decided by the DAL.
            DAL.Role roleDAL = new DAL.Role();
            return roleDAL.GranPrivileges(roleID, moduleID, privilegIDs);
        }

        /// <summary>
        /// 已授权操作列表
        /// </summary>
        public static List<string> GetPrivilegeIDsOfRole(int roleID)
        {
            // The result is an empty list when the returned table has no rows.
            List<string> privIDs = new List<string>();

            DAL.Role roleDAL = new DAL.Role();
            DataTable dtPrivilege = roleDAL.GetPrivilegeIDsOfRole(roleID);
            // Each row contributes its PrivilegeID as text, in the row order the DAL returns.
            for (int i = 0; i < dtPrivilege.Rows.Count; i++)
            {
                DataRow row = dtPrivilege.Rows[i];
                privIDs.Add(row["PrivilegeID"].ToString());
            }

            return privIDs;
        }


        /// <summary>
        /// 已授权操作列表
        /// </summary>
        public static List<string> GetPrivilegeIDsOfRole(int roleID, int moduleID)
        {
            List<string> privIDs = new List<string>();

            DAL.Role roleDAL = new DAL.Role();
            // The same conversion as the overload above, limited to one module.
            DataTable dtPrivilege = roleDAL.GetPrivilegeIDsOfRole(roleID, moduleID);
            for (int i = 0; i < dtPrivilege.Rows.Count; i++)
            {
                DataRow row = dtPrivilege.Rows[i];
                privIDs.Add(row["PrivilegeID"].ToString());
            }

            return privIDs;
        }

        /// <summary>
        /// 更新全局数据权限字段
        /// </summary>
        public static bool UpdateDataPrivs(int roleID, string hasGlobaDataPrivs)
        {
            DAL.Role roleDAL = new DAL.Role();
            // The flag travels as a string; the values it may take are whatever the DAL writes to
            // the column.
            return roleDAL.UpdateDataPrivs(roleID, hasGlobaDataPrivs);
        }


        /// <summary>
        /// 更新数据导出权限
        /// </summary>
        public static bool UpdateDataExportPrivs(int roleID, string hasDataExportPrivs)
        {
            DAL.Role roleDAL = new DAL.Role();
            return roleDAL.UpdateDataExportPrivs(roleID, hasDataExportPrivs);
        }

    }
}
