using System.Data;
using System.Data.SqlClient;
using DataObj = Dalrora.CustomerCenter.ClassLibrary.DataAccess;
using Dalrora.CustomerCenter.ClassLibrary.Config;

namespace Dalrora.CustomerCenter.ClassLibrary.Business
{
    /// <summary>
    /// DBUtils 常用数据库操作类。
    /// </summary>
    public class DBUtils
    {
        #region 基础定义

        /// <summary>
        /// Static pass-throughs to the data-access DBUtils. Nothing here catches, so exceptions
        /// arrive with their original type, unlike the Customer and CustomerShop wrappers.
        /// </summary>
        private const string CODE_PATH = "Core.DBUtils.";

        #endregion

        #region 执行查询，返回只读游标。 

        /// <summary>
        /// 执行查询，返回只读游标。 
        /// </summary>
        /// <param name="cmdText">查询语句或者存储过程名</param>
        /// <returns>ExecuteCount是int类型</returns>
        public static int ExecuteCount(string cmdText)
        {
            // Runs on the configured connection, outside any transaction.
            return DataObj.DBUtils.ExecuteCount(cmdText);
        }

        /// <summary>
        /// 带事务的执行查询，返回只读游标。 
        /// </summary>
        /// <param name="cmdText">查询语句或者存储过程名</param>
        /// <param name="trans">事务</param>
        /// <returns>ExecuteCount是int类型</returns>
        public static int ExecuteCount(string cmdText, SqlTransaction trans)
        {
            // The command joins the caller's transaction. Committing or rolling back stays with
            // the caller.
            return DataObj.DBUtils.ExecuteCount(cmdText, trans);
        }

        #endregion

        #region 执行SQL语句或者存储过程，返回DataSet。 

        /// <summary>
        /// 执行SQL语句或者存储过程，返回DataSet。 
        /// </summary>
        /// <param name="cmdText">SQL语句或者存储过程名</param>
        public static DataSet ExecuteDataSet(string cmdText)
        {
            return DataObj.DBUtils.ExecuteDataSet(cmdText);
        }

        /// <summary>
        /// 带事务执行SQL语句或者存储过程，返回DataSet。 
        /// </summary>
        /// <param name="cmdText">SQL语句或者存储过程名</param>
        /// <param name="trans">事务</param>
        public static DataSet ExecuteDataSet(string cmdText, SqlTransaction trans)
        {
            // The command joins the caller's transaction, so it can see rows the transaction has
            // not yet committed.
            return DataObj.DBUtils.ExecuteDataSet(cmdText, trans);
        }
        #endregion

        #region 执行批处理 SQL 语句。 

        /// <summary>
        /// 执行批处理 SQL 语句。
        /// </summary>
        /// <param name="cmdText">执行批处理SQL语句</param>
        public static int ExecuteNonQuery(string cmdText)
        {
            return DataObj.DBUtils.ExecuteNonQuery(cmdText);
        }

        /// <summary>
        /// 带事务执行批处理 SQL 语句。 
        /// </summary>
        /// <param name="cmdText">执行批处理SQL语句</param>
        /// <param name="trans">事务</param>
        public static int ExecuteNonQuery(string cmdText, SqlTransaction trans)
        {
            // The returned row count comes from the data layer unchanged.
            return DataObj.DBUtils.ExecuteNonQuery(cmdText, trans);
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
            // With autoGetNextValue true the result is the maximum plus one, e.g. a maximum of 41
            // gives 42.
            return DataObj.DBUtils.GetMaxValue(tableName, colName, autoGetNextValue);
        }
        #endregion

        #region 获取指定表的某字段最大值
        /// <summary>
        /// 获取指定表的某字段最大值。
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="colName">字段名</param>
        /// <param name="autoGetNextValue">是否取得下一个值True:返回该字段的最大值+1,False:返回该字段的默认最大值</param>
        /// <param name="sqlFilter">条件子句</param>
        /// <returns>该字段的最大值</returns>
        public static int GetMaxValue(string tableName, string colName, string sqlFilter, bool autoGetNextValue)
        {
            // Same as the overload above, with sqlFilter narrowing the rows the maximum is taken
            // over.
            return DataObj.DBUtils.GetMaxValue(tableName, colName,sqlFilter, autoGetNextValue);
        }
        #endregion
    }
}
