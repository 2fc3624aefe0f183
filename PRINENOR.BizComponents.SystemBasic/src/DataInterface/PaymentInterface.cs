using System.Data;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 支付接口数据接口（va_PaymentInterfaces）
    /// </summary>
    public static class PaymentInterface
    {
        /// <summary>
        /// 获取支付接口列表
        /// </summary>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        /// <param name="orderBy">排序（不含ORDER BY）</param>
        public static DataTable GetDataList(string sqlFilter, string orderBy)
        {
            return DataList.GetDataList("va_PaymentInterfaces", sqlFilter, orderBy);
        }
    }
}
