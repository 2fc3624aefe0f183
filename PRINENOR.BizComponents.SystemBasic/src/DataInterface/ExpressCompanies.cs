using System.Data;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 快递公司数据接口（va_ExpressCompanies）
    /// </summary>
    public static class ExpressCompanies
    {
        /// <summary>
        /// 获取快递公司列表
        /// </summary>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        /// <param name="orderBy">排序（不含ORDER BY）</param>
        public static DataTable GetDataList(string sqlFilter, string orderBy)
        {
            return DataList.GetDataList("va_ExpressCompanies", sqlFilter, orderBy);
        }
    }
}
