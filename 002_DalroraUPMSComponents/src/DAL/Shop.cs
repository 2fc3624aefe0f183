/*
 * Reads shop rows: GetDataList builds a SELECT over va_Shops, adds WHERE and ORDER BY only for
 * non-empty arguments, and returns the first table of the result.
 */
using System.Data;
using Dalrora.UPMS.Components.Config;
using SqlHelper = PRINENOR.Utils.SQLHelper;

namespace Dalrora.UPMS.Components.DAL
{
    /// <summary>
    /// 门店数据访问类（va_Shops）
    /// </summary>
    public class Shop
    {
        private string cmdText;

        /// <summary>
        /// 获取门店列表
        /// </summary>
        /// <param name="sqlFilter">条件（不含WHERE）</param>
        /// <param name="orderBy">排序</param>
        public DataTable GetDataList(string sqlFilter, string orderBy)
        {
            cmdText = "SELECT * FROM va_Shops";
            // Example: filter "A=1" and orderBy "B" give "SELECT * FROM va_Shops WHERE A=1 ORDER
            // BY B"; with both null or empty, every row is returned.
            if (!string.IsNullOrEmpty(sqlFilter))
                cmdText += " WHERE " + sqlFilter;
            if (!string.IsNullOrEmpty(orderBy))
                cmdText += " ORDER BY " + orderBy;
            return SqlHelper.ExecuteDataset(DBConfig.ConnectionString, CommandType.Text, cmdText).Tables[0];
        }
    }
}
