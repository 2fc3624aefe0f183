/*
 * Reads charge item categories through the shared DataList helpers. A lookup by category code
 * copies only five columns into a new entity and returns that entity unfilled when no row matches;
 * the list methods pass through with this table's name.
 */
using System;
using System.Data;
using PRINENOR.BizComponents.SystemBasic.Entities.Models;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 收费项目分类数据接口（va_ChargeItemCategories）
    /// </summary>
    public static class ChargeItemCategory
    {
        /// <summary>
        /// 根据分类代码获取分类（不存在时返回空实体，其Category_Code为空）
        /// </summary>
        /// <param name="categoryCode">分类代码</param>
        public static ChargeItemCategoryInfo GetEntity(string categoryCode)
        {
            try
            {
                // The entity is created before the query, so a miss returns it with every field
                // unset instead of null.
                ChargeItemCategoryInfo entity = new ChargeItemCategoryInfo();
                DataRow dr = DataList.GetRow("va_ChargeItemCategories", "Category_Code", categoryCode);
                if (dr != null)
                {
                    // Only these five columns are copied; any other property of the entity keeps
                    // its default.
                    entity.Category_Code = dr["Category_Code"].ToString();
                    entity.Category_Name = dr["Category_Name"].ToString();
                    entity.Category_Path = dr["Category_Path"].ToString();
                    entity.IsLastNode = dr["IsLastNode"].ToString();
                    entity.Status = dr["Status"].ToString();
                }
                return entity;
            }
            catch (Exception ex)
            {
                // Errors come back as a plain Exception carrying the method path and the original
                // message.
                throw new Exception("SystemBasic.DataInterface.ChargeItemCategory.GetEntity(...):" + ex.Message);
            }
        }

        /// <summary>
        /// 获取分类列表
        /// </summary>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        /// <param name="orderBy">排序（不含ORDER BY）</param>
        public static DataTable GetDataList(string sqlFilter, string orderBy)
        {
            // Returns every matching row in one table, with no paging.
            return DataList.GetDataList("va_ChargeItemCategories", sqlFilter, orderBy);
        }

        /// <summary>
        /// 获取前若干个分类
        /// </summary>
        public static DataTable GetTopXDataList(int topNum, string sqlFilter, string orderBy)
        {
            return DataList.GetTopXDataList("va_ChargeItemCategories", topNum, sqlFilter, orderBy);
        }
    }
}
