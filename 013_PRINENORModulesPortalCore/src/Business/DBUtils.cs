/*
 * Static pass-throughs that expose the data-access DBUtils to business code. Each method forwards
 * its arguments unchanged and returns the data layer's result, adding no error wrapping. cmdText
 * is raw SQL text and is run as given.
 */
using System.Data;

namespace PRINENOR.Modules.Portal.Core.Business
{
    /// <summary>
    /// 数据库相关的基类
    /// </summary>
    public class DBUtils
    {
        #region 静态方法

        #region 判断是否存在记录

        /// <summary>
        /// 获得记录数
        /// </summary>
        /// <param name="cmdText">命令串</param>
        /// <returns></returns>
        public static int ExecuteCount(string cmdText)
        {
            return DataAccess.DBUtils.ExecuteCount(cmdText);
        }

        #endregion 判断是否存在记录

        #region 获得List

        /// <summary>
        /// 获得DataSet
        /// </summary>
        /// <param name="cmdText">命令串</param>
        /// <returns></returns>
        public static DataSet ExecuteDataSet(string cmdText)
        {
            return DataAccess.DBUtils.ExecuteDataSet(cmdText);
        }

        #endregion 获得List

        #region 操作记录

        /// <summary>
        /// 执行指定的sql语句，返回影响的记录数。
        /// </summary>
        /// <param name="cmdText">命令串，非存储过程方式。</param>
        /// <returns>返回受影响的记录数</returns>
        public static int ExecuteNonQuery(string cmdText)
        {
            return DataAccess.DBUtils.ExecuteNonQuery(cmdText);
        }

        #endregion 操作记录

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
            // With autoGetNextValue true the result is the maximum plus one, for example 8 when
            // the largest value is 7. ProductType assigns its new IDs this way.
            return DataAccess.DBUtils.GetMaxValue(tableName, colName, autoGetNextValue);
        }

        /// <summary>
        /// 获取指定表的某字段最大值。
        /// </summary>
        /// <param name="sqlFilter">条件子句</param>
        public static int GetMaxValue(string tableName, string colName, string sqlFilter, bool autoGetNextValue)
        {
            // Same as above, but the maximum is taken only over rows matching sqlFilter.
            return DataAccess.DBUtils.GetMaxValue(tableName, colName, sqlFilter, autoGetNextValue);
        }
        #endregion

        #endregion 静态方法
    }
}
