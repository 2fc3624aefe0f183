using System.Data;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 计量单位数据接口（va_Units）
    /// </summary>
    public static class Unit
    {
        /// <summary>
        /// 获取计量单位列表
        /// </summary>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        /// <param name="orderBy">排序（不含ORDER BY）</param>
        public static DataTable GetDataList(string sqlFilter, string orderBy)
        {
            return DataList.GetDataList("va_Units", sqlFilter, orderBy);
        }
    }
}
