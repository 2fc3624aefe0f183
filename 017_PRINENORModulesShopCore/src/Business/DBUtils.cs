/*
 * Static pass-through to the data-access DBUtils. Each method calls the same-named method there
 * with identical arguments and returns its result. This lets business-layer code run raw SQL text,
 * counts and maximum lookups without referencing the data-access namespace.
 */
using System.Data;
using System.Data.SqlClient;

using PRINENOR.Modules.Shop.Core.Config;
using PRINENOR.Modules.Shop.Core.DataAccess;

namespace PRINENOR.Modules.Shop.Core.Business
{
    /// <summary>
    /// 数据库辅助类
    /// </summary>
    public class DBUtils
    {
        #region ExecuteCount(执行SQL语句，返回查询得到的总数量)...
        /// <summary>
        /// 执行SQL语句，返回查询得到的总数量
        /// </summary>
        /// <param name="cmdText">SQL语句</param>
        /// <returns>查询得到的总数量</returns>
        public static int ExecuteCount(string cmdText)
        {
            return DataAccess.DBUtils.ExecuteCount(cmdText);
        }
        #endregion

        #region ExecuteDataSet(执行SQL语句，返回内存中的表的集合)...
        /// <summary>
        /// 执行SQL语句，返回内存中的表的集合
        /// </summary>
        /// <param name="cmdText">SQL语句</param>
        /// <returns>DataSet类型的内存中的表的集合</returns>
        public static DataSet ExecuteDataSet(string cmdText)
        {
            return DataAccess.DBUtils.ExecuteDataSet(cmdText);
        }
        #endregion

        #region ExecuteNonQuery(执行SQL语句并返回受影响的行数)...
        /// <summary>
        /// 执行SQL语句并返回受影响的行数
        /// </summary>
        /// <param name="cmdText">SQL语句</param>
        /// <returns>整型</returns>
        public static int ExecuteNonQuery(string cmdText)
        {
            // The return value is the affected-row count, which callers such as RemoveProduct
            // compare against zero.
            return DataAccess.DBUtils.ExecuteNonQuery(cmdText);
        }

        /// <summary>
        /// 执行SQL语句并返回受影响的行数
        /// </summary>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="trans">System.Data.SqlClient.SqlTransaction对象</param>
        /// <returns>整型</returns>
        public static int ExecuteNonQuery(string cmdText,SqlTransaction trans)
        {
            // Overload for work inside an open transaction, as in DeleteAttribute. The
            // SqlTransaction is handed on as given.
            return DataAccess.DBUtils.ExecuteNonQuery(cmdText, trans);
        }
        #endregion

        #region 获取指定表的某字段最大值
        /// <summary>
        /// 获取指定表的某字段最大值。
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="colName">字段名</param>
        /// <param name="autoGetNextValue">是否取得下一个值True:返回该字段的最大值+1,False:返回该字段的默认最大值</param>
        /// <returns>该字段的最大值</returns>
        public static int GetMaxValue(string tableName, string colName, bool autoGetNextValue)
        {
            // Per the parameter description, true gives the column maximum plus one and false
            // gives the maximum itself; for example, 42 or 41 when the largest value is 41. The
            // add methods use the true form to obtain the next ID.
            return DataAccess.DBUtils.GetMaxValue(tableName, colName, autoGetNextValue);
        }

        /// <summary>
        /// 获取指定表的某字段最大值。
        /// </summary>
        /// <param name="sqlFilter">条件子句</param>
        public static int GetMaxValue(string tableName, string colName, string sqlFilter, bool autoGetNextValue)
        {
            // Same as the overload above, except that the maximum is taken only over rows matching
            // sqlFilter.
            return DataAccess.DBUtils.GetMaxValue(tableName, colName, sqlFilter, autoGetNextValue);
        }
        #endregion
    }
}
