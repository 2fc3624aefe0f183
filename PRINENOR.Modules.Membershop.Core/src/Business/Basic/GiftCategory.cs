/*
 * Reads pages of gift categories from the va_GiftCategories table through the shared paging
 * helper, using Category_Code as the key column. Any failure is rethrown with a prefix naming the
 * method.
 */
using System;
using System.Data;
using PRINENOR.BizComponents.SystemBasic.DataInterface;

namespace PRINENOR.Modules.Membershop.Core.Business.Basic
{
    /// <summary>
    /// 礼品分类（va_GiftCategories）
    /// </summary>
    public class GiftCategory
    {
        private const string CODE_PATH = "Core.Basic.GiftCategory.";

        /// <summary>
        /// 获取一页礼品分类
        /// </summary>
        /// <param name="currPage">页码（从1开始）</param>
        /// <param name="pageSize">每页行数</param>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        /// <param name="orderBy">排序（不含ORDER BY）</param>
        public DataTable GetDataList(int currPage, int pageSize, string sqlFilter, string orderBy)
        {
            try
            {
                // Category_Code is given to the paging helper as the key column for paging.
                return DataList.GetDataList("va_GiftCategories", "Category_Code", currPage, pageSize, sqlFilter, orderBy);
            }
            catch (Exception ex)
            {
                // The new exception keeps only the original message, prefixed. For example, the
                // message becomes "Core.Basic.GiftCategory.GiftCategory.GetDataList(...):"
                // followed by the original text.
                throw new Exception(CODE_PATH + "GiftCategory.GetDataList(...):" + ex.Message);
            }
        }
    }
}
