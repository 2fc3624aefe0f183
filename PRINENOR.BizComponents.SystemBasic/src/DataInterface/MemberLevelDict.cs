using System.Data;

namespace PRINENOR.BizComponents.SystemBasic.DataInterface
{
    /// <summary>
    /// 会员级别数据接口（va_MemberLevelDict）
    /// </summary>
    public static class MemberLevelDict
    {
        /// <summary>
        /// 获取会员级别列表
        /// </summary>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        /// <param name="orderBy">排序（不含ORDER BY）</param>
        public static DataTable GetDataList(string sqlFilter, string orderBy)
        {
            return DataList.GetDataList("va_MemberLevelDict", sqlFilter, orderBy);
        }
    }
}
