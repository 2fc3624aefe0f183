/*
 * Static facade over DAL.Module for listing, naming, adding, updating and deleting modules. Every
 * method creates a fresh DAL.Module and forwards its arguments, so no state is kept between calls.
 * Only DeleteModule adds a rule of its own: it refuses to delete while the module still has
 * privileges, and it reports the reason through msg.
 */
using System.Data;

namespace Dalrora.UPMS.Components
{
    /// <summary>
    /// 模块管理
    /// </summary>
    public class Module
    {
        /// <summary>
        /// 获取模块列表
        /// </summary>
        public static DataTable GetModuleDataList()
        {
            DAL.Module moduleDAL = new DAL.Module();
            return moduleDAL.GetModuleDataList();
        }

        /// <summary>
        /// 获取模块列表
        /// </summary>
        /// <param name="sqlCondition">SQL条件（含WHERE）</param>
        public static DataTable GetModuleDataList(string sqlCondition)
        {
            DAL.Module moduleDAL = new DAL.Module();
            return moduleDAL.GetModuleDataList(sqlCondition);
        }

        /// <summary>
        /// 获取模块名称
        /// </summary>
        public static string GetModuleNameByID(int moduleID)
        {
            DAL.Module moduleDAL = new DAL.Module();
            return moduleDAL.GetModuleNameByID(moduleID);
        }

        /// <summary>
        /// 添加模块
        /// </summary>
        public static bool AddModule(string moduleName, string icon)
        {
            DAL.Module moduleDAL = new DAL.Module();
            return moduleDAL.AddModule(moduleName, icon);
        }

        /// <summary>
        /// 修改模块
        /// </summary>
        public static bool UpdateModule(int moduleID, string moduleName, int sortIndex, string icon)
        {
            DAL.Module moduleDAL = new DAL.Module();
            return moduleDAL.UpdateModule(moduleID, moduleName, sortIndex, icon);
        }

        /// <summary>
        /// 删除模块，模块下已无权限时才能删除
        /// </summary>
        public static bool DeleteModule(int moduleID, out string msg)
        {
            // msg is an out parameter, so it must be assigned on every path; on success it stays
            // empty.
            msg = string.Empty;
            DAL.Module moduleDAL = new DAL.Module();
            // Usage is checked before the delete, so a module that GetModuleUsedCnt still counts
            // is never passed to DeleteModule.
            if (moduleDAL.GetModuleUsedCnt(moduleID) > 0)
            {
                msg = "该模块下还有权限，请先删除或转移这些权限！";
                return false;
            }

            // A false result from the DAL becomes a generic failure message, not an exception.
            if (!moduleDAL.DeleteModule(moduleID))
            {
                msg = "删除失败！";
                return false;
            }
            return true;
        }
    }
}
