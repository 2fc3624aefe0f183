using System.Data;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 门店数据接口（va_Shops）
    /// </summary>
    public static class Shop
    {
        /// <summary>
        /// 获取门店列表
        /// </summary>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        /// <param name="orderBy">排序（不含ORDER BY）</param>
        public static DataTable GetDataList(string sqlFilter, string orderBy)
        {
            return DataList.GetDataList("va_Shops", sqlFilter, orderBy);
        }
    }
}
