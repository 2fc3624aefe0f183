/*
 * Reads employees through DataList. A lookup by employee code returns an entity in which only
 * Shop_Code is filled, and the entity stays empty when no row matches. The list query uses the
 * alias "e", while the paged and count queries use the bare table name.
 */
using System.Data;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 员工数据接口（va_Employees，列表查询中表别名为e）
    /// </summary>
    public static class Employee
    {
        /// <summary>
        /// 根据工号获取员工（不存在时返回空实体）
        /// </summary>
        /// <param name="employeeCode">工号</param>
        public static EmployeeInfo GetEntity(string employeeCode)
        {
            // Created before the lookup, so a miss returns an empty entity, never null.
            EmployeeInfo entity = new EmployeeInfo();
            DataRow dr = DataList.GetRow("va_Employees", "Employee_Code", employeeCode);
            if (dr != null)
            {
                // Only the shop code is copied; every other field of the entity keeps its default.
                entity.Shop_Code = dr["Shop_Code"].ToString();
            }
            return entity;
        }

        /// <summary>
        /// 获取员工列表
        /// </summary>
        public static DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // The alias lets filter and order text name columns as e.Column.
            return DataList.GetDataList("va_Employees e", sqlFilter, orderBy);
        }

        /// <summary>
        /// 获取一页员工
        /// </summary>
        public static DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            // The paged call passes the table without the alias, so filter text written with e.
            // for the list call cannot be reused here.
            return DataList.GetDataList("va_Employees", "Employee_Code", currPage, pageSize, sqlFilter, orderBy);
        }

        /// <summary>
        /// 获取员工数
        /// </summary>
        public static int GetDataListCnt(string sqlFilter)
        {
            // Counts with the bare table name, matching the paged call rather than the aliased
            // list.
            return DataList.GetDataListCnt("va_Employees", sqlFilter);
        }
    }
}
