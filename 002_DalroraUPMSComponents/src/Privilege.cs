/*
 * Static facade over DAL.Privilege for a tree of privileges grouped by module. Most methods create
 * a fresh DAL.Privilege per call and forward their arguments, turning the PrivilegeType enum into
 * its int value on the way. Two methods add logic here: GetPrivilegePath joins the names of the
 * rows returned by GetPrivilegeAllParentNodes, and UpdatePrivilege rejects a new parent whose
 * PrivilegePath already contains the privilege being moved. AddPrivilege and UpdatePrivilege
 * report failures through a ref msg and leave it untouched on success.
 */
using System.Data;
using System.Text;

namespace Dalrora.UPMS.Components
{
    /// <summary>
    /// 权限管理
    /// </summary>
    public class Privilege
    {
        /// <summary>
        /// 权限类型（页面、按钮、节点；其余名称为同值的别名）
        /// </summary>
        public enum PrivilegeType { Page = 1, Button = 2, Node = 3, Menu = Page, PrivilegePage = Page, PrivilegeButton = Button, PrivilegeNode = Node }

        /// <summary>
        /// 权限状态（可用、停用；其余名称为可用的别名）
        /// </summary>
        public enum StateFlag { Normal = 1, Invalid = 2, Useful = Normal, Available = Normal }

        /// <summary>
        /// 获取权限列表（按SortIndex排序）
        /// </summary>
        /// <param name="sqlCondition">SQL条件（含WHERE）</param>
        public static DataTable GetPrivilegeDataList(string sqlCondition)
        {
            DAL.Privilege privilegeDAL = new DAL.Privilege();
            return privilegeDAL.GetPrivilegeDataList(sqlCondition);
        }

        /// <summary>
        /// 获取权限列表
        /// </summary>
        /// <param name="sqlCondition">SQL条件（含WHERE）</param>
        /// <param name="orderBy">排序</param>
        public static DataTable GetPrivilegeDataList(string sqlCondition, string orderBy)
        {
            DAL.Privilege privilegeDAL = new DAL.Privilege();
            return privilegeDAL.GetPrivilegeDataList(sqlCondition, orderBy);
        }

        /// <summary>
        /// 获取某权限（不存在时返回null）
        /// </summary>
        public static DataRow GetPrivilegeRow(int privilegeID)
        {
            DAL.Privilege privilegeDAL = new DAL.Privilege();
            return privilegeDAL.GetPrivilegeRow(privilegeID);
        }

        /// <summary>
        /// 获取权限路径（从根到该权限的名称，以splitter分隔）
        /// </summary>
        public static string GetPrivilegePath(int privilegeID, string splitter)
        {
            DAL.Privilege privilegeDAL = new DAL.Privilege();
            // Names are joined in the order the rows come back; an empty table yields an empty
            // string.
            DataTable dt = privilegeDAL.GetPrivilegeAllParentNodes(privilegeID);
            StringBuilder path = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The splitter goes only between names: rows A, B, C with " / " give "A / B / C".
                if (i > 0)
                    path.Append(splitter);
                path.Append(dt.Rows[i]["PrivilegeName"].ToString());
            }
            return path.ToString();
        }

        /// <summary>
        /// 根据页面地址获取页面权限名称
        /// </summary>
        public static string GetPrivilegeNameOfPageByPageURL(string pageURL)
        {
            DAL.Privilege privilegeDAL = new DAL.Privilege();
            // Only page-type privileges are looked up, by passing PrivilegeType.Page as an int.
            return privilegeDAL.GetPrivilegeNameOfPageByPageURL(pageURL, (int)PrivilegeType.Page);
        }

        /// <summary>
        /// 添加权限
        /// </summary>
        public static bool AddPrivilege(int moduleID, int parentID, string privilegeName, string privilegeDesc, string pageURL, string btnID, PrivilegeType privilegeType,
            string defaultPageURL, string target, int stateFlag, string icon, string groupNum, string isDevPriv, ref string msg)
        {
            DAL.Privilege privilegeDAL = new DAL.Privilege();
            if (!privilegeDAL.AddPrivilege(moduleID, parentID, privilegeName, privilegeDesc, pageURL, btnID, (int)privilegeType, defaultPageURL, target, stateFlag, icon, groupNum, isDevPriv))
            {
                // msg is ref rather than out, so the caller's msg keeps its earlier value when the
                // add succeeds.
                msg = "添加权限失败！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 修改权限（上级权限不能是其自身或其下级）
        /// </summary>
        public static bool UpdatePrivilege(int moduleID, int privilegeID, int parentID, string privilegeName, string privilegeDesc, string pageURL, string btnID, PrivilegeType privilegeType,
            string defaultPageURL, string target, int stateFlag, string icon, string groupNum, string isDevPriv, ref string msg)
        {
            DAL.Privilege privilegeDAL = new DAL.Privilege();
            DataRow parentRow = privilegeDAL.GetPrivilegeRow(parentID);
            // Commas are added at both ends so only whole IDs match: parent path "1,5,12" with
            // privilegeID 5 becomes ",1,5,12,", which contains ",5," and is rejected, while
            // privilegeID 15 would not match. A parentID with no row skips the check.
            if (parentRow != null && ("," + parentRow["PrivilegePath"] + ",").Contains("," + privilegeID + ","))
            {
                msg = "上级权限不能是该权限自身或其下级权限！";
                return false;
            }

            // Besides the edited fields, the int value of PrivilegeType.Page is passed as a
            // separate argument.
            if (!privilegeDAL.UpdatePrivilege(moduleID, privilegeID, parentID, privilegeName, privilegeDesc, pageURL, btnID, (int)privilegeType, defaultPageURL, target, stateFlag, (int)PrivilegeType.Page, icon, groupNum, isDevPriv))
            {
                msg = "修改权限失败！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 删除权限（连同其下级权限及角色授权）
        /// </summary>
        public static bool DeletePrivilege(int privilegeID)
        {
            DAL.Privilege privilegeDAL = new DAL.Privilege();
            // Returns the DAL result unchanged; no message is produced on failure.
            return privilegeDAL.DeletePrivilege(privilegeID);
        }

        /// <summary>
        /// 权限排序（cmdName：Up上移，Down下移）
        /// </summary>
        public static bool PrivilegeSort(int privilegeID, int parentID, string cmdName)
        {
            DAL.Privilege privilegeDAL = new DAL.Privilege();
            return privilegeDAL.PrivilegeSort(privilegeID, parentID, cmdName);
        }

        /// <summary>
        /// 将权限（连同其下级权限）转移到另一模块的某节点下（targetParentID为0时转移到根）
        /// </summary>
        public static bool MovePrivilegeBetweenModules(int privilegeID, int targetModuleID, int targetParentID)
        {
            DAL.Privilege privilegeDAL = new DAL.Privilege();
            return privilegeDAL.MovePrivilegeBetweenModules(privilegeID, targetModuleID, targetParentID);
        }
    }
}
